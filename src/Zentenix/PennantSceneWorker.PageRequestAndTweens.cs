/*
 * Chooses which server data to request for the pennant screens and plays the NGUI tweens that move
 * between those screens. RequestID reads the selected season, day, team, league, game series, game
 * type and the start flag, issues the matching request and sets the header labels. It stores the
 * chosen display mode in DateShowType or RankShowType, and RequestPlayBaseballSceneConfirmed later
 * reads DateShowType to find the chosen game. The tween helpers match a component's tweenGroup
 * against the integer value of PennantSceneAnimationType, so groups set on the components must
 * equal those enum values.
 */
namespace Zentenix
{
    using System.Collections.Generic;
    using UnityEngine;

    public partial class PennantSceneWorker : SceneWorker, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>, ICueReceiverBase
    {
        /// <summary>
        /// Sends the requests for one page type and updates the header labels. When getPennant is
        /// true, the pennant team request is sent before the page-specific one. In the Schedule and
        /// Ranking cases a selectedDay of 7 is rewritten to 8, 9 or 10 according to
        /// currentGameType, so later pages and the header see the remapped day.
        /// </summary>
        private void RequestID(Zentenix.Pennant.PennantSceneType type, bool getPennant = true)
        {
            // Stored in a static field, so the beginner flag for the selected season is shared by
            // every instance and stays set until the next call.
            PennantSceneWorker.D_League_Mode = MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason);
            if (getPennant)
            {
                this.RequestGetPennantTeam(this.selectedSeason);
            }
            switch (type)
            {
                case Zentenix.Pennant.PennantSceneType.Schedule:
                    // In a beginner season every schedule request goes to the pennant result at
                    // the bottom of this case, whatever the day.
                    if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        // Only the first entry into the scene also sets DateShowType. Later visits
                        // send the same requests but keep the previous DateShowType.
                        if (this.isStartPennantScene)
                        {
                            // Day 3 is handled as the interleague day and gets its own label text
                            // and request.
                            if (this.selectedDay != 3)
                            {
                                // Day 7 stands for the post-season and is resolved by game type: 1
                                // goes to day 8 (climax), 2 to day 9 (playoff), and 3 or 0 to day
                                // 10 (strengthening). Any other game type leaves the day at 7 and
                                // sends no schedule request here.
                                if (this.selectedDay == 7)
                                {
                                    if (this.currentGameType == 1)
                                    {
                                        this.selectedDay = 8;
                                        this.RequestGetScResultClimax(this.selectedSeason, this.selectedLeagueId);
                                        this.DateShowType = Zentenix.Pennant.CurrentDateShowType.CTournament;
                                    }
                                    else if (this.currentGameType == 2)
                                    {
                                        this.selectedDay = 9;
                                        this.RequestGetScResultPlayOff(this.selectedSeason);
                                        this.DateShowType = Zentenix.Pennant.CurrentDateShowType.ChampionSeries;
                                    }
                                    else if (this.currentGameType == 3)
                                    {
                                        this.selectedDay = 10;
                                        this.RequestGetScResultStrengthening(this.selectedSeason, this.selectedTeamId);
                                        this.DateShowType = Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList;
                                    }
                                    else if (this.currentGameType == 0)
                                    {
                                        this.selectedDay = 10;
                                        this.RequestGetScResultStrengthening(this.selectedSeason, this.selectedTeamId);
                                        this.DateShowType = Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList;
                                    }
                                }
                                else
                                {
                                    // Every other day on first entry is a normal pennant race day.
                                    this.RequestGetScResultPennant(this.selectedSeason, this.selectedTeamId);
                                    this.DateShowType = Zentenix.Pennant.CurrentDateShowType.NormalRace;
                                }
                            }
                            else
                            {
                                // The day number is set as the wildcard before GetText so the
                                // day-count template is filled with it. For example, day 3
                                // produces the template text with "3" inserted.
                                this.SetWildCard(TextWildCard.WC, this.selectedDay.ToString());
                                this.headerCollection.pennantLabel.GetComponent<UILabel>().text = this.GetText(TextId.PENNANT_DAY_COUNT_WC);
                                this.RequestGetScResultInterleagueGame(this.selectedSeason, this.selectedTeamId);
                                this.DateShowType = Zentenix.Pennant.CurrentDateShowType.NormalRace;
                            }
                        }
                        else if (this.selectedDay == 3)
                        {
                            this.SetWildCard(TextWildCard.WC, this.selectedDay.ToString());
                            this.headerCollection.pennantLabel.GetComponent<UILabel>().text = this.GetText(TextId.PENNANT_DAY_COUNT_WC);
                            this.RequestGetScResultInterleagueGame(this.selectedSeason, this.selectedTeamId);
                        }
                        else if (this.selectedDay == 7)
                        {
                            if (this.currentGameType == 1)
                            {
                                this.selectedDay = 8;
                                this.RequestGetScResultClimax(this.selectedSeason, this.selectedLeagueId);
                            }
                            else if (this.currentGameType == 2)
                            {
                                this.selectedDay = 9;
                                this.RequestGetScResultPlayOff(this.selectedSeason);
                            }
                            else if (this.currentGameType == 3)
                            {
                                this.selectedDay = 10;
                                this.RequestGetScResultStrengthening(this.selectedSeason, this.selectedTeamId);
                            }
                            else if (this.currentGameType == 0)
                            {
                                this.selectedDay = 10;
                                this.RequestGetScResultStrengthening(this.selectedSeason, this.selectedTeamId);
                            }
                        }
                        else if (this.selectedDay == 8)
                        {
                            this.RequestGetScResultClimax(this.selectedSeason, this.selectedLeagueId);
                        }
                        else if (this.selectedDay == 9)
                        {
                            this.RequestGetScResultPlayOff(this.selectedSeason);
                        }
                        else if (this.selectedDay == 10)
                        {
                            this.RequestGetScResultStrengthening(this.selectedSeason, this.selectedTeamId);
                        }
                        else
                        {
                            this.RequestGetScResultPennant(this.selectedSeason, this.selectedTeamId);
                        }
                        // Uses selectedDay after any remapping, so a day 7 with game type 2 ends
                        // up labelled "9".
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                        break;
                    }
                    // Beginner-season path: it always requests the pennant result and shows
                    // NormalRace, and the season label ID is set here as well as after the switch.
                    this.RequestGetScResultPennant(this.selectedSeason, this.selectedTeamId);
                    this.headerCollection.seasonLabel.GetComponent<UIElementID>().ID = this.selectedSeason.ToString();
                    this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                    this.DateShowType = Zentenix.Pennant.CurrentDateShowType.NormalRace;
                    this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                    break;

