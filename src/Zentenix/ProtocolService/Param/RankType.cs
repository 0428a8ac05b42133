namespace Zentenix.ProtocolService.Param
{
	/// <summary>
	/// リーグランク種別 (the leagueRankType the server sends: D to SS from 1)
	/// </summary>
	public enum RankType
	{
		StarD = 1,
		StarC,
		StarB,
		StarA,
		StarS,
		StarSS,
	}
}
