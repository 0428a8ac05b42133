/*
 * Serializable tournament totals of wins, losses and draws.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentResult
	{
		public int winNum;

		public int loseNum;

		public int drawNum;
	}
}
