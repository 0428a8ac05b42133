namespace Zentenix
{
	/// <summary>
	/// 大会のリーグ制限 (leagueRestriction of a tournament: 1 Central, 2 Pacific, any other value no limit)
	/// </summary>
	public enum TournamentRestriction
	{
		CENTRAL = 1,
		PACIFIC = 2,
	}
}
