using System;

///<summary>
///選手能力投手適正ランク設定
///各役割ごとの適性値と対応した評価名を管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamPitchingAptitudeRankSpec
{
	/// <summary>
	/// Same rank and threshold layout as the other aptitude tables.
	/// </summary>
	public int Rank;
	/// <summary>
	/// An int threshold; the lookup direction is set by the reading code.
	/// </summary>
	public int Threshold;
}