                case Zentenix.Pennant.PennantSceneType.Ranking:
                    // On first entry the rank list view is chosen and the header text is
                    // refreshed. Later visits only change the label ID and send the request.
                    if (this.isStartPennantScene)
                    {
                        this.RankShowType = Zentenix.Pennant.CurrentRankShowType.RankList;
                        if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                        {
                            // Outside beginner seasons the ranking is keyed by gameSeriesId, and
                            // the header shows that series instead of the day.
                            this.RequestGetTeamRankData(this.selectedSeason, this.selectedLeagueId, this.gameSeriesId);
                            this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                            // The day is remapped here in the same way as in Schedule, even though
                            // this header shows gameSeriesId. This keeps selectedDay consistent
                            // for a later switch back to the schedule page.
                            if (this.selectedDay == 7)
                            {
                                if (this.currentGameType == 1)
                                {
                                    this.selectedDay = 8;
                                }
                                else if (this.currentGameType == 2)
                                {
                                    this.selectedDay = 9;
                                }
                                else if (this.currentGameType == 3)
                                {
                                    this.selectedDay = 10;
                                }
                                else if (this.currentGameType == 0)
                                {
                                    this.selectedDay = 10;
                                }
                            }
                            this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.gameSeriesId.ToString());
                            break;
                        }
                        // Beginner seasons pass series 0 and show the day in the header.
                        this.RequestGetTeamRankData(this.selectedSeason, this.selectedLeagueId, 0);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                        break;
                    }
                    if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        this.RequestGetTeamRankData(this.selectedSeason, this.selectedLeagueId, this.gameSeriesId);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                    }
                    else
                    {
                        this.RequestGetTeamRankData(this.selectedSeason, this.selectedLeagueId, 0);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                    }
                    break;

                case Zentenix.Pennant.PennantSceneType.MatchResult:
                    // Beginner seasons pass series 2 together with the selected day. Other seasons
                    // pass gameSeriesId and -1 for the day. The callback is empty, so this method
                    // does nothing with the response.
                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        this.RequestGetConfrontationResult(delegate (Zentenix.ProtocolService.GetConfrontationResults.Response response)
                        {
                        }, this.selectedSeason, this.selectedLeagueId, 2, this.selectedDay);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                    }
                    else
                    {
                        this.RequestGetConfrontationResult(delegate (Zentenix.ProtocolService.GetConfrontationResults.Response response)
                        {
                        }, this.selectedSeason, this.selectedLeagueId, this.gameSeriesId, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                    }
                    break;

                case Zentenix.Pennant.PennantSceneType.RankMovement:
                    // RankMovement sends exactly the same confrontation request as MatchResult and
                    // differs only in the page type.
                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        this.RequestGetConfrontationResult(delegate (Zentenix.ProtocolService.GetConfrontationResults.Response response)
                        {
                        }, this.selectedSeason, this.selectedLeagueId, 2, this.selectedDay);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                    }
                    else
                    {
                        this.RequestGetConfrontationResult(delegate (Zentenix.ProtocolService.GetConfrontationResults.Response response)
                        {
                        }, this.selectedSeason, this.selectedLeagueId, this.gameSeriesId, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                    }
                    break;

                case Zentenix.Pennant.PennantSceneType.TeamResult:
                    // Info type and split are reset to 0 each time, so the team page always opens
                    // on its first view before ChangeTeamResult runs with -1, -1.
                    this.selectedInfoType = 0;
                    this.selectedInfoSplit = 0;
                    if (!this.isStartPennantScene)
                    {
                        if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                        {
                            this.ChangeTeamResult(-1, -1);
                            this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                            this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.gameSeriesId.ToString());
                        }
                        else
                        {
                            this.ChangeTeamResult(-1, -1);
                            this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                            this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                        }
                        break;
                    }
                    // Only the first entry fades in the background window. The start flag is then
                    // cleared so later page changes skip the fade.
                    this.PlayTweenAnimation(this.backgroundWindow, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        this.ChangeTeamResult(-1, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.gameSeriesId.ToString());
                    }
                    else
                    {
                        this.ChangeTeamResult(-1, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                    }
                    this.isStartPennantScene = false;
                    break;

                case Zentenix.Pennant.PennantSceneType.PlayerResult:
                    // Mirrors TeamResult: it resets to the first view, fades in only on first
                    // entry and then clears the start flag.
                    this.selectedInfoType = 0;
                    this.selectedInfoSplit = 0;
                    if (!this.isStartPennantScene)
                    {
                        if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                        {
                            this.ChangePlayerResult(-1, -1, -1);
                            this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                            this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.gameSeriesId.ToString());
                        }
                        else
                        {
                            this.ChangePlayerResult(-1, -1, -1);
                            this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                            this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                        }
                        break;
                    }
                    this.PlayTweenAnimation(this.backgroundWindow, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(this.selectedSeason))
                    {
                        this.ChangePlayerResult(-1, -1, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.gameSeriesId.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.gameSeriesId.ToString());
                    }
                    else
                    {
                        this.ChangePlayerResult(-1, -1, -1);
                        this.headerCollection.pennantLabel.GetComponent<UIElementID>().ID = this.selectedDay.ToString();
                        this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                    }
                    this.isStartPennantScene = false;
                    break;

                case Zentenix.Pennant.PennantSceneType.ExcellentResult:
                {
                    // The info type is forced to Fielder just before it is tested, so the next
                    // line always picks fielderList. The top-3 ranking is shown with score number
                    // -1.
                    this.dataList.ExcellentScoreDataList.infoType = Zentenix.Pennant.PlayerScoreType.Fielder;
                    this.dataList.ExcellentScoreDataList.rankCount = 3;
                    this.dataList.ExcellentScoreDataList.scoreNumber = -1;
                    List<Zentenix.ProtocolService.Param.ExcellentPlayerList> excellentPlayerList = (this.dataList.ExcellentScoreDataList.infoType == Zentenix.Pennant.PlayerScoreType.Pitcher) ? this.dataList.ExcellentScoreDataList.pitcherList : this.dataList.ExcellentScoreDataList.fielderList;
                    // Cached data is shown at once. A null list triggers a fetch with score number
                    // -1, and the callback only re-reads the list into the local variable.
                    if (excellentPlayerList != null)
                    {
                        this.excellentScore.SetData(excellentPlayerList, this.dataList.ExcellentScoreDataList.infoType, this.teamLogoList, this.dataList.ExcellentScoreDataList.scoreNumber, this.selectedSeason);
                    }
                    else
                    {
                        this.GetExcellentScore(-1, delegate (Zentenix.ProtocolService.GetExcellentPlayer.Response response)
                        {
                            excellentPlayerList = (this.dataList.ExcellentScoreDataList.infoType == Zentenix.Pennant.PlayerScoreType.Pitcher) ? this.dataList.ExcellentScoreDataList.pitcherList : this.dataList.ExcellentScoreDataList.fielderList;
                        });
                    }
                    this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                    break;
                }
                case Zentenix.Pennant.PennantSceneType.MvpResult:
                {
                    int dailyIndex;
                    dailyIndex = 0;
                    // SetData runs first so that MvpInfoType is read after the MVP view has been
                    // set up for this season.
                    this.mvpScore.SetData(this.selectedSeason, this.teamLogoList);
                    Zentenix.Pennant.MvpInfoType mvpInfoType = this.mvpScore.MvpInfoType;
                    switch (mvpInfoType)
                    {
                        case Zentenix.Pennant.MvpInfoType.Daily:
                            // For each MVP kind, cached data is shown directly and a null cache
                            // triggers a request with an empty callback. Daily shows the entry at
                            // index 0.
                            if (this.dataList.dailyMvpData.dailyReceiverList != null)
                            {
                                this.mvpScore.SetDailyMvp(this.dataList.dailyMvpData.dailyReceiverList[dailyIndex]);
                                break;
                            }
                            this.GetDailyMvpScore(delegate (Zentenix.ProtocolService.GetDailyMvpPlayer.Response response)
                            {
                            });
                            break;

                        case Zentenix.Pennant.MvpInfoType.Title:
                        {
                            if (this.dataList.titleMvpData.titleReceiver != null)
                            {
                                this.mvpScore.SetTitleMvp(this.dataList.titleMvpData.titleReceiver, this.mvpScore.TitleType);
                                break;
                            }
                            this.GetTitleMvpScore(this.selectedSeason, this.selectedLeagueId, delegate (Zentenix.ProtocolService.GetExcellentPlayer.Response response)
                            {
                            });
                            break;
                        }
                        case Zentenix.Pennant.MvpInfoType.Season:
                            if (this.dataList.seasonMvpData.seasonReceiver != null)
                            {
                                this.mvpScore.SetSeasonMvp(this.dataList.seasonMvpData.seasonReceiver);
                                break;
                            }
                            this.RequestGetSeasonMvpPlayer(delegate (Zentenix.ProtocolService.GetSeasonMvpPlayer.Response response)
                            {
                            }, this.selectedSeason, this.selectedLeagueId);
                            break;
                    }
                    this.OnShowHeaderLabel(this.selectedLeagueName, this.selectedTeamName, this.selectedSeason.ToString(), this.selectedDay.ToString());
                    break;
                }
            }
            // Runs after every case, so the season label ID is always refreshed from
            // selectedSeason.
            this.headerCollection.seasonLabel.GetComponent<UIElementID>().ID = this.selectedSeason.ToString();
        }
        /// <summary>
        /// Plays forward only the first UIPlayTween on the object whose group equals the enum
        /// value, then stops. It does nothing if no group matches, and it looks only at components
        /// on the object itself.
        /// </summary>
        private void PlayTweenAnimation(GameObject go, Zentenix.Pennant.PennantSceneAnimationType tweenGroup)
        {
            foreach (UIPlayTween tween in go.GetComponents<UIPlayTween>())
            {
                if (tween.tweenGroup == ((int)tweenGroup))
                {
                    tween.Play(true);
                    return;
                }
            }
        }

        /// <summary>
        /// Works like PlayTweenAnimation but drives UITweener components directly instead of going
        /// through a UIPlayTween.
        /// </summary>
        private void PlayTweener(GameObject go, Zentenix.Pennant.PennantSceneAnimationType tweenGroup)
        {
            foreach (UITweener tweener in go.GetComponents<UITweener>())
            {
                if (tweener.tweenGroup == ((int)tweenGroup))
                {
                    tweener.Play(true);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets up and plays a fade on any object through the shared UIPlayTween taken from
        /// PlayTweenPrefab. It returns null, without playing, for the game watch button when
        /// UIBaseballHelper.IsPermitted is false, for a fade-out of an object IsVisible reports as
        /// hidden, and for a fade-in of the scoreboard or return button outside the Schedule page.
        /// </summary>
        private UIPlayTween CreatePlayTweenAnimation(GameObject go, Zentenix.Pennant.PennantSceneAnimationType tweenGroup)
        {
            if ((go == this.scoreBoardCollection.GameWatchButton) && !UIBaseballHelper.IsPermitted())
            {
                return null;
            }
            // A fade-in activates an inactive target first, because an inactive object would not
            // show the tween. This happens before the button check below, so those buttons can be
            // activated even when null is returned.
            if ((tweenGroup == Zentenix.Pennant.PennantSceneAnimationType.FadeIn) && !go.activeSelf)
            {
                go.SetActive(!go.activeSelf);
            }
            if ((tweenGroup == Zentenix.Pennant.PennantSceneAnimationType.FadeOut) && !this.IsVisible(go))
            {
                return null;
            }
            if (((tweenGroup == Zentenix.Pennant.PennantSceneAnimationType.FadeIn) && (this.PSceneType != Zentenix.Pennant.PennantSceneType.Schedule)) && (((go == this.scoreBoardCollection.ScoreBoardButton) || (go == this.scoreBoardCollection.ReturnButton))))
            {
                return null;
            }
            // Each call reconfigures the same component on the prefab, so a reference returned
            // earlier reflects the most recent call's target and group.
            UIPlayTween component = this.PlayTweenPrefab.GetComponent<UIPlayTween>();
            component.includeChildren = true;
            component.tweenTarget = go;
            component.tweenGroup = (int) tweenGroup;
            // After the forward play the target is disabled, except after a fade-in. resetIfDisabled
            // restarts the tween from the beginning the next time it runs on a disabled target.
            component.disableWhenFinished = (tweenGroup == Zentenix.Pennant.PennantSceneAnimationType.FadeIn) ? AnimationOrTween.DisableCondition.DoNotDisable : AnimationOrTween.DisableCondition.DisableAfterForward;
            component.resetIfDisabled = true;
            component.Play(true);
            return component;
        }

        /// <summary>
        /// Treats an object as hidden when it is inactive in the hierarchy, or when its UIPanel or
        /// UISprite alpha is exactly 0. A partly faded object, for example one at alpha 0.01,
        /// counts as visible.
        /// </summary>
        private bool IsVisible(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            if ((go.GetComponent<UIPanel>() != null) && (go.GetComponent<UIPanel>().alpha == 0f))
            {
                return false;
            }
            if ((go.GetComponent<UISprite>() != null) && (go.GetComponent<UISprite>().alpha == 0f))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Retargets the return button's own tweens: group 2 gets currentTarget and group 1 gets
        /// nextTarget. Tweens in other groups are left as they are.
        /// </summary>
        private void SetBackButtonAnimationType(GameObject currentTarget, GameObject nextTarget)
        {
            foreach (UIPlayTween tween in this.scoreBoardCollection.ReturnButton.GetComponents<UIPlayTween>())
            {
                if (tween.tweenGroup == 2)
                {
                    tween.tweenTarget = currentTarget;
                    // Children are included for every target except ParentPanel, which is tweened
                    // alone.
                    if (tween.tweenTarget != this.scoreBoardCollection.ParentPanel)
                    {
                        tween.includeChildren = true;
                    }
                    else
                    {
                        tween.includeChildren = false;
                    }
                }
                else if (tween.tweenGroup == 1)
                {
                    tween.tweenTarget = nextTarget;
                }
            }
        }

        /// <summary>
        /// Retargets only the scoreboard button's group 2 tweens. Children are included unless the
        /// target is ParentPanel.
        /// </summary>
        private void SetScoreBoardButtonAnimationType(GameObject nextTarget)
        {
            foreach (UIPlayTween tween in this.scoreBoardCollection.ScoreBoardButton.GetComponents<UIPlayTween>())
            {
                if (tween.tweenGroup == 2)
                {
                    tween.tweenTarget = nextTarget;
                    if (tween.tweenTarget != this.scoreBoardCollection.ParentPanel)
                    {
                        tween.includeChildren = true;
                    }
                    else
                    {
                        tween.includeChildren = false;
                    }
                }
            }
        }

        /// <summary>
        /// Passing se as true suppresses sound effect 1. Both drum columns lose their onFinished
        /// callbacks, so stopping after a cancel no longer fires a selection, and the decide button
        /// is enabled again.
        /// </summary>
        public void DrumrollCancelButton(bool se = false)
        {
            if (!se && (SeHandler.Instance != null))
            {
                SeHandler.Instance.Play(1);
            }
            this.drumWindow.GetCenterOnChild(UIDrumrollWindow.Pos1st).onFinished = null;
            this.drumWindow.GetCenterOnChild(UIDrumrollWindow.Pos2nd).onFinished = null;
            this.drumrollWindowCollection.decideButton.isEnabled = true;
        }

        /// <summary>
        /// Fills the second drum column for the given page type and selects index 0. Page types
        /// without a case leave the column unchanged.
        /// </summary>
        private void DrumrollRightListChange(Zentenix.Pennant.PennantSceneType pType, int selectedSeason)
        {
            DrumrollElementInfo item;
            List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();
            switch (pType)
            {
                case Zentenix.Pennant.PennantSceneType.Schedule:
                {
                    // Builds nine entries. Entries 1 to 6 keep ids 1 to 6 with the day-count
                    // label, and entries 7, 8 and 9 get ids 8, 9 and 10. For example, the
                    // friendly-match entry at i = 9 gets id 10, the same value RequestID uses for
                    // that page, and id 7 never appears in this list.
                    for (int i = 1; i <= 9; i++)
                    {
                        // The wildcard is updated on every pass so each day label gets its own
                        // number before GetText reads the template.
                        this.SetWildCard(TextWildCard.WC, i.ToString());
                        item = new DrumrollElementInfo(0L, string.Empty);
                        if (i < 7)
                        {
                            item.id = i;
                            item.label = this.GetText(TextId.PENNANT_DAY_COUNT_WC);
                        }
                        else if (i == 7)
                        {
                            item.id = i + 1;
                            item.label = this.GetText(TextId.COMM_CLIMAXTOURNAMENT);
                            // The three post-season entries go through ChangeGrayColorText with
                            // the selected season.
                            this.ChangeGrayColorText(item, selectedSeason);
                        }
                        else if (i == 8)
                        {
                            item.id = i + 1;
                            item.label = this.GetText(TextId.COMM_CHAMPIONSHIPTOURNAMENT);
                            this.ChangeGrayColorText(item, selectedSeason);
                        }
                        else if (i == 9)
                        {
                            item.id = i + 1;
                            item.label = this.GetText(TextId.COMM_FRIENDLYMATCH);
                            this.ChangeGrayColorText(item, selectedSeason);
                        }
                        list.Add(item);
                    }
                    this.drumWindow.SetDrumrollList(list, 0, UIDrumrollWindow.Pos2nd);
                    break;
                }
                case Zentenix.Pennant.PennantSceneType.Ranking:
                case Zentenix.Pennant.PennantSceneType.MatchResult:
                case Zentenix.Pennant.PennantSceneType.RankMovement:
                    // Two entries are listed: id 0 for pennant and id 1 for interleague.
                    for (int j = 0; j < 2; j++)
                    {
                        item = new DrumrollElementInfo(0L, string.Empty);
                        if (j == 0)
                        {
                            item.label = this.GetText(TextId.PENNANT_PENNANT);
                        }
                        else
                        {
                            item.label = this.GetText(TextId.PENNANT_INTERLEAGUE);
                        }
                        item.id = j;
                        list.Add(item);
                    }
                    this.drumWindow.SetDrumrollList(list, 0, UIDrumrollWindow.Pos2nd);
                    break;

                case Zentenix.Pennant.PennantSceneType.TeamResult:
                case Zentenix.Pennant.PennantSceneType.PlayerResult:
                    for (int k = 0; k < 2; k++)
                    {
                        item = new DrumrollElementInfo(0L, string.Empty);
                        if (k == 0)
                        {
                            item.label = this.GetText(TextId.PENNANT_PENNANT);
                        }
                        else
                        {
                            item.label = this.GetText(TextId.PENNANT_INTERLEAGUE);
                        }
                        item.id = k;
                        list.Add(item);
                    }
                    this.drumWindow.SetDrumrollList(list, 0, UIDrumrollWindow.Pos2nd);
                    break;
            }
        }

        /// <summary>
        /// The object must carry a UIScrollView, a UIGrid and a UICenterOnChild. Recenter runs last
        /// so centering uses the positions the grid has just laid out.
        /// </summary>
        private void ResetDrumrollTextAreaPosition(GameObject TextArea)
        {
            TextArea.GetComponent<UIScrollView>().ResetPosition();
            TextArea.GetComponent<UIGrid>().Reposition();
            TextArea.GetComponent<UICenterOnChild>().Recenter();
        }

        /// <summary>
        /// Finds the game the user chose in the current schedule view, remembers its teams and
        /// builds a scoreboard receiver. It then requests the game's scene data and only switches
        /// to the baseball scene when that data is present.
        /// </summary>
        private void RequestPlayBaseballSceneConfirmed()
        {
            // Full browsing is set before the game is looked up and the request is sent.
            ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Full);
            GameResultList gameResult = null;
            GameObject targetObject = null;
            // Each DateShowType has its own result list, list objects and view. With the
            // scoreboard open the game comes from ScoreBoardWorker.OpenGameId, otherwise from the
            // first list object whose UIToggle is on. BackType and the view to fade are recorded
            // in the same step.
            switch (this.DateShowType)
            {
                case Zentenix.Pennant.CurrentDateShowType.NormalRace:
                {
                    if (this.scoreBoardOpened)
                    {
                        gameResult = this.gameResultList.Find((GameResultList y) => y.gameId == ScoreBoardWorker.OpenGameId);
                    }
                    else
                    {
                        gameResult = this.gameResultList.Find((GameResultList y) => y.gameId == this.gameResultListObjects.Find(delegate (GameObject x) {
                            bool expected = true;
                            return x.GetComponent<UIToggle>().value == expected;
                        }).GetComponent<ResultListValues>().gameId);
                    }
                    this.BackType = Zentenix.Pennant.BackButtonType.NormalRace;
                    targetObject = this.scheduleWindowCollection.pennantSchedule;
                    break;
                }
                case Zentenix.Pennant.CurrentDateShowType.CTGameList:
                {
                    if (this.scoreBoardOpened)
                    {
                        gameResult = this.scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList.Find((GameResultList y) => y.gameId == ScoreBoardWorker.OpenGameId);
                    }
                    else
                    {
                        gameResult = this.scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList.Find((GameResultList y) => y.gameId == this.scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultObjects.Find(delegate (GameObject x) {
                            bool expected = true;
                            return x.GetComponent<UIToggle>().value == expected;
                        }).GetComponent<TournamentResultListValue>().gameId);
                    }
                    this.BackType = Zentenix.Pennant.BackButtonType.CTGameList;
                    targetObject = this.scheduleWindowCollection.CTResult;
                    break;
                }
                case Zentenix.Pennant.CurrentDateShowType.CTDate:
                {
                    if (this.scoreBoardOpened)
                    {
                        gameResult = this.climaxTournamentInfo.userGameResultList.Find((GameResultList y) => y.gameId == ScoreBoardWorker.OpenGameId);
                    }
                    else
                    {
                        gameResult = this.climaxTournamentInfo.userGameResultList.Find((GameResultList y) => y.gameId == this.scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().gameResultListObjects.Find(delegate (GameObject x) {
                            bool expected = true;
                            return x.GetComponent<UIToggle>().value == expected;
                        }).GetComponent<ResultListValues>().gameId);
                    }
                    this.BackType = Zentenix.Pennant.BackButtonType.CTDate;
                    targetObject = this.scheduleWindowCollection.CTSchedule;
                    break;
                }
                case Zentenix.Pennant.CurrentDateShowType.ChampionSeries:
                {
                    if (this.scoreBoardOpened)
                    {
                        gameResult = this.championSeriesInfo.gameResultList.Find((GameResultList y) => y.gameId == ScoreBoardWorker.OpenGameId);
                    }
                    else
                    {
                        gameResult = this.championSeriesInfo.gameResultList.Find((GameResultList y) => y.gameId == this.scheduleWindowCollection.championSeries.GetComponent<ChampionSeriesValue>().gameResultObjects.Find(delegate (GameObject x) {
                            bool expected = true;
                            return x.GetComponent<UIToggle>().value == expected;
                        }).GetComponent<TournamentResultListValue>().gameId);
                    }
                    this.BackType = Zentenix.Pennant.BackButtonType.ChampionSeries;
                    targetObject = this.scheduleWindowCollection.championSeries;
                    break;
                }
                case Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList:
                {
                    if (this.scoreBoardOpened)
                    {
                        gameResult = this.testMatchInfo.gameResultList.Find((GameResultList y) => y.gameId == ScoreBoardWorker.OpenGameId);
                    }
                    else
                    {
                        gameResult = this.testMatchInfo.gameResultList.Find((GameResultList y) => y.gameId == this.scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>().gameResultListObjects.Find(delegate (GameObject x) {
                            bool expected = true;
                            return x.GetComponent<UIToggle>().value == expected;
                        }).GetComponent<ResultListValues>().gameId);
                    }
                    this.BackType = Zentenix.Pennant.BackButtonType.FriendlyMatchList;
                    targetObject = this.scheduleWindowCollection.testMatchSchedule;
                    break;
                }
            }
            // Captured by the callback below and set there when the response carries no usable
            // scene data.
            bool dummyFlg = false;
            // Requests the game from the selected team's side when that team plays in it, and
            // otherwise from the home team's side. For example, with the selected team 5 and home
            // 3 against visitor 5 this gives 5, while home 3 against visitor 4 gives 3.
            long teamId = ((gameResult.homeTeamId == this.selectedTeamId) || (gameResult.visitorTeamId == this.selectedTeamId)) ? this.selectedTeamId : gameResult.homeTeamId;
            this.homeTeamId = gameResult.homeTeamId;
            this.visitorTeamId = gameResult.visitorTeamId;
            // Built before the request so the callback can pass it on. The constructor also
            // receives whether this game is the last one, as reported by CheckLastGame.
            ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(gameResult, this.selectedSeason, this.CheckLastGame(gameResult.gameId));
            this.RequestGetBaseballSceneInfo(gameResult.gameId, delegate (Zentenix.ProtocolService.GetBaseballSceneInfo.Response response) {
                // Treats null or zero-length sceneData as unusable and shows the load error
                // dialog, with no fade and no scene change.
                if (response.sceneData != null)
                {
                    if (response.sceneData.Length <= 0)
                    {
                        dummyFlg = true;
                    }
                }
                else
                {
                    dummyFlg = true;
                }
                bool flag = false;
                if (!dummyFlg)
                {
                    // Fades out the list view and the header before changing scene. If the scene
                    // change succeeds, DontDestroySceneWorker keeps this worker alive through the
                    // switch.
                    if (targetObject != null)
                    {
                        this.PlayTweener(targetObject, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    }
                    this.PlayTweener(this.headerCollection.HeaderObject, Zentenix.Pennant.PennantSceneAnimationType.FadeOutSchedulePennant);
                    flag = UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(this.GetText(TextId.E_GAME_LOAD_ERROR));
                }
                if (flag)
                {
                    this.DontDestroySceneWorker(this);
                }
            }, teamId);
        }
    }
}
