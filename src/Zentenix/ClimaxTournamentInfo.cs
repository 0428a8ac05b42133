/*
 * Turns a climax-tournament response into the lists the result screens read: every game, the teams
 * sorted by rank, a running win tally per series, and the player's own games with the series score
 * after each one. SetData walks each game's results in order. It builds a MatchData whose higher
 * side is the home team of the series' first game, and records a row for each game the player's
 * team played in. It then takes the champion from the final round's game. The lists are only
 * appended to, so a second SetData call adds to the earlier contents.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;

namespace Zentenix
{
  public class ClimaxTournamentInfo
  {
    public List<TournamentGame> tournamentGames;
    public List<TournamentTeam> tournamentTeams;
    /// <summary>
    /// Holds only games that involve the player's team, in response order, each with the series
    /// score as it stood after that game, player's wins first.
    /// </summary>
    public List<GameResultList> userGameResultList;
    /// <summary>
    /// Gets one entry per game that has at least one result, in the same order as the response.
    /// </summary>
    public List<ClimaxTournamentInfo.MatchData> matchDataList;
    /// <summary>
    /// Stays 0 unless the final round's game is found after the results are tallied.
    /// </summary>
    public long championId;
    /// <summary>
    /// Scratch slot reused for each game; after SetData it holds the last series built.
    /// </summary>
    private ClimaxTournamentInfo.MatchData matchData;

    public ClimaxTournamentInfo()
    {
      this.tournamentGames = new List<TournamentGame>();
      this.tournamentTeams = new List<TournamentTeam>();
      this.matchDataList = new List<ClimaxTournamentInfo.MatchData>();
      this.userGameResultList = new List<GameResultList>();
    }

    public void SetData(GetScResultClimax.Response res)
    {
      if (res.tournamentGames.Count != 0)
      {
        foreach (TournamentGame tournamentGame in res.tournamentGames)
        {
          this.tournamentGames.Add(tournamentGame);
          if (tournamentGame.gameResults.Count != 0)
          {
            // The first game's home team becomes the higher side for the whole series, even when
            // later games swap home and visitor.
            this.matchData = new ClimaxTournamentInfo.MatchData(tournamentGame.gameResults[0].homeTeamId, tournamentGame.gameResults[0].visitorTeamId);
            // winTeamId stays 0 unless play is 0.
            if (tournamentGame.play == 0)
              this.matchData.winTeamId = tournamentGame.winTeamId;
            bool victory = false;
            // Result 1 credits the home team and 2 the visitor, mapped to higher or lower by
            // comparing home with higherTeamId. For example, if the first game is home 10 against
            // 20 and ends 1, the tally is 1-0; a later game with home 20 and result 1 adds to
            // lowerTeamWinNum, giving 1-1. Any other result value adds to neither side.
            for (int index = 0; index < tournamentGame.gameResults.Count; ++index)
            {
              if (tournamentGame.gameResults[index].result == 1)
              {
                if (tournamentGame.gameResults[index].homeTeamId == this.matchData.higherTeamId)
                  ++this.matchData.higherTeamWinNum;
                else
                  ++this.matchData.lowerTeamWinNum;
              }
              else if (tournamentGame.gameResults[index].result == 2)
              {
                if (tournamentGame.gameResults[index].homeTeamId == this.matchData.higherTeamId)
                  ++this.matchData.lowerTeamWinNum;
                else
                  ++this.matchData.higherTeamWinNum;
              }
              // The final is round 3 with six teams, or round 2 with three or four. Only its last
              // game sets victory, which is true when the player's team won the series; earlier
              // games carry false.
              if ((tournamentGame.round == 3 && res.tournamentTeams.Count == 6 || tournamentGame.round == 2 && (res.tournamentTeams.Count == 4 || res.tournamentTeams.Count == 3)) && index == tournamentGame.gameResults.Count - 1)
                victory = tournamentGame.winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
              if (tournamentGame.gameResults[index].homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || tournamentGame.gameResults[index].visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
              {
                // The tallies passed already include this game, ordered as player first, then
                // opponent.
                if (this.matchData.higherTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                  this.userGameResultList.Add(new GameResultList(tournamentGame.gameResults[index], MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, GameResultDateType.DateCT, this.matchData.higherTeamWinNum, this.matchData.lowerTeamWinNum, victory));
                else if (this.matchData.lowerTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                  this.userGameResultList.Add(new GameResultList(tournamentGame.gameResults[index], MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, GameResultDateType.DateCT, this.matchData.lowerTeamWinNum, this.matchData.higherTeamWinNum, victory));
              }
            }
            this.matchDataList.Add(this.matchData);
          }
        }
      }
      // The final round is 2 for three or four teams and 3 for six; any other team count leaves
      // championId at 0.
      if (res.tournamentTeams.Count == 3 || res.tournamentTeams.Count == 4)
      {
        try
        {
          // If the lookup throws, the empty catch leaves championId unchanged.
          this.championId = res.tournamentGames.Find(a => a.round == 2).winTeamId;
        }
        catch
        {
        }
      }
      else if (res.tournamentTeams.Count == 6)
      {
        try
        {
          this.championId = res.tournamentGames.Find(a => a.round == 3).winTeamId;
        }
        catch
        {
        }
      }
      // Sorts the response's own list in place, lowest rank first, before copying it.
      res.tournamentTeams.Sort(new Comparison<TournamentTeam>(ClimaxTournamentInfo.CompareByRank));
      foreach (TournamentTeam tournamentTeam in res.tournamentTeams)
        this.tournamentTeams.Add(tournamentTeam);
    }

    private static int CompareByRank(TournamentTeam a, TournamentTeam b)
    {
      // Subtracting b from a puts lower rank values first.
      return a.rank - b.rank;
    }

    /// <summary>
    /// Running win totals for one series between the two teams of its first game.
    /// </summary>
    public class MatchData
    {
      public long higherTeamId;
      public int higherTeamWinNum;
      public long lowerTeamId;
      public int lowerTeamWinNum;
      public long winTeamId;

      public MatchData(long leftTeamId, long rightTeamId)
      {
        this.higherTeamId = leftTeamId;
        this.lowerTeamId = rightTeamId;
      }
    }
  }
}
