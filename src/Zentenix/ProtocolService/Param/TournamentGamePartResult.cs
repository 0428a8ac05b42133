/*
 * One part of a tournament game, with its gameCnt, result, both teams' scores, a confirmed int and
 * points.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentGamePartResult
	{
		public long gameId;
		public int gameCnt;
		public int result;
		public int leftTeamScore;
		public int rightTeamScore;
		public int confirmed;
		public int point;
	}
}
