using System;

///<summary>
///達成報酬得テーブル
///達成報酬のデータを管理しているマスターデータ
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
//レベル制限（0の場合はレベル条件値にかかわらず適用）
//</summary>
//<summary>
//指標対象測定値に対する値
//0:結果値
//1:指標値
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
public class QuestAchievementsSpec
{
	/// <summary>
	/// Type codes 0 to 2 are shared with the pennant and rookie quest tables.
	/// </summary>
	public int QuestType;
	public long QuestId;
	public int QuestCategory;
	/// <summary>
	/// 0 is special: the row applies whatever the level condition value is.
	/// </summary>
	public int LvLimit;
	/// <summary>
	/// 0 checks the result value and 1 checks the index value.
	/// </summary>
	public int CheckProgress;
	public string QuestTitle;
	public string QuestDetail;
	/// <summary>
	/// The large, middle and small items together select what is measured, and ClearCondVal holds
	/// the target.
	/// </summary>
	public int ClearCondLarge;
	public int ClearCondMiddle;
	public int ClearCondSmall;
	/// <summary>
	/// Long, so large running totals fit.
	/// </summary>
	public long ClearCondVal;
	/// <summary>
	/// A reward id, long like the quest id.
	/// </summary>
	public long RewardId;
}
