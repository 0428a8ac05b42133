/*
 * Serializable tournament game with its round, time string, advantage, winning and losing team
 * ids, and a list of GameResult entries.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TournamentGame
	{
		public int play;
		public string time;
		public int round;
		public long advantageId;
		public long winTeamId;
		public long loseTeamId;
		public List<GameResult> gameResults;
	}
}
