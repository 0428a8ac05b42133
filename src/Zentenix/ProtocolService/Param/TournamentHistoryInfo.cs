/*
 * Past tournament record with edition number, start date string, entry status, rank, and the
 * champion team's id, logo and name.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentHistoryInfo
	{
		public int tournamentId;
		public int number;
		public string startDate;
		public int entryStatus;
		public int rank;
		public long championTeamId;
		public int championLogo;
		public string championTeamName;
	}
}
