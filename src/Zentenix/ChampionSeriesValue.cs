/*
 * Fills a two-team series panel with team names, logos, league labels, win stars, a winner icon,
 * medal captions and a scrolling list of per-game rows built from a prefab. SetData draws a series
 * from a ChampionSeriesInfo whose match data already holds the win counts. SetDataUnknown builds
 * the panel from raw game results, stores per-series counters in fields and returns whether the
 * series is over. After SetDataUnknown, UpdateWinCount can be called once per revealed game to
 * light the next star, add medals and decide a winner, ending in a cut-in cue or in AppearWinnig.
 * Both setters first reset the view through InitStar and destroy the rows and logo textures left
 * by the previous call.
 */
namespace Zentenix
{
    using System.Linq;
    using UnityEngine;
    using Zentenix.Pennant;
    using Zentenix.Result;

    /// <summary>
    /// Class of Pennant GameList page Champion Series values.
    /// </summary>
    public class ChampionSeriesValue : UIElement
    {
        // Win
        public static readonly int VictoryCount = 4;

        // Game
        public static readonly int FinalGameCount = 7;

        // Team information.
        public TeamInfoCollection leftTeam;
        /// <summary>
        /// The right side of the panel. Both setters fill it from the visitor fields of the first
        /// game and the left side from the home fields, so left always means home here.
        /// </summary>
        public TeamInfoCollection rightTeam;

        // LeagueName Icon will refer
        private readonly System.Collections.Generic.Dictionary<int, string> LeagueIconSprite = new System.Collections.Generic.Dictionary<int, string>()
        {
            { 1, "UIParts_logo_ocean" },
            { 2, "UIParts_logo_mountain" }
        };

        /// <summary>
        /// Shown only when there is nothing to list. InitStar hides it at the start of every fill.
        /// </summary>
        public GameObject NotGameLabel;
        public GameObject gameListView;
        /// <summary>
        /// One copy is added under gameListView for each game row. Its UISprite height is also the
        /// row height used to work out how many rows fit in the visible panel.
        /// </summary>
        public GameObject tournamentResultPrefab;

        /// <summary>
        /// These two buttons are enabled only while at least one row's UIToggle is enabled (after a
        /// fill) or while the toggle that last changed is on (OnChangeGameResultListToggle).
        /// </summary>
        public UIButton scoreBoardButton;
        public UIButton gameWatchButton;

        // Note:When game result and next batch is acquired, need to clear list.
        public System.Collections.Generic.List<GameObject> gameResultObjects = new System.Collections.Generic.List<GameObject>();

        // Victory num.
        private int victoryNum;
        /// <summary>
        /// Longest possible series, worked out as twice the star count minus one. With 4 stars that
        /// is 4 * 2 - 1 = 7 games. UpdateWinCount stops adding wins once home plus visitor wins
        /// reach it.
        /// </summary>
        private int maxGameNum;
        /// <summary>
        /// Number of entries with a nonzero gameId that SetDataUnknown received, across all series
        /// in the list. UpdateWinCount adds no win once the total shown wins reach this number.
        /// </summary>
        private int currentGameNum;
        /// <summary>
        /// Home and visitor win counts. SetDataUnknown seeds them with wins from checked games
        /// only, and UpdateWinCount adds one per revealed game. Each value is also the index of the
        /// next star to light on that side.
        /// </summary>
        private int homeWinNum;
        private int visitorWinNum;
        /// <summary>
        /// Set to true by UpdateWinCount once a winner is decided, and read by UpdateWinCount and
        /// AppearWinnig. The code shown only ever sets them to true, so they keep their value
        /// across later fills of the same component.
        /// </summary>
        private bool homeWin;
        private bool visitorWin;

        // This Series GameRresult Gameid List
        private System.Collections.Generic.List<GameResultList> currentGameResultList = new System.Collections.Generic.List<GameResultList>();

        // Team logo wedget
        private System.Collections.Generic.List<UITexture> TeamLogoList = new System.Collections.Generic.List<UITexture>();

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        public override void OnDestroy()
        {
            // Runs the base teardown first, then drops the prefab reference held by this
            // component.
            base.OnDestroy();
            this.tournamentResultPrefab = null;
        }

        /// <summary>
        /// TeamInfoCollection.
        /// </summary>
        [System.Serializable]
        public class TeamInfoCollection
        {
            /// <summary>
            /// A reference whose Set call writes the team name text. Its target's GameObject is
            /// also handed to UITeamName so the name reacts to touches.
            /// </summary>
            public PropertyReference teamName;
            public UISprite teamLogo;
            public PropertyReference leagueRank;
            /// <summary>
            /// One star object per win, lit from index 0 upward. The length of the left array sets
            /// the victory count and the maximum series length in both setters. A win count larger
            /// than the array would index past its end.
            /// </summary>
            public GameObject[] stars4;
            public GameObject[] backgroundStars4;
            public GameObject winnerIcon;
            public UILabel LeagueName;
            public UISprite LeagueIcon;
            public GameObject OurTeamHighLight;
            /// <summary>
            /// Filled only by SetDataUnknown. UpdateWinCount uses it to match the winning team to a
            /// side, and treats 0 on either side as not ready yet.
            /// </summary>
            public long TeamId;
            /// <summary>
            /// Looked up by name under Team_Left or Team_Right at each fill, and again in
            /// UpdateWinCount when the reference or its label is missing.
            /// </summary>
            public GameObject MedalObject;
            public UILabel MedalCaptionLabel;
            /// <summary>
            /// Running medal total shown in the caption for the player's own team. SetDataUnknown
            /// sets it to the confirmed total, and UpdateWinCount adds each revealed unconfirmed
            /// game's medals to it.
            /// </summary>
            public int CurrentMedalCount = 0;
        }

