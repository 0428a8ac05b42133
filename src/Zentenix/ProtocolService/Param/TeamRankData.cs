/*
 * Serializable ranking row for one team in a given week: standings, win, loss and draw counts,
 * batting and pitching totals, and six GameRecord splits.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TeamRankData
	{
		public int week;
		public long teamId;
		public int teamLogo;
		public long ownerId;
		public int teamRank;
		public int leagueRank;
		public string teamName;
		public int winCount;
		public int loseCount;
		public int drawCount;
		public double remaindTop;
		public int magicNumber;
		public int score;
		public int lost;
		public int homerun;
		public int stealhome;
		public int hits;
		public int atBats;
		public int earnedRuns;
		/// <summary>
		/// inning is a double, unlike the other totals, so it can hold fractional values.
		/// </summary>
		public double inning;
		public GameRecord lastRecord;
		public GameRecord continutyRecord;
		public GameRecord homeRecord;
		public GameRecord visitorRecord;
		public GameRecord extensionRecord;
		public GameRecord oneBehindRecord;
	}
}
