/*
 * Fills one series panel of the climax tournament result screen from a TournamentGame and its
 * MatchData. SetData first clears what a previous call showed: rows, highlights, stars and winner
 * icons. It then labels the round, marks the team holding the advantage, fills each side from the
 * series' first game, and adds a row with a toggle for each game. Star slots count wins plus one
 * for the advantage, in sets of four, two or three depending on round and team count. The
 * MatchData must come from the same game so that its higher side matches the left team, which is
 * the first game's home team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Pennant;
using Zentenix.ProtocolService.Param;
using Zentenix.Result;

namespace Zentenix
{
  public class ClimaxTournamentResultValue : UIElement
  {
    public UILabel HeadlineLabel;
    /// <summary>
    /// The left side shows the first game's home team and the right side shows its visitor.
    /// </summary>
    public ClimaxTournamentResultValue.TeamInfoCollection leftTeam;
    public GameObject LeftAdvantage;
    public ClimaxTournamentResultValue.TeamInfoCollection rightTeam;
    public GameObject RightAdvantage;
    /// <summary>
    /// Row objects added by the last SetData call; the next call destroys them.
    /// </summary>
    public List<GameObject> gameResultObjects = new List<GameObject>();
    public List<GameResultList> gameResultList = new List<GameResultList>();
    public PropertyReference headline;
    public GameObject gameListView;
    public GameObject tournamentResultPrefab;
    public GameObject playTweenPrefab;
    public UIButton scoreBoardButton;
    public UIButton gameWatchButton;

    private void Start()
    {
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      this.tournamentResultPrefab = null;
      this.playTweenPrefab = null;
    }

    /// <summary>
    /// Only the count of ttl is used, together with tg.round, to decide whether tg is the final.
    /// </summary>
    public void SetData(TournamentGame tg, string LeagueName, List<TournamentTeam> ttl, ClimaxTournamentInfo.MatchData md)
    {
      this.AllowInput = true;
      this.gameResultList.Clear();
      NGUITools.SetActive(this.leftTeam.OwnTeamHighLight, false);
      NGUITools.SetActive(this.rightTeam.OwnTeamHighLight, false);
      // Old rows are destroyed and the list cleared before new ones are added, so each call shows
      // only the games of tg.
      foreach (UnityEngine.Object gameResultObject in this.gameResultObjects)
        UnityEngine.Object.Destroy(gameResultObject);
      this.gameListView.GetComponent<UIScrollContent>().SortCurrentOrder();
      this.gameListView.GetComponent<UIScrollView>().ResetPosition();
      this.gameResultObjects.Clear();
      // Has to run before the star loops below, because those only switch stars on.
      this.InitStar();
      bool nativeTeam = false;
      bool isFinal = false;
      // The final selects the four-slot star set, the winner icon and the series-win flag on its
      // last row.
      if (tg.round == 3 && ttl.Count == 6 || tg.round == 2 && (ttl.Count == 4 || ttl.Count == 3))
        isFinal = true;
      // Round values other than 1 to 3 keep the first-round label.
      string text = this.GetText(TextId.PENNANT_FIRST);
      switch (tg.round)
      {
        case 1:
          text = this.GetText(TextId.PENNANT_FIRST);
          break;
        case 2:
          text = this.GetText(TextId.PENNANT_SECOND);
          break;
        case 3:
          text = this.GetText(TextId.PENNANT_THIRD);
          break;
      }
      this.HeadlineLabel.text = this.GetText(TextId.COMM_CLIMAX_TOURNAMENT) + " " + text;
      if (this.LeftAdvantage != null && this.RightAdvantage != null)
      {
        // Both markers start hidden; at most one is switched back on.
        NGUITools.SetActive(this.LeftAdvantage, false);
        NGUITools.SetActive(this.RightAdvantage, false);
        // A series with no games yet shows neither advantage marker.
        if (tg.gameResults.Count != 0 && tg.advantageId == tg.gameResults[0].homeTeamId)
          NGUITools.SetActive(this.LeftAdvantage, true);
        else if (tg.gameResults.Count != 0 && tg.advantageId == tg.gameResults[0].visitorTeamId)
          NGUITools.SetActive(this.RightAdvantage, true);
      }
      // When there are no games, the names, logos and ranks keep whatever a previous call set.
      if (tg.gameResults.Count != 0)
      {
        this.leftTeam.teamName.Set(tg.gameResults[0].homeTeamName);
        UITeamName.SetShiftOwnerInformation(this.leftTeam.teamName.target.gameObject, tg.gameResults[0].homeTeamName, tg.gameResults[0].homeTeamId, false, 0);
        // The logo texture a previous call created is destroyed before a new one is made, so
        // repeated calls don't stack logos.
        if (this.leftTeam.TeamLogoTexture != null && this.leftTeam.TeamLogoTexture.gameObject != null)
          UnityEngine.Object.DestroyObject(this.leftTeam.TeamLogoTexture.gameObject);
        this.leftTeam.TeamLogoTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.leftTeam.teamLogo, tg.gameResults[0].homeTeamLogo, false, null);
        this.leftTeam.leagueRank.Set(LeagueName + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
        {
          {
            TextWildCard.Score,
            tg.gameResults[0].homeTeamRank.ToString()
          }
        }));
        // Highlights whichever side is the player's team; both highlights were switched off at the
        // top.
        if (tg.gameResults[0].homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
          NGUITools.SetActive(this.leftTeam.OwnTeamHighLight, true);
        this.rightTeam.teamName.Set(tg.gameResults[0].visitorTeamName);
        UITeamName.SetShiftOwnerInformation(this.rightTeam.teamName.target.gameObject, tg.gameResults[0].visitorTeamName, tg.gameResults[0].visitorTeamId, false, 0);
        if (this.rightTeam.TeamLogoTexture != null && this.rightTeam.TeamLogoTexture.gameObject != null)
          UnityEngine.Object.DestroyObject(this.rightTeam.TeamLogoTexture.gameObject);
        this.rightTeam.TeamLogoTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.rightTeam.teamLogo, tg.gameResults[0].visitorTeamLogo, false, null);
        this.rightTeam.leagueRank.Set(LeagueName + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
        {
          {
            TextWildCard.Score,
            tg.gameResults[0].visitorTeamRank.ToString()
          }
        }));
        if (tg.gameResults[0].visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
          NGUITools.SetActive(this.rightTeam.OwnTeamHighLight, true);
      }
      // Any round other than 1 or 2 gets the third-round text, unlike the switch above, which
      // falls back to first-round text.
      if (tg.round == 1)
        this.headline.Set(this.GetText(TextId.COMM_CLIMAXTOURNAMENT) + this.GetText(TextId.PENNANT_FIRST));
      else if (tg.round == 2)
        this.headline.Set(this.GetText(TextId.COMM_CLIMAXTOURNAMENT) + this.GetText(TextId.PENNANT_SECOND));
      else
        this.headline.Set(this.GetText(TextId.COMM_CLIMAXTOURNAMENT) + this.GetText(TextId.PENNANT_THIRD));
      // nativeTeam stays false for every game except the last game of a final, where it becomes
      // true if the player's team won the series.
      for (int index = 0; index < tg.gameResults.Count; ++index)
      {
        if (isFinal && index == tg.gameResults.Count - 1)
          nativeTeam = tg.winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
        this.gameResultList.Add(new GameResultList(tg.gameResults[index], nativeTeam));
      }
      foreach (GameResultList gameResult in this.gameResultList)
      {
        GameObject child = NGUITools.AddChild(this.gameListView, this.tournamentResultPrefab);
        // Each row receives the series' higher team id along with its result.
        child.GetComponent<TournamentResultListValue>().SetValueData(gameResult, md.higherTeamId);
        this.gameResultObjects.Add(child);
        EventDelegate.Add(child.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(this.OnChangeGameResultListToggle));
      }
      // The initial button state depends on whether any row's toggle component is enabled;
      // OnChangeGameResultListToggle updates it later.
      if (this.gameResultObjects.Exists(a =>
      {
        return a.GetComponent<UIToggle>().enabled;
      }))
      {
        this.scoreBoardButton.isEnabled = true;
        this.gameWatchButton.isEnabled = true;
      }
      else
      {
        this.scoreBoardButton.isEnabled = false;
        this.gameWatchButton.isEnabled = false;
      }
      this.gameListView.GetComponent<UIScrollView>().ResetPosition();
      // Stars are wins plus one for the side holding the advantage. For example, a left side with
      // the advantage and 2 wins gets 3, which fills 3 of the 4 slots in a final.
      int leftStarCount = md.higherTeamWinNum;
      if (tg.gameResults.Count != 0 && tg.advantageId == tg.gameResults[0].homeTeamId)
        ++leftStarCount;
      int rightStarCount = md.lowerTeamWinNum;
      if (tg.gameResults.Count != 0 && tg.advantageId == tg.gameResults[0].visitorTeamId)
        ++rightStarCount;
      if (tg.round == 3 && ttl.Count == 6 || tg.round == 2 && (ttl.Count == 4 || ttl.Count == 3))
      {
        this.leftTeam.star4List.SetActive(true);
        this.rightTeam.star4List.SetActive(true);
        this.leftTeam.star3List.SetActive(false);
        this.leftTeam.star2List.SetActive(false);
        this.rightTeam.star3List.SetActive(false);
        this.rightTeam.star2List.SetActive(false);
        for (int index = 0; index < leftStarCount && index < 4; ++index)
          this.leftTeam.stars4[index].SetActive(true);
        for (int index = 0; index < rightStarCount && index < 4; ++index)
          this.rightTeam.stars4[index].SetActive(true);
        // The winner icon appears only in the final; InitStar hid both icons first.
        if (tg.gameResults.Count != 0 && tg.winTeamId == tg.gameResults[0].homeTeamId)
          this.leftTeam.winnerIcon.SetActive(true);
        else if (tg.gameResults.Count != 0 && tg.winTeamId == tg.gameResults[0].visitorTeamId)
          this.rightTeam.winnerIcon.SetActive(true);
      }
      else if (tg.round == 1 && ttl.Count == 3)
      {
        // Round 1 with three teams uses two slots: 1 win plus the advantage gives 2, and the loop
        // bound caps any higher count at 2.
        this.leftTeam.star2List.SetActive(true);
        this.rightTeam.star2List.SetActive(true);
        this.leftTeam.star4List.SetActive(false);
        this.leftTeam.star3List.SetActive(false);
        this.rightTeam.star4List.SetActive(false);
        this.rightTeam.star3List.SetActive(false);
        for (int index = 0; index < leftStarCount && index < 2; ++index)
          this.leftTeam.stars2[index].SetActive(true);
        for (int index = 0; index < rightStarCount && index < 2; ++index)
          this.rightTeam.stars2[index].SetActive(true);
      }
      else
      {
        // Every other case uses three slots, capped at 3 stars per side.
        this.leftTeam.star3List.SetActive(true);
        this.rightTeam.star3List.SetActive(true);
        this.leftTeam.star2List.SetActive(false);
        this.leftTeam.star4List.SetActive(false);
        this.rightTeam.star2List.SetActive(false);
        this.rightTeam.star4List.SetActive(false);
        for (int index = 0; index < leftStarCount && index < 3; ++index)
          this.leftTeam.stars3[index].SetActive(true);
        for (int index = 0; index < rightStarCount && index < 3; ++index)
          this.rightTeam.stars3[index].SetActive(true);
      }
      // Starts the row animation once all rows are in place.
      GameListSetAnimation.SetGameListTweenAnimation(this.gameListView, this.gameResultObjects, this.tournamentResultPrefab, SetGameListAnimationType.ClimaxTournamentGameList);
    }

    /// <summary>
    /// Hides every star in all three sets on both sides, plus both winner icons; SetData sets which
    /// set is visible.
    /// </summary>
    private void InitStar()
    {
      foreach (GameObject gameObject in this.leftTeam.stars2)
        gameObject.SetActive(false);
      foreach (GameObject gameObject in this.leftTeam.stars3)
        gameObject.SetActive(false);
      foreach (GameObject gameObject in this.leftTeam.stars4)
        gameObject.SetActive(false);
      foreach (GameObject gameObject in this.rightTeam.stars2)
        gameObject.SetActive(false);
      foreach (GameObject gameObject in this.rightTeam.stars3)
        gameObject.SetActive(false);
      foreach (GameObject gameObject in this.rightTeam.stars4)
        gameObject.SetActive(false);
      this.leftTeam.winnerIcon.SetActive(false);
      this.rightTeam.winnerIcon.SetActive(false);
    }

    /// <summary>
    /// Reads the toggle that fired through UIToggle.current, so the buttons follow the last changed
    /// row: on when it is selected, off when it is cleared.
    /// </summary>
    private void OnChangeGameResultListToggle()
    {
      if (UIToggle.current.value)
      {
        this.scoreBoardButton.isEnabled = true;
        this.gameWatchButton.isEnabled = true;
      }
      else
      {
        this.scoreBoardButton.isEnabled = false;
        this.gameWatchButton.isEnabled = false;
      }
    }

    [Serializable]
    public class TeamInfoCollection
    {
      public PropertyReference teamName;
      public UISprite teamLogo;
      /// <summary>
      /// Left out of Unity serialization; SetData creates and replaces it at runtime.
      /// </summary>
      [NonSerialized]
      public UITexture TeamLogoTexture;
      public PropertyReference leagueRank;
      public GameObject[] stars2;
      public GameObject[] stars3;
      public GameObject[] stars4;
      public GameObject star2List;
      public GameObject star3List;
      public GameObject star4List;
      public GameObject winnerIcon;
      public GameObject OwnTeamHighLight;
    }
  }
}