        /// <summary>
        /// Builds the panel from a finished ChampionSeriesInfo. Team names, logos and the highlight
        /// come from the first game, stars come from matchData's higher and lower team win counts,
        /// and the winner icon comes from matchData.winTeamId. ptl is searched only to find each
        /// team's league name for the rank text. ownLeagueId and ownLeagueNameId default to 0, so a
        /// game whose league id or league name id is 0 also matches them.
        /// </summary>
        public void SetData(ChampionSeriesInfo cp, System.Collections.Generic.List<PennantTeamList> ptl, long ownLeagueId = 0, int ownLeagueNameId = 0)
        {
            this.AllowInput = true;
            // Victory count is the number of left-side stars. For example, 4 stars give 4 wins
            // needed and, on the next line, at most 7 games.
            this.victoryNum = this.leftTeam.stars4.Length;
            this.maxGameNum = (this.leftTeam.stars4.Length * 2) - 1;

            // Resets stars, winner icons, logos and texts before anything is filled, so an early
            // return on an empty list leaves a blank panel with only NotGameLabel showing.
            this.InitStar();
            this.currentGameResultList.Clear();

            // Delete GameList in GameObject for ReLoad
            foreach (GameObject go in this.gameResultObjects)
            {
                // Destroy is deferred by Unity to the end of the frame, so the old rows are still
                // children for the rest of this frame. The list itself is cleared below, after the
                // logos.
                Destroy(go);
            }

            // Logo textures come from TeamLogoManager at each fill. Destroying their GameObjects
            // here keeps repeated fills from piling up extra logo widgets.
            if (this.TeamLogoList != null && this.TeamLogoList.Count != 0)
            {
                foreach (var item in this.TeamLogoList)
                {
                    DestroyObject(item.gameObject);
                }

                TeamLogoList.Clear();
            }

            this.gameResultObjects.Clear();
            // Clears the scroll content's own bookkeeping as well, so the rows about to be added
            // are the only ones it lays out.
            this.gameListView.GetComponent<UIScrollContent>().ClearAll();

            // If "cp.gameResultList" is Empty, show NotGameLabel
            if (cp.gameResultList.IsNullOrEmpty())
            {
                // With no games, the buttons are turned off directly, because no toggles exist to
                // enable them.
                this.NotGameLabel.SetActive(true);
                this.scoreBoardButton.isEnabled = false;
                this.gameWatchButton.isEnabled = false;
                return;
            }

            // The first game decides which team is shown on each side and which side gets the
            // own-team highlight.
            GameResultList checkGame = cp.gameResultList[0];

            // The home side counts as the player's own when any of four tests holds: matching
            // league id, matching league name id, the player's own team id, or membership of the
            // home team id in PennantSceneWorker.OwnLeagueList. The home test runs first, so if
            // both sides match, only the left side is highlighted.
            if (checkGame.homeTeamLeagueId == ownLeagueId || checkGame.homeTeamLeagueNameId == ownLeagueNameId || checkGame.homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || PennantSceneWorker.OwnLeagueList.Contains(checkGame.homeTeamId))
            {
                NGUITools.SetActive(leftTeam.OurTeamHighLight, true);
                NGUITools.SetActive(rightTeam.OurTeamHighLight, false);
            }
            else if (checkGame.visitorTeamLeagueId == ownLeagueId || checkGame.visitorTeamLeagueNameId == ownLeagueNameId || checkGame.visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || PennantSceneWorker.OwnLeagueList.Contains(checkGame.visitorTeamId))
            {
                NGUITools.SetActive(leftTeam.OurTeamHighLight, false);
                NGUITools.SetActive(rightTeam.OurTeamHighLight, true);
            }
            else
            {
                NGUITools.SetActive(leftTeam.OurTeamHighLight, false);
                NGUITools.SetActive(rightTeam.OurTeamHighLight, false);
            }

            // Number of rows that fit in the visible panel, using integer division of the panel
            // height by the row sprite height. For example, a 600-high panel with 100-high rows
            // gives 6.
            int createListCount = (int)this.gameListView.GetComponent<UIPanel>().height / this.tournamentResultPrefab.GetComponent<UISprite>().height;
            int count = 0;

            int currentGameMedal = 0;

            foreach (GameResultList gR in cp.gameResultList)
            {
                // Summed over every game, but this method does not read the total afterwards; only
                // SetDataUnknown shows medal captions.
                currentGameMedal += gR.normalPennantMedal + gR.platinumPennantMedal;
                GameObject obj = NGUITools.AddChild(this.gameListView, this.tournamentResultPrefab);
                // matchData.higherTeamId is passed to each row along with the game. The left-side
                // stars also come from the higher team's win count below.
                obj.GetComponent<TournamentResultListValue>().SetValueData(gR, cp.matchData.higherTeamId);

                // Created count.
                count++;

                // Remove TweenPosition.
                if (count > createListCount)
                {
                    // Rows beyond the visible count lose their TweenPosition, so only the rows
                    // that start on screen slide in. With 6 visible rows, rows 7 and later are
                    // placed without motion.
                    Destroy(obj.GetComponent<TweenPosition>());
                }

                this.gameResultObjects.Add(obj);

                // Add Toggle Event
                EventDelegate.Add(obj.GetComponent<UIToggle>().onChange, this.OnChangeGameResultListToggle);
            }

            this.gameListView.GetComponent<UIScrollContent>().SortCurrentOrder();
            // Handed the whole row list at once, after all rows exist and the content has been
            // sorted.
            GameListSetAnimation.SetGameListTweenAnimation(this.gameListView, this.gameResultObjects, this.tournamentResultPrefab, SetGameListAnimationType.ChampionSeriesGameList);

            // TeamName
            this.leftTeam.teamName.Set(cp.gameResultList[0].homeTeamName);
            // Registers the touch handler on the name label using the first game's home team id.
            UITeamName.SetShiftOwnerInformation(this.leftTeam.teamName.target.gameObject, checkGame.homeTeamName, checkGame.homeTeamId, false);

            // TeamLogo
            UITexture homeTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.leftTeam.teamLogo, cp.gameResultList[0].homeTeamLogo);
            TeamLogoList.Add(homeTeamLogo);
            // InitStar hid the logo widget, so it is shown again only once a logo has been
            // assigned.
            this.leftTeam.teamLogo.gameObject.SetActive(true);

