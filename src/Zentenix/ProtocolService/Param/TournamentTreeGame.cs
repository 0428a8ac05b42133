/*
 * Tournament tree game with its round, a time string, left and right team ids and blocks, the
 * winner id and per-part results.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TournamentTreeGame
	{
		public int play;

		public int round;

		public int unearnedWinFlag;

		public string time;

		public long leftTeamId;

		public int leftTeamBlock;

		public long rightTeamId;

		public int rightTeamBlock;

		public long winTeamId;

		public List<TournamentGamePartResult> tournamentGamePartResults;
	}
}
