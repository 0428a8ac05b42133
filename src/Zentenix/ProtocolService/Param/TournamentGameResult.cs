/*
 * Serializable tournament pairing for a game type and round, holding the schedule, the left and
 * right teams' details and the results of each part. The result field is an int, so comparing it
 * with the nested Result enum needs a cast.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class TournamentGameResult
	{
		/// <summary>試合結果 (result; NONE while the game has not been played, as CommonDefine.TournamentGameResult.None)</summary>
		public enum Result
		{
			/// <summary>
			/// NONE equals 0, the default of an int, so a result that was never assigned compares
			/// equal to NONE once cast.
			/// </summary>
			NONE = 0,
		}

		public int gameType;
		public int round;
		public int result;
		public int unearnedWinFlag;
		public string schedule;
		public int leftTeamLogo;
		public long leftTeamId;
		public string leftTeamName;
		public int leftTeamPower;
		public int leftTeamType;
		public int rightTeamLogo;
		public long rightTeamId;
		public string rightTeamName;
		public int rightTeamPower;
		public int rightTeamType;
		public int cutIn;
		public int confirmed;
		public List<TournamentGamePartResult> tournamentGamePartResults;
	}
}