            // TeamRank
            try
            {
                // Finds the home team in ptl to get its league name and appends the rank text with
                // the rank filled into the wildcard. Any NullReferenceException raised while
                // building it, for example when ptl has no matching team, is swallowed and leaves
                // the label as it was.
                this.leftTeam.leagueRank.Set(MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(ptl.Find(a => a.teamId == cp.gameResultList[0].homeTeamId).LeagueNameId) + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC,
                    new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.OTOKOYAKU_SHIBOU, cp.gameResultList[0].homeTeamRank.ToString() } }));
            }
            catch (System.NullReferenceException)
            {
            }

            // TeamName
            this.rightTeam.teamName.Set(cp.gameResultList[0].visitorTeamName);
            UITeamName.SetShiftOwnerInformation(this.rightTeam.teamName.target.gameObject, checkGame.visitorTeamName, checkGame.visitorTeamId, false);

            // TeamLogo
            UITexture visitorTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.rightTeam.teamLogo, cp.gameResultList[0].visitorTeamLogo);
            TeamLogoList.Add(visitorTeamLogo);

            // League Name Icon
            this.SetLeagueName(cp.gameResultList[0]);
            this.rightTeam.teamLogo.gameObject.SetActive(true);

            // TeamRank
            try
            {
                // Same lookup as for the home side, using the visitor team id. A failed lookup
                // keeps the text SetLeagueName just wrote.
                this.rightTeam.leagueRank.Set(MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(ptl.Find(a => a.teamId == cp.gameResultList[0].visitorTeamId).LeagueNameId) + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC,
                    new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.OTOKOYAKU_SHIBOU, cp.gameResultList[0].visitorTeamRank.ToString() } }));
            }
            catch (System.NullReferenceException)
            {
            }

            // BackGround.
            foreach (GameObject bgStar in this.leftTeam.backgroundStars4)
            {
                bgStar.SetActive(true);
            }

            foreach (GameObject bgStar in this.rightTeam.backgroundStars4)
            {
                bgStar.SetActive(true);
            }

            // Stars point.
            for (int i = 0; i < cp.matchData.higherTeamWinNum; i++)
            {
                this.leftTeam.stars4[i].SetActive(true);
            }

            for (int i = 0; i < cp.matchData.lowerTeamWinNum; i++)
            {
                this.rightTeam.stars4[i].SetActive(true);
            }

            GameObject leftTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Left", true);
            // The medal badge is only hidden in this path. Medal totals are shown only by
            // SetDataUnknown and UpdateWinCount.
            this.leftTeam.MedalObject = UnityExtention.FindChild(leftTeamObj, "Pennant_Medal", true);
            if (this.leftTeam.MedalObject != null)
            {
                NGUITools.SetActive(this.leftTeam.MedalObject, false);
            }

            GameObject rightTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Right", true);
            this.rightTeam.MedalObject = UnityExtention.FindChild(rightTeamObj, "Pennant_Medal", true);
            if (this.rightTeam.MedalObject != null)
            {
                NGUITools.SetActive(this.rightTeam.MedalObject, false);
            }

            // Victory team.
            if (cp.matchData.winTeamId != 0)
            {
                if (cp.matchData.winTeamId == cp.matchData.higherTeamId)
                {
                    this.leftTeam.winnerIcon.SetActive(true);
                }
                else if (cp.matchData.winTeamId == cp.matchData.lowerTeamId)
                {
                    this.rightTeam.winnerIcon.SetActive(true);
                }
            }

            // Rows decide whether their toggle is enabled, so the buttons start enabled only when
            // at least one row can be selected.
            if (this.gameResultObjects.Exists(a => a.GetComponent<UIToggle>().enabled == true))
            {
                this.scoreBoardButton.isEnabled = true;
                this.gameWatchButton.isEnabled = true;
            }
            else
            {
                this.scoreBoardButton.isEnabled = false;
                this.gameWatchButton.isEnabled = false;
            }

            // Moves the scroll view back to its start after the content changed.
            this.gameListView.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Initialization star of TeamInfoCollection.
        /// </summary>
        private void InitStar()
        {
            // Hides every star and background star on both sides, then clears the winner icons,
            // logos, names and rank texts. Each setter lights the right items again from fresh
            // data.
            foreach (GameObject star in this.leftTeam.stars4)
            {
                star.SetActive(false);
            }

            foreach (GameObject star in this.rightTeam.stars4)
            {
                star.SetActive(false);
            }

            foreach (GameObject bgStar in this.leftTeam.backgroundStars4)
            {
                bgStar.SetActive(false);
            }

            foreach (GameObject bgStar in this.rightTeam.backgroundStars4)
            {
                bgStar.SetActive(false);
            }

            this.leftTeam.winnerIcon.SetActive(false);
            this.rightTeam.winnerIcon.SetActive(false);
            this.leftTeam.teamLogo.gameObject.SetActive(false);
            this.rightTeam.teamLogo.gameObject.SetActive(false);
            this.leftTeam.teamName.Set(string.Empty);
            this.rightTeam.teamName.Set(string.Empty);
            this.leftTeam.leagueRank.Set(string.Empty);
            this.rightTeam.leagueRank.Set(string.Empty);

            this.NotGameLabel.SetActive(false);
        }

        /// <summary>
        /// Raises the change game result list toggle event.
        /// </summary>
        private void OnChangeGameResultListToggle()
        {
            // UIToggle.current is the toggle raising this change event. A toggle turning off
            // disables the buttons even if another row is still on.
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

        /// <summary>
        /// Sets the name of the league.
        /// </summary>
        /// <param name="checkGame">Check game.</param>
        public void SetLeagueName(GameResultList checkGame)
        {
            // All four references must be set, otherwise nothing is changed, including the rank
            // labels.
            if (this.leftTeam.LeagueIcon == null || this.leftTeam.LeagueName == null || this.rightTeam.LeagueIcon == null || this.rightTeam.LeagueName == null)
            {
                return;
            }

            var homeTeamLeagueName = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(checkGame.homeTeamLeagueNameId);
            // Only league name ids 1 and 2 have a sprite in LeagueIconSprite. Any other id leaves
            // the icon showing whatever sprite it had before.
            if (LeagueIconSprite.ContainsKey(checkGame.homeTeamLeagueNameId))
            {
                this.leftTeam.LeagueIcon.spriteName = LeagueIconSprite[checkGame.homeTeamLeagueNameId];
            }

            // TeamRank
            this.leftTeam.leagueRank.Set(homeTeamLeagueName + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC,
                new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.OTOKOYAKU_SHIBOU, checkGame.homeTeamRank.ToString() } }));
            // The caption joins the league name and the PENNANT_LEAGUE_DELEGATE text with no
            // space, while the rank label above puts a space between name and rank.
            this.leftTeam.LeagueName.text = homeTeamLeagueName + this.GetText(TextId.PENNANT_LEAGUE_DELEGATE);

            var visitorTeamLeagueName = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueName(checkGame.visitorTeamLeagueNameId);
            if (LeagueIconSprite.ContainsKey(checkGame.visitorTeamLeagueNameId))
            {
                this.rightTeam.LeagueIcon.spriteName = LeagueIconSprite[checkGame.visitorTeamLeagueNameId];
            }

            // TeamRank
            this.rightTeam.leagueRank.Set(visitorTeamLeagueName + " " + this.GetText(TextId.PENNANT_TEAM_RANKING_WC,
                new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.OTOKOYAKU_SHIBOU, checkGame.visitorTeamRank.ToString() } }));
            this.rightTeam.LeagueName.text = visitorTeamLeagueName + this.GetText(TextId.PENNANT_LEAGUE_DELEGATE);
        }

        /// <summary>
        /// Builds the panel from raw game results and returns true when the series should be
        /// treated as over. It returns false, with an empty objects list and the previous view left
        /// in place, when no entry is a Championship game. Otherwise objects receives every row
        /// created, in list order. ownLeagueId is not read; the highlight compares against
        /// ApplicationModel's team info instead.
        /// </summary>
        public bool SetDataUnknown(System.Collections.Generic.List<GameResultList> gameResultList, out System.Collections.Generic.List<GameObject> objects, long ownLeagueId = 0)
        {
            this.victoryNum = this.leftTeam.stars4.Length;
            // With 4 stars per side, victoryNum is 4 and maxGameNum is 7.
            this.maxGameNum = (this.leftTeam.stars4.Length * 2) - 1;
            // Every GameResultList.gameID integration( if contain empty, disable )
            this.currentGameNum = gameResultList.FindAll(x => x.gameId != 0).Count;

            System.Collections.Generic.List<GameResultList> trueSeriesList = new System.Collections.Generic.List<GameResultList>();
            // This check runs before InitStar and before the old rows are destroyed, so a list
            // with no Championship entry changes no part of the view.
            if (!gameResultList.FindAll(x => x.gameSeries == BattleGame.Series.Championship).IsNullOrEmpty())
            {
                // The copy still holds any entries from other series. The loop below and the win
                // counts further down skip them.
                trueSeriesList = new System.Collections.Generic.List<GameResultList>(gameResultList);
            }
            else
            {
                // out parameters must be assigned on every path, so an empty list is given even on
                // the early return.
                objects = new System.Collections.Generic.List<GameObject>();
                return false;
            }

            objects = new System.Collections.Generic.List<GameObject>();

            // Stars, icons and texts are reset only after the series check passed.
            this.InitStar();

            // Delete GameList in GameObject for ReLoad
            foreach (GameObject go in this.gameResultObjects)
            {
                Destroy(go);
            }

            if (this.TeamLogoList != null && this.TeamLogoList.Count != 0)
            {
                foreach (var item in this.TeamLogoList)
                {
                    DestroyObject(item.gameObject);
                }

                TeamLogoList.Clear();
            }

            this.gameResultObjects.Clear();
            // Old rows go before the new ones are added; the destroyed rows are removed from
            // gameResultObjects first.
            this.gameListView.GetComponent<UIScrollContent>().ClearAll();

            // Same visible-row count as in SetData, for example 600 / 100 = 6 rows.
            int createListCount = (int)this.gameListView.GetComponent<UIPanel>().height / this.tournamentResultPrefab.GetComponent<UISprite>().height;
            int count = 0;
            this.gameListView.GetComponent<UIScrollContent>().SortCurrentOrder();
            // Sorting and the tween setup run here while gameResultObjects has just been cleared,
            // before any row of this call exists. Sorting runs again after the rows are added.
            GameListSetAnimation.SetGameListTweenAnimation(this.gameListView, this.gameResultObjects, this.tournamentResultPrefab, SetGameListAnimationType.ChampionSeriesGameList);

            var newHomeWinnerCount = 0;
            var newVisitorWinnerCount = 0;

            // Replaced with a new list, not cleared, so a list read earlier by another caller
            // keeps its old entries. UpdateWinCount looks games up by gameId in this new list.
            this.currentGameResultList = new System.Collections.Generic.List<GameResultList>();
            if (!trueSeriesList.IsNullOrEmpty())
            {
                // The first Championship entry decides the teams, the highlight and the mainTeamId
                // written into every row.
                GameResultList checkGame = trueSeriesList.Find(x => x.gameSeries == BattleGame.Series.Championship);

                int currentGameMedal = 0;
                foreach (GameResultList gR in trueSeriesList)
                {
                    if (gR.gameSeries != BattleGame.Series.Championship)
                    {
                        continue;
                    }

                    this.currentGameResultList.Add(gR);

                    // Only confirmed games add to the starting medal total. UpdateWinCount adds
                    // unconfirmed games one at a time as they are revealed.
                    if (gR.Confirmed)
                    {
                        currentGameMedal += gR.normalPennantMedal + gR.platinumPennantMedal;
                    }

                    // This writes to the shared GameResultList instance, so callers holding the
                    // same list see mainTeamId changed to the first Championship game's home team.
                    gR.mainTeamId = checkGame.homeTeamId;
                    GameObject obj = NGUITools.AddChild(this.gameListView, this.tournamentResultPrefab);
                    // Rows here are filled through UnknownChampionResultValues rather than
                    // TournamentResultListValue as in SetData.
                    obj.GetComponent<UnknownChampionResultValues>().SetResultListDataNew(gR);

                    // Created count.
                    count++;

                    // Remove TweenPosition.
                    if (count > createListCount)
                    {
                        Destroy(obj.GetComponent<TweenPosition>());
                    }

                    this.gameResultObjects.Add(obj);

                    // Add Toggle Event
                    EventDelegate.Add(obj.GetComponent<UIToggle>().onChange, this.OnChangeGameResultListToggle);

                    // Both gameResultObjects and the caller's objects list hold the same row, so
                    // rows removed later by DeleteEmptyGames are still listed in the caller's
                    // copy.
                    objects.Add(obj);
                }

                // Stars start from checked games only. For example, five Championship games with
                // home winning three of which two are checked give homeWinNum = 2, and
                // UpdateWinCount lights the third star later.
                this.homeWinNum = trueSeriesList.FindAll(x => x.gameSeries == BattleGame.Series.Championship && x.winTeamId == checkGame.homeTeamId && x.IsChecked == true).Count;
                this.visitorWinNum = trueSeriesList.FindAll(x => x.gameSeries == BattleGame.Series.Championship && x.winTeamId == checkGame.visitorTeamId && x.IsChecked == true).Count;

                // These counts include unchecked games and feed only the finished test at the end.
                // With the example above, newHomeWinnerCount is 3.
                newHomeWinnerCount = trueSeriesList.FindAll(x => x.gameSeries == BattleGame.Series.Championship && x.winTeamId == checkGame.homeTeamId).Count;
                newVisitorWinnerCount = trueSeriesList.FindAll(x => x.gameSeries == BattleGame.Series.Championship && x.winTeamId == checkGame.visitorTeamId).Count;

                // Whether my team, show Highlight background
                if (checkGame.homeTeamLeagueId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueId || checkGame.homeTeamLeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId || checkGame.homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    NGUITools.SetActive(leftTeam.OurTeamHighLight, true);
                    NGUITools.SetActive(rightTeam.OurTeamHighLight, false);
                }
                else if (checkGame.visitorTeamLeagueId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueId || checkGame.visitorTeamLeagueNameId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId || checkGame.visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    NGUITools.SetActive(leftTeam.OurTeamHighLight, false);
                    NGUITools.SetActive(rightTeam.OurTeamHighLight, true);
                }
                else
                {
                    NGUITools.SetActive(leftTeam.OurTeamHighLight, false);
                    NGUITools.SetActive(rightTeam.OurTeamHighLight, false);
                }

                // TeamName
                this.leftTeam.teamName.Set(checkGame.homeTeamName);

                // イベント用タッチ登録
                UITeamName.SetShiftOwnerInformation(this.leftTeam.teamName.target.gameObject, checkGame.homeTeamName, checkGame.homeTeamId, false);

                // TeamLogo
                UITexture homeTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.leftTeam.teamLogo, checkGame.homeTeamLogo);
                // Stored so UpdateWinCount can tell which side a winning team id belongs to and
                // which side shows the medal badge.
                this.leftTeam.TeamId = checkGame.homeTeamId;
                TeamLogoList.Add(homeTeamLogo);
                this.leftTeam.teamLogo.gameObject.SetActive(true);

                // TeamName
                this.rightTeam.teamName.Set(checkGame.visitorTeamName);

                // イベント用タッチ登録
                UITeamName.SetShiftOwnerInformation(this.rightTeam.teamName.target.gameObject, checkGame.visitorTeamName, checkGame.visitorTeamId, false);

                // TeamLogo
                UITexture visitorTeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.rightTeam.teamLogo, checkGame.visitorTeamLogo);
                this.rightTeam.TeamId = checkGame.visitorTeamId;
                TeamLogoList.Add(visitorTeamLogo);
                this.rightTeam.teamLogo.gameObject.SetActive(true);

                // League Name Icon
                this.SetLeagueName(checkGame);

                // BackGround.
                foreach (GameObject bgStar in this.leftTeam.backgroundStars4)
                {
                    bgStar.SetActive(true);
                }

                foreach (GameObject bgStar in this.rightTeam.backgroundStars4)
                {
                    bgStar.SetActive(true);
                }

                // Stars point.
                for (int i = 0; i < this.homeWinNum; i++)
                {
                    // Staggers each star's tweens by its index, then shows it. Star 0 waits 0.4
                    // seconds, star 1 waits 0.5 and star 2 waits 0.6.
                    this.CreateDelay(this.leftTeam.stars4[i], i);
                    this.leftTeam.stars4[i].SetActive(true);
                }

                for (int i = 0; i < this.visitorWinNum; i++)
                {
                    this.CreateDelay(this.rightTeam.stars4[i], i);
                    this.rightTeam.stars4[i].SetActive(true);
                }

                // The winner icon appears only when every entry in the list is checked. Equal win
                // counts fall to the else branch and show the right side as winner.
                if (trueSeriesList.All(x => x.IsChecked == true))
                {
                    if (this.homeWinNum > this.visitorWinNum)
                    {
                        this.leftTeam.winnerIcon.SetActive(true);
                    }
                    else
                    {
                        this.rightTeam.winnerIcon.SetActive(true);
                    }
                }

                // If can check Result, button enabled ok.
                if (this.gameResultObjects.Exists(a => a.GetComponent<UIToggle>().enabled == true))
                {
                    this.scoreBoardButton.isEnabled = true;
                    this.gameWatchButton.isEnabled = true;
                }
                else
                {
                    this.scoreBoardButton.isEnabled = false;
                    this.gameWatchButton.isEnabled = false;
                }

                // Collect medal count at Checked game
                this.gameListView.GetComponent<UIScrollContent>().SortCurrentOrder();
                // Sorting again now that the rows exist, then scrolling back to the start.
                this.gameListView.GetComponent<UIScrollView>().ResetPosition();

                GameObject leftTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Left", true);
                this.leftTeam.MedalObject = UnityExtention.FindChild(leftTeamObj, "Pennant_Medal", true);
                // GetComponentInChildren is called on MedalObject without a null test, so a
                // missing Pennant_Medal child under Team_Left raises here.
                this.leftTeam.MedalCaptionLabel = this.leftTeam.MedalObject.GetComponentInChildren<UILabel>();
                if (this.leftTeam.MedalCaptionLabel != null && this.leftTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>() != null)
                {
                    // Turns off the label's localizer so it does not replace the medal count text
                    // set below.
                    this.leftTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
                }

                // Only the side whose stored TeamId equals the player's team id shows the badge. A
                // side equal to the player's team shows the confirmed total, for example 3 games
                // of 2 medals each give 6.
                if (this.leftTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    this.leftTeam.CurrentMedalCount = currentGameMedal;
                    NGUITools.SetActive(this.leftTeam.MedalObject, true);
                    this.leftTeam.MedalCaptionLabel.text = this.GetText(TextId.PENNANT_MEDAL_GET_COUNT, new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.MEDAL_GET_COUNT, currentGameMedal.ToString() } });
                }
                else
                {
                    NGUITools.SetActive(this.leftTeam.MedalObject, false);
                }

                GameObject rightTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Right", true);
                this.rightTeam.MedalObject = UnityExtention.FindChild(rightTeamObj, "Pennant_Medal", true);
                this.rightTeam.MedalCaptionLabel = rightTeam.MedalObject.GetComponentInChildren<UILabel>();
                if (this.rightTeam.MedalCaptionLabel != null && this.rightTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>() != null)
                {
                    this.rightTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
                }

                // Both sides are tested separately, so two sides with the player's team id would
                // both show the same total.
                if (this.rightTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    this.rightTeam.CurrentMedalCount = currentGameMedal;
                    NGUITools.SetActive(this.rightTeam.MedalObject, true);
                    this.rightTeam.MedalCaptionLabel.text = this.GetText(TextId.PENNANT_MEDAL_GET_COUNT, new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.MEDAL_GET_COUNT, currentGameMedal.ToString() } });
                }
                else
                {
                    NGUITools.SetActive(this.rightTeam.MedalObject, false);
                }
            }
            else
            {
                this.NotGameLabel.SetActive(true);
                this.scoreBoardButton.isEnabled = false;
                this.gameWatchButton.isEnabled = false;
            }

            // Starts as not finished; two separate tests below can set it to true.
            var isFinished = false;

            // Series is over when a team reaches the victory count or the final game count has been played
            if (!trueSeriesList.Any(x => x.Confirmed))
            {
                // Victory count is compared against wins from all Championship games, checked or
                // not. With victoryNum 4, a team with 4 wins ends the series.
                if (newHomeWinnerCount >= this.victoryNum || newVisitorWinnerCount >= this.victoryNum)
                {
                    isFinished = true;
                }
                else if (trueSeriesList.Count(x => (x.gameSeries == BattleGame.Series.Championship) && (x.homeResultMessage != GameResultMessageType.Yet)) >= ChampionSeriesValue.FinalGameCount)
                {
                    isFinished = true;
                }
            }

            // An entry from a pennant day other than the player's current one marks the series as
            // over regardless of wins. trueSeriesList holds at least one entry here, because an
            // empty Championship set returned earlier.
            if (trueSeriesList[0].PennantDay != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
            {
                isFinished = true;
            }

            return isFinished;
        }

        /// <summary>
        /// Set WinCount
        /// </summary>
        public void UpdateWinCount(long winteamId, long gameId, bool cutIn = true)
        {
            // Wining count is over maxcounnt
            if (this.homeWinNum + this.visitorWinNum >= this.maxGameNum)
            {
                return;
            }

            // Wait case when teamId is 0
            if ((this.rightTeam.TeamId == 0 || this.leftTeam.TeamId == 0) || (this.homeWinNum + this.visitorWinNum >= this.currentGameNum))
            {
                return;
            }

            // Add winning star point
            if (winteamId == this.rightTeam.TeamId && this.visitorWinNum < this.rightTeam.stars4.Length)
            {
                // The current count is the index of the next unlit star, so a side with 2 wins
                // lights star 2 and moves to 3.
                this.rightTeam.stars4[this.visitorWinNum].SetActive(true);
                this.visitorWinNum++;
            }
            else if (winteamId == this.leftTeam.TeamId && this.homeWinNum < this.leftTeam.stars4.Length)
            {
                this.leftTeam.stars4[this.homeWinNum].SetActive(true);
                this.homeWinNum++;
            }

            var cutInGame = this.currentGameResultList.Find(x => x.gameId == gameId);
            // Medals are added only for a game found in currentGameResultList that is not yet
            // confirmed, since SetDataUnknown already counted the confirmed ones. An unknown
            // gameId adds 0.
            var thisGameMedal = (cutInGame != null && !cutInGame.Confirmed) ? (cutInGame.normalPennantMedal + cutInGame.platinumPennantMedal) : 0;

            // Repeats the lookup done in SetDataUnknown when the stored references are missing.
            if (this.leftTeam.MedalObject == null || this.leftTeam.MedalCaptionLabel == null)
            {
                GameObject leftTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Left", true);
                this.leftTeam.MedalObject = UnityExtention.FindChild(leftTeamObj, "Pennant_Medal", true);
                this.leftTeam.MedalCaptionLabel = this.leftTeam.MedalObject.GetComponentInChildren<UILabel>();
            }

            if (this.leftTeam.MedalCaptionLabel != null && this.leftTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>() != null)
            {
                this.leftTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
            }

            if (this.leftTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                NGUITools.SetActive(this.leftTeam.MedalObject, true);
                // Accumulates onto the total from SetDataUnknown. For example, 6 confirmed medals
                // plus a revealed game worth 2 shows 8.
                this.leftTeam.CurrentMedalCount += thisGameMedal;
                this.leftTeam.MedalCaptionLabel.text = this.GetText(TextId.PENNANT_MEDAL_GET_COUNT, new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.MEDAL_GET_COUNT, this.leftTeam.CurrentMedalCount.ToString() } });
            }
            else
            {
                NGUITools.SetActive(this.leftTeam.MedalObject, false);
            }

            if (this.rightTeam.MedalObject == null || this.rightTeam.MedalCaptionLabel == null)
            {
                GameObject rightTeamObj = UnityExtention.FindChild(this.gameObject, "Team_Right", true);
                this.rightTeam.MedalObject = UnityExtention.FindChild(rightTeamObj, "Pennant_Medal", true);
                this.rightTeam.MedalCaptionLabel = rightTeam.MedalObject.GetComponentInChildren<UILabel>();
            }

            if (this.rightTeam.MedalCaptionLabel != null && this.rightTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>() != null)
            {
                this.rightTeam.MedalCaptionLabel.GetComponent<UILocalizeCustom>().enabled = false;
            }

            if (this.rightTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                NGUITools.SetActive(this.rightTeam.MedalObject, true);
                this.rightTeam.CurrentMedalCount += thisGameMedal;
                this.rightTeam.MedalCaptionLabel.text = this.GetText(TextId.PENNANT_MEDAL_GET_COUNT, new System.Collections.Generic.Dictionary<TextWildCard, string> { { TextWildCard.MEDAL_GET_COUNT, this.rightTeam.CurrentMedalCount.ToString() } });
            }
            else
            {
                NGUITools.SetActive(this.rightTeam.MedalObject, false);
            }

            // Victory decision
            if (cutInGame == null || (cutInGame.gameNumber != 8))
            {
                if (this.homeWinNum == this.victoryNum)
                {
                    this.homeWin = true;
                }
                else if (this.visitorWinNum == this.victoryNum)
                {
                    this.visitorWin = true;
                }
                else if (cutInGame != null && (cutInGame.gameNumber == 7))
                {
                    if (this.homeWinNum > this.visitorWinNum)
                    {
                        this.homeWin = true;
                    }
                    else if (this.visitorWinNum > this.homeWinNum)
                    {
                        this.visitorWin = true;
                    }
                }
            }
            else
            {
                // For game number 8 the winner is taken from that game's winTeamId alone, whatever
                // the star counts are.
                if (cutInGame.winTeamId == this.leftTeam.TeamId)
                {
                    this.homeWin = true;
                }
                else if (cutInGame.winTeamId == this.rightTeam.TeamId)
                {
                    this.visitorWin = true;
                }
            }

            // My team win
            var isCutIn = false;
            // With cutIn false, or when the winning side is not the player's team, the result is
            // shown straight away through AppearWinnig.
            if (cutIn)
            {
                if (this.homeWin && this.leftTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    isCutIn = true;
                }
                else if (this.visitorWin && this.rightTeam.TeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                {
                    isCutIn = true;
                }
            }

            if (isCutIn)
            {
                // When cutting, temporary
                ResultSceneWorker.playWinning = true;
                this.PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.CutIn));
            }
            else
            {
                // While view result
                this.AppearWinnig();
            }
        }

        /// <summary>
        /// Game will create Delay.
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="count">Count.</param>
        private void CreateDelay(GameObject go, int count)
        {
            UITweener[] tweens = go.GetComponents<UITweener>();
            // The integer index is turned into a float delay of 0.4 seconds plus 0.1 per star, and
            // each tween is rewound so it plays again with that delay.
            float delay = (float)(count * 0.1) + 0.4f;
            for (int i = 0; i < tweens.Length; ++i)
            {
                tweens[i].delay = delay;
                tweens[i].ResetToBeginning();
            }
        }

        /// <summary>
        /// Game will direct delay.
        /// </summary>
        public void CollectiveDelay()
        {
            foreach (GameObject go in this.leftTeam.stars4)
            {
                UITweener[] tweens = go.GetComponents<UITweener>();
                for (int i = 0; i < tweens.Length; ++i)
                {
                    tweens[i].delay = 0.1f;
                }
            }

            foreach (GameObject go in this.rightTeam.stars4)
            {
                UITweener[] tweens = go.GetComponents<UITweener>();
                for (int i = 0; i < tweens.Length; ++i)
                {
                    tweens[i].delay = 0.1f;
                }
            }
        }

        /// <summary>
        /// Appearances winning mark
        /// </summary>
        public void AppearWinnig()
        {
            // homeWin is checked first, so if both flags are set only the left icon appears. With
            // neither flag set nothing changes.
            if (this.homeWin)
            {
                this.leftTeam.winnerIcon.SetActive(true);
                this.DeleteEmptyGames();
            }
            else if (this.visitorWin)
            {
                this.rightTeam.winnerIcon.SetActive(true);
                this.DeleteEmptyGames();
            }
        }

        /// <summary>
        /// If series is End, Not yet game delete
        /// </summary>
        private void DeleteEmptyGames()
        {
            // Rows are matched by the gameId on their ResultListValues component. With no row
            // holding gameId 0, the method returns before the RemoveEmpty cue.
            if (this.gameResultObjects.FindAll(x => x.GetComponent<ResultListValues>().gameId == 0).IsNullOrEmpty())
            {
                return;
            }

            // The matches are collected into a separate list first, so rows can be removed from
            // gameResultObjects while the loop walks the copy.
            var deleteGames = new System.Collections.Generic.List<GameObject>(this.gameResultObjects.FindAll(x => x.GetComponent<ResultListValues>().gameId == 0));
            foreach (var delete in deleteGames)
            {
                this.gameResultObjects.Remove(delete);
                // Destroyed at once rather than at the end of the frame, so the rows are gone
                // before the RemoveEmpty cue is posted.
                DestroyImmediate(delete);
            }

            this.PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.RemoveEmpty));
        }
    }
}
