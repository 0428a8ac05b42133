/*
 * Serializable confirmation for one team's game type and round, with a list of game counts.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TournamentGameConfirmed
	{
		public int gameType;
		public int round;
		public List<int> gameCntList;
		public long teamId;
	}
}
