/*
 * Serializable per-player line for a viewed match. It holds personal, team, player, card and
 * original ids as longs, followed by condition and pitching and batting counts as ints.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class ViewMatchPlayer
	{
		public long personalId;
		public long teamId;
		public long playerId;
		public long cardId;
		public long originalPlayerId;
		public int order; // 打順
		public int condition;
		public int remaining;
		public int win;
		public int lose;
		public int draw;
		public int outCount;
		public int earnedRuns;
		public int hitsAllowed;
		public int runsAllowed;
		/// <summary>
		/// inningsPitched is an int, unlike TeamRankData.inning, which is a double.
		/// </summary>
		public int inningsPitched;
		public int gamesPlayed;
		public int basesOnBalls;
		public int strikeouts;
		public int battingChance;
		public int hits;
		public int homeRun;
		public int runsBattedIn;
		public int hitsTotal;
		public int onBase;
		public int atBats;
		public int stolenBases;
	}
}
