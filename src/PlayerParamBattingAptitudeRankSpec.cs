using System;

///<summary>
///選手能力打撃適性ランク設定
///各打順の適性ごとの値と対応した評価名を管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamBattingAptitudeRankSpec
{
	/// <summary>
	/// Rank and threshold only; no colour, unlike the basic rank table.
	/// </summary>
	public int Rank;
	/// <summary>
	/// How values map to a rank is decided where this list is read.
	/// </summary>
	public int Threshold;
}
