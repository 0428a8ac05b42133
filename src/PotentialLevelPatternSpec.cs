using System;

///<summary>
///潜在能力レベルパターン設定
///選手のタイプごとにレベル決定パターンを管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//タイプ
//</summary>
//<summary>
//パターンID
//</summary>
public class PotentialLevelPatternSpec
{
	/// <summary>
	/// Maps each player type to a pattern id used in PotentialLevelSpec.
	/// </summary>
	public int PlayerType;
	/// <summary>
	/// Several PotentialLevelSpec rows, one per level, can share this id.
	/// </summary>
	public int PatternId;
}
