using System;

///<summary>
///達成報酬レベル条件計算式設定
///達成報酬に対応するレベル条件の計算式を表すマスターデータ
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
//関連レベル下限
//</summary>
//<summary>
//関連レベル上限
//</summary>
//<summary>
//クリア条件値
//</summary>
//<summary>
//奇数倍率
//</summary>
//<summary>
//偶数倍率
//</summary>
public class QuestAchieveLevelCondSpec
{
	/// <summary>
	/// Uses the same type codes as the quest tables: 0, 1 and 2.
	/// </summary>
	public int QuestType;
	/// <summary>
	/// Long, matching QuestId in the other quest tables, so a join needs no narrowing conversion.
	/// </summary>
	public long QuestId;
	/// <summary>
	/// LevelLow and LevelHigh bound the levels this row covers.
	/// </summary>
	public int LevelLow;
	public int LevelHigh;
	public long ClearCondVal;
	/// <summary>
	/// Two multipliers apply depending on whether the level is odd or even; both are long.
	/// </summary>
	public long OddRate;
	public long EvenRate;
}
