namespace Zentenix.Define
{
	/// <summary>
	/// チームランク (league rank type of a team: D, C, B, A, S, SS from 1, as the leagueRankType the server sends)
	/// </summary>
	public enum TeamRank
	{
		Lv_01 = 1,	// D
		Lv_02,		// C
		Lv_03,		// B
		Lv_04,		// A
		Lv_05,		// S
		Lv_06,		// SS
	}
}
