using System;

///<summary>
///ペナントクエスト
///ペナントクエストを管理するマスターデータ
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
//リーグ戦開始日
//</summary>
//<summary>
//リーグ戦終了日
//</summary>
//<summary>
//難易度
//1:かんたん
//2:ノーマル
//3:はードモード
//4:DayNightレブル
//255:狂BOSS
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
//達成報酬フラグ
//現在はタイトル取得報酬にのみ適用
//</summary>
public class QuestPennantSpec
{
	/// <summary>
	/// The type code here is expected to be 0, the pennant code.
	/// </summary>
	public int QuestType;
	public long QuestId;
	/// <summary>
	/// Start and end are stored as int, not a date type.
	/// </summary>
	public int LeagueStart;
	public int LeagueEnd;
	/// <summary>
	/// Codes 1 to 4 and 255, as listed in the comment above.
	/// </summary>
	public int QuestDifficulty;
	public int QuestCategory;
	public string QuestTitle;
	public string QuestDetail;
	/// <summary>
	/// Same clear-condition layout as QuestAchievementsSpec: large, middle and small items, then
	/// the value.
	/// </summary>
	public int ClearCondLarge;
	public int ClearCondMiddle;
	public int ClearCondSmall;
	/// <summary>
	/// Long, like in the other quest tables.
	/// </summary>
	public long ClearCondVal;
	/// <summary>
	/// Long reward id, shared in form with the other quest tables.
	/// </summary>
	public long RewardId;
}
