using System;

///<summary>
///育成クエスト条件設定
///育成クエストを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//クエストタイプ
//0:ペナント
//1:育成
//2:クエスト
//</summary>
//<summary>
//クエストID
//</summary>
//<summary>
//クエストカテゴリ
//0:通常 1:カテゴリ別
//</summary>
//<summary>
//クエストタイトル
//</summary>
//<summary>
//クエスト説明文
//</summary>
//<summary>
//クリア条件テキスト
//</summary>
//<summary>
//クリア条件大項目
//0:クリア データから
//1:ポインタ データから
//</summary>
//<summary>
//クリア条件中項目
//</summary>
//<summary>
//クリア条件小項目
//</summary>
//<summary>
//クリア条件値
//</summary>
//<summary>
//ショートカットID
//</summary>
//<summary>
//達成報酬フラグ
//現在はタイトル取得報酬にのみ適用
//</summary>
public class QuestRookieSpec
{
	/// <summary>
	/// The type code here is expected to be 1, the rookie code.
	/// </summary>
	public int QuestType;
	public long QuestId;
	public int QuestCategory;
	public string QuestTitle;
	public string QuestDetail;
	/// <summary>
	/// Display text for the condition; the check itself uses the large, middle and small items
	/// below.
	/// </summary>
	public string ClearCondition;
	/// <summary>
	/// Same large, middle and small layout as the other quest tables.
	/// </summary>
	public int ClearCondLarge;
	public int ClearCondMiddle;
	public int ClearCondSmall;
	public long ClearCondVal;
	/// <summary>
	/// Int link id to a shortcut destination.
	/// </summary>
	public int ShortcutLink;
	/// <summary>
	/// Long reward id.
	/// </summary>
	public long RewardId;
}
