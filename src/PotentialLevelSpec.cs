using System;

///<summary>
///潜在能力レベル設定
///潜在能力のレベル出現パターンの決定を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//レベル出現パターン
//</summary>
//<summary>
//潜在能力レベル
//</summary>
//<summary>
//　選手当たり発生数　下限
//</summary>
//<summary>
//　選手当たり発生数　上限
//</summary>
public class PotentialLevelSpec
{
	/// <summary>
	/// Rows are keyed by PatternId together with Level.
	/// </summary>
	public int PatternId;
	public int Level;
	/// <summary>
	/// Both limits are counts per player, so a row with LowerLimit 1 and UpperLimit 3 allows one to
	/// three potentials at that level.
	/// </summary>
	public int LowerLimit;
	public int UpperLimit;
}
