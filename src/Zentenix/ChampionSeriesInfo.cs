/*
 * Builds a playoff series summary from a server response: one GameResultList entry per game, plus
 * one MatchData holding both team ids, each team's win count and the series winner. MatchData is
 * filled as the games are scanned, and the winner is set only after the scan finds no undecided
 * game.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
	public class ChampionSeriesInfo
	{
		public List<GameResultList> gameResultList;

		public MatchData matchData;

		/// <summary>
		/// If the response has no games, gameResultList stays empty and matchData stays null.
		/// </summary>
		public ChampionSeriesInfo(ProtocolService.GetScResultPlayOff.Response res){
			this.gameResultList = new List<GameResultList> ();

			if(res.gameResults.Count != 0){
				// The first game's home team becomes the higher team and its visitor the lower
				// team for the whole series.
				this.matchData = new MatchData (res.gameResults[0].homeTeamId, res.gameResults[0].visitorTeamId);
				bool playOffResult = true;
				for (int index = 0; index < res.gameResults.Count; index++) {
					// Only the last game can be flagged, and only when no game is Undecided and
					// the player's own team won that game.
					bool notScheduled = ( index == res.gameResults.Count - 1 && res.gameResults.FindAll(x => x.result == GameResult.Result.Undecided).IsNullOrEmpty() )? (res.gameResults[index].result == GameResult.Result.Home && res.gameResults[index].homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || 
						res.gameResults[index].result == GameResult.Result.Visitor && res.gameResults[index].visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) : false;
					this.gameResultList.Add (new GameResultList(res.gameResults[index], notScheduled));
					if (res.gameResults[index].result == GameResult.Result.Home) {
						if (res.gameResults[index].homeTeamId == this.matchData.higherTeamId) {
							this.matchData.higherTeamWinNum += 1;
						} else {
							this.matchData.lowerTeamWinNum += 1;
						}
					} else if (res.gameResults[index].result == GameResult.Result.Visitor) {
						// For example, if the lower team hosts and the visitor wins, the higher
						// team gets the win.
						if (res.gameResults[index].homeTeamId == this.matchData.higherTeamId) {
							this.matchData.lowerTeamWinNum += 1;
						} else {
							this.matchData.higherTeamWinNum += 1;
						}
					} else if (res.gameResults[index].result == GameResult.Result.Undecided) {
						playOffResult = false;
					}
				}
				if (playOffResult) {
					// A tie in wins goes to the lower team.
					this.matchData.winTeamId = (this.matchData.higherTeamWinNum > this.matchData.lowerTeamWinNum)? this.matchData.higherTeamId : this.matchData.lowerTeamId;
				}
			}
		}

		public class MatchData
		{
			public long higherTeamId;
			public int higherTeamWinNum;
			public long lowerTeamId;
			public int lowerTeamWinNum;
			public long winTeamId;

			public MatchData(long leftTeamId, long rightTeamId){
				this.higherTeamId = leftTeamId;
				this.lowerTeamId = rightTeamId;
			}
}
	}
}
