using System;

///<summary>
///選手能力守備適性ランク設定
///各ポジションの適性ごとの値と対応した評価名を管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamFieldingAptitudeRankSpec
{
	/// <summary>
	/// The same two-column shape as the batting and pitching aptitude tables.
	/// </summary>
	public int Rank;
	/// <summary>
	/// Compared against fielding aptitude values where this list is read.
	/// </summary>
	public int Threshold;
}
