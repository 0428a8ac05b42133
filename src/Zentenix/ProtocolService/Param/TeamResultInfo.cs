/*
 * Serializable result row for a team in its league, with owner, logo, rank and a list of doubles
 * as results.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;

	[Serializable]
	public class TeamResultInfo
	{
		public long leagueId;
		public string leagueName;
		public int leagueNameId;
		public long teamId;
		public string teamName;
		public int teamLogo;
		public long ownerId;
		public int rank;
		public List<double> resultList;
	}
}
