/*
 * Serializable record of a team's win, lose and draw counts and its rank.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TeamResult
	{
		public int win;

		public int lose;

		public int draw;

		public int rank;
	}
}
