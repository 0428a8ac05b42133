using System;

///<summary>
///選手能力人気度ランク設定
///評価名、閾値、当てはまる能力値の範囲について管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamPopularityRankSpec
{
	/// <summary>
	/// Same rank and threshold shape as the aptitude rank tables.
	/// </summary>
	public int Rank;
	/// <summary>
	/// Popularity values are matched against this where the list is read.
	/// </summary>
	public int Threshold;
}
