/*
 * Builds and animates the pennant game result list, switches schedule and ranking windows with
 * fade tweens, fills the right-hand drum-roll column, and writes the header labels. A result
 * response enters through SetGameResultListDataNew, which sorts it, wraps it and passes it to
 * AddGameResultListDataNew. That method rebuilds GameLists, picks the pennant or interleague
 * ranking panel, and runs SetListTweenPostionNew, which blocks input until the last slide-in tween
 * finishes and InvalidateAfterAnimationNew restores the scroll view. The fade methods share
 * DateShowType, RankShowType and isStartPennantScene, so a call fades out the window recorded by
 * the call before it. The drum-roll methods share drumrollLeftCenterId, and
 * OnShowDrumrollRightList ends by calling OnChangeEnableDrumrollDecideButton, which can override
 * the decide button state it has just set.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;


namespace Zentenix
{
    /// <summary>
    /// リーグ戦シーンワーカークラス
    /// </summary>
    public partial class PennantSceneWorker : SceneWorker, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>
    {
        #region UI．試合日程
        /// <summary>
        /// 試合結果を設定する
        /// </summary>
        /// <param name="res"></param>
        private void SetGameResultListDataNew(Zentenix.ProtocolService.GetScResultInterleagueGame.Response res)
        {
            // The shared gameResultList is emptied first so results from an earlier response are
            // not mixed into the new list.
            gameResultList.Clear();
            // Sorts the response list in place with SortResult. The grouping in
            // AddGameResultListDataNew relies on this order, because it opens a new block each
            // time gameSchedule changes from one item to the next.
            res.gameResults.Sort((a, b) => { return SortResult(a, b); });

            for (int i = 0; i < res.gameResults.Count; i++)
            {
                // Each result is wrapped together with the currently selected team id, so the
                // wrappers reflect the team chosen when the response arrives.
                gameResultList.Add(new GameResultList(res.gameResults[i], this.selectedTeamId));
            }

            // The response's ranking list and interleague status list pass straight through; an
            // empty interLeagueStatusList makes the callee show the pennant ranking instead of the
            // interleague one.
            AddGameResultListDataNew(gameResultList, res.pennantRankingList, res.interLeagueStatusList);
        }

        /// <summary>
        /// 試合結果の追加を行う
        /// </summary>
        /// <param name="gr"></param>
        private void AddGameResultListDataNew(List<GameResultList> gr, Zentenix.ProtocolService.Param.PennantRankingList rankings, List<InterLeagueStatus> interLeague = null)
        {
            //前の結果を削除
            foreach (var GameList in GameLists)
            {
                // Destroys every block object created by the previous call before the list
                // references are cleared, so old rows do not stay in the scroll view.
                NGUITools.Destroy(GameList);
            }
            // gameResultListObjects gets one row object per displayed result further down, so it
            // must be emptied along with GameLists.
            gameResultListObjects.Clear();
            GameLists.Clear();
            // Removes every remaining child of the scroll view, including the interleague result
            // item, which is also recorded in GameLists.
            ScrollViewNew.gameObject.DestroyChildren();

            // Both buttons are disabled here, and nothing in this method enables them again, so a
            // new list always starts with them off.
            scoreBoardCollection.uiScoreBoardButton.isEnabled = false;
            scoreBoardCollection.uiGameWatchButton.isEnabled = false;
            UnknownCollection.PennantRank.DeleteRanking();
            UnknownCollection.InterLeagueRank.DeleteRanking();
            // Resets the selection flag so that a row selected in the old list does not count as
            // selected in the new one.
            gameResultListItemSelected = false;

            #region gr=DataNew
            // With no results the method only sets Game_Blank_Mode and clears both rankings. It
            // creates no blocks and starts no tween, so it never touches the input guard.
            if (gr.Count != 0)
            {
                NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);

                int index = 0;

                int count = 0;

                // Placeholder schedule key used before the first block is opened; any result whose
                // gameSchedule differs from it opens a block on the first pass.
                string date = "00/00 00:00";

                GameObject objGameList = default(GameObject);
                GameList gameList = default(GameList);

                foreach (GameResultList result in gr)
                {
                    // Opens a new GameList block when the schedule changes or the current block's
                    // slots are full. Example: with six slots and eight results at the same time,
                    // results 1–6 fill one block and results 7–8 go into a second block with the
                    // same header.
                    if (result.gameSchedule != date || count >= gameList.ResultList.Count)
                    {
                        // Each block is created as a child of the scroll view from GameListPrefab,
                        // and its height is later used as the row pitch in SetListTweenPostionNew.
                        objGameList = NGUITools.AddChild(ScrollViewNew.gameObject, GameListPrefab);
                        gameList = objGameList.GetComponent<GameList>();
                        count = 0;
                        date = result.gameSchedule;
                        gameList.SettingList(result.gameSchedule);
                        GameLists.Add(gameList.gameObject);
                    }

                    // If the block or its GameList component could not be obtained, the schedule
                    // key is reset, so the next result tries to open a block again instead of
                    // writing into a missing one.
                    if (objGameList == null || gameList == null)
                    {
                        date = "00/00 00:00";
                        continue;
                    }

                    //List設定
                    gameList.ResultList[count].SetResultListPennantDataNew(result);

                    //試合中or試合終了時で得点表示ON
                    if (result.result != 0)
                    {
                        // A non-zero result value turns the score display on for that row; rows
                        // with result 0 keep the default display.
                        gameList.ResultList[count].ChangeVisibleScoreNew(result);
                    }
                    //試合結果を見ることができる状態に
                    NGUITools.SetActive(gameList.ResultList[count].gameObject, true);
                    // Only filled slots are activated and recorded, so unused slots in the last
                    // block of a schedule stay hidden.
                    gameResultListObjects.Add(gameList.ResultList[count].gameObject);
                    //押したときのアクションを追加
                    gameList.ResultList[count].gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(OnChangeGameResultListToggle));

                    index++;
                    count++;
                }

                // A non-empty interleague status list adds a trailing interleague item to the list
                // and uses the interleague ranking panel; otherwise the pennant ranking panel is
                // used.
                if (interLeague != null && interLeague.Count > 0)
                {
                    //交流戦順位の追加
                    GameObject objInterLeague = NGUITools.AddChild(ScrollViewNew.gameObject, InterLeagueResultItem);
                    // The item is added after all game blocks, so it comes last in GameLists and
                    // slides in last.
                    InterLeagueResult interleague = objInterLeague.GetComponent<InterLeagueResult>();
                    //リストに追加
                    interleague.SetInterLeagueResult(interLeague, selectedLeagueId, gr.FindAll(x => x.gameId == 0).IsNullOrEmpty());
                    // Adding the item to GameLists gives it a place in the tween layout and in the
                    // page count set after the animation.
                    GameLists.Add(objInterLeague);

                    NGUITools.SetActive(UnknownCollection.PennantRank.gameObject, false);
                    NGUITools.SetActive(UnknownCollection.InterLeagueRank.gameObject, true);

                    UnknownCollection.PennantRank.DeleteRanking();
                    // The interleague flag is set on the ranking panel before SetRanking is
                    // called, so the ranking is built in interleague form.
                    UnknownCollection.InterLeagueRank.InterLeague = true;
                    if (rankings != null && !rankings.pennantRankings.IsNullOrEmpty())
                    {
                        // The last argument is true when the selected season equals the team's
                        // current pennantCnt, so the panel knows whether the latest season is
                        // shown.
                        UnknownCollection.InterLeagueRank.SetRanking(rankings.pennantRankings, selectedSeason, rankings.leagueRank, (selectedSeason == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt));
                    }
                    else
                    {
                        // Without ranking data, both ranking panels are hidden, not just left
                        // empty.
                        UnknownCollection.InterLeagueRank.DeleteRanking();
                        NGUITools.SetActive(UnknownCollection.PennantRank.gameObject, false);
                        NGUITools.SetActive(UnknownCollection.InterLeagueRank.gameObject, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(UnknownCollection.PennantRank.gameObject, true);
                    NGUITools.SetActive(UnknownCollection.InterLeagueRank.gameObject, false);
                    UnknownCollection.InterLeagueRank.DeleteRanking();
                    if (rankings != null && !rankings.pennantRankings.IsNullOrEmpty())
                    {
                        // Same call as in the interleague branch, but on the pennant panel, which
                        // is the visible one here.
                        UnknownCollection.PennantRank.SetRanking(rankings.pennantRankings, selectedSeason, rankings.leagueRank, (selectedSeason == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt));
                    }
                    else
                    {
                        UnknownCollection.PennantRank.DeleteRanking();
                        NGUITools.SetActive(UnknownCollection.PennantRank.gameObject, false);
                        NGUITools.SetActive(UnknownCollection.InterLeagueRank.gameObject, false);
                    }
                }

                // The slide-in animation starts only after all blocks and the ranking panel are
                // set up, because it reads GameLists and the block selection state.
                SetListTweenPostionNew();
                Game_Blank_Mode = false;
            }
            else
            {
                Game_Blank_Mode = true;
                UnknownCollection.PennantRank.DeleteRanking();
                UnknownCollection.InterLeagueRank.DeleteRanking();
            }
            #endregion
        }

        //スクロールバーの座標をTaktで動かす処理をしてAnimationを実行
        void SetListTweenPostionNew()
        {
            // The scrollbar is hidden and the view reset while the rows animate;
            // InvalidateAfterAnimationNew shows it again when the last tween finishes.
            NGUITools.SetActive(ScrollViewNew.verticalScrollBar.gameObject, false);
            ScrollViewNew.ResetPosition();

            int viewSize = (int)ScrollViewNew.GetComponent<UIPanel>().height;
            //入力禁止にしてる
            WindowManager.InputGuard(true);
            // The prefab's collider height is used as the row pitch and as an integer divisor
            // below, so it must be non-zero.
            int objectHeight = (int)GameListPrefab.GetComponent<BoxCollider>().size.y;

            // Index of the first block that reports a selected row. FindIndex returns -1 when none
            // is selected, and both -1 and 0 become 1.
            int offset = GameLists.FindIndex(x => x.GetComponent<GameList>().CheckSelected() == true);
            if (offset <= 0) offset = 1;

            // Clamps the offset so that a page of rows starting at it does not run past the end.
            // Example: view 600, row 100 (6 rows), 10 entries, offset 7: 7+6-1=12>10, so
            // offset=10-6+1=5.
            if (offset + (viewSize / objectHeight) - 1 > GameLists.Count)
            {
                offset = GameLists.Count - (viewSize / objectHeight) + 1;
                if (offset <= 0) offset = 1;
            }

            UIPanel panel = ScrollViewNew.GetComponent<UIPanel>();
            Vector2 view = panel.GetViewSize();
            // Number of rows that fit in the panel's view plus one; only that many leading entries
            // are animated. Example: view height 600 and row 100 give 7.
            int lineCount = (int)(view.y / objectHeight) + 1;

            var delay = 0f;
            var index = 1f;
            var i = 0;
            TweenPosition tpLast = null;

            //先頭ため
            for (int n = 0; n < GameLists.Count; n++)
            {
                // Every row starts from the same point below the view. With offset 5, 6 visible
                // rows and row height 100 the start y is -(5+6)*100 = -1100.
                var startPosition = new Vector3(0f, (float)((offset + (viewSize / objectHeight)) * objectHeight * -1));

                var tp = GameLists[n].GetComponent<TweenPosition>();
                // Final position: entries are stacked downward one row height apart, so entry n
                // ends at y = -100*n for a row height of 100.
                tp.to = new Vector3(0f, (float)(-1 * objectHeight * n));

                // index starts at 1, so the delays rise by 0.1 s per row: 0.1, 0.2, 0.3 and so on.
                delay = index / 10f;

                tp.from = startPosition;
                // Entries beyond lineCount are placed at their final position at once, without a
                // tween. With lineCount 7, entries n >= 7 are placed directly.
                if ((int)index > lineCount)
                {
                    var pos = GameLists[n].transform.localPosition;
                    pos = new Vector3(0f, (float)(-1 * objectHeight * n));
                    GameLists[n].transform.localPosition = pos;
                }
                else
                {
                    tp.delay = delay;
                    var alphaTween = GameLists[n].GetComponent<TweenAlpha>();
                    // The alpha tween, when present, gets the same delay so that each row fades in
                    // while it slides.
                    if (alphaTween != null) alphaTween.delay = tp.delay;
                    tp.PlayForward();
                    // Keeps the last tween that was started; its finish callback releases the
                    // input guard.
                    if (tp != null) tpLast = tp;
                }

                index++;
                i++;
            }

            // The finish callback is attached only when the last tween has no handlers yet.
            // Otherwise, or when no tween was started, input is released at once.
            if (tpLast != null && tpLast.onFinished.Count <= 0)
            {
                tpLast.SetOnFinished(() =>
                {
                    InvalidateAfterAnimationNew();
                    WindowManager.InputGuard(false);
                    // Clearing the handlers after they run lets a later rebuild attach a fresh
                    // callback when this tween object is reused.
                    tpLast.onFinished.Clear();
                });
            }
            else WindowManager.InputGuard(false);
        }

        /// <summary>
        /// Runs once the slide-in ends. It recalculates the scrollbars for the final layout, shows
        /// the scrollbar again, and sets the scroll content's page margin to the number of entries,
        /// interleague item included.
        /// </summary>
        private void InvalidateAfterAnimationNew()
        {
            ScrollViewNew.UpdateScrollbars();
            ScrollViewNew.ResetPosition();
            NGUITools.SetActive(ScrollViewNew.verticalScrollBar.gameObject, true);
            ScrollViewNew.GetComponent<UIScrollContent>().marginPage = GameLists.Count;
            ScrollViewNew.GetComponent<UIScrollContent>().SortCurrentOrder();
        }


        #endregion

        #region UI．表示/非表示シーケンス
        // 現在の日程シーン表示設定
        private void FadeInCurrentDateWindow(Zentenix.Pennant.CurrentDateShowType dType)
        {
            // FirstDescription runs before the state checks, on every call.
            FirstDescription();

            // 初期起動の場合
            if (isStartPennantScene)
            {
                // On the first display only, the background window fades in and the first-launch
                // flag is cleared. No earlier window exists to fade out, except in the NoGame case
                // below.
                PlayTweenAnimation(backgroundWindow, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                isStartPennantScene = false;

                if (dType == Zentenix.Pennant.CurrentDateShowType.NormalRace || dType == Zentenix.Pennant.CurrentDateShowType.ChampionSeries || dType == Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList || dType == Zentenix.Pennant.CurrentDateShowType.CTournament)
                {
                    // On first launch, the listed show types turn the scoreboard buttons on; a
                    // currentGameType of 1 then turns them back off.
                    PlayAndShowScoreboardButtons(true);
                    if (currentGameType == 1)
                    {
                        // クライマックストーナメント
                        PlayAndShowScoreboardButtons(false);
                    }

                }

                // 日程が存在しなかった場合は親ウィンドウのFadeOut実行
                if (dType == Zentenix.Pennant.CurrentDateShowType.NoGame)
                {
                    // NoGame passes the stored DateShowType, not dType. The stored type is left
                    // unchanged below, so a later call fades out that same recorded window.
                    FadeOutCurrentDateWindow(DateShowType);
                }
            }
            else // それ以外は
            {
                if (ScoreBoard != null)
                {
                    // Outside the first launch, the scoreboard return button fades out whenever a
                    // scoreboard exists.
                    CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                }

                if (dType == Zentenix.Pennant.CurrentDateShowType.CTournament)
                {
                    // Tournament view hides the scoreboard buttons; the other listed types show
                    // them. Any other type leaves them as they are.
                    PlayAndShowScoreboardButtons(false);
                }
                else if (dType == Zentenix.Pennant.CurrentDateShowType.NormalRace || dType == Zentenix.Pennant.CurrentDateShowType.ChampionSeries || dType == Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList)
                {
                    PlayAndShowScoreboardButtons(true);
                }

                // 状態は違うが設定シートが同じ場合はウィンドウのStateだけ変更し、FadeOutは実行しない
                if (DateShowType != dType)
                {
                    // Only a change of type fades out the previous window. Calling again with the
                    // same type keeps the window and does not fade it in a second time.
                    FadeOutCurrentDateWindow(DateShowType);
                }
            }

            if (dType != Zentenix.Pennant.CurrentDateShowType.NoGame)
            {
                // NoGame is never stored, so DateShowType always names the last window that was
                // actually faded in.
                DateShowType = dType;
            }

            // 各ウィンドウのFade実行
            switch (dType)
            {
                case Zentenix.Pennant.CurrentDateShowType.NormalRace:
                    CreatePlayTweenAnimation(scheduleWindowCollection.pennantSchedule, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.CTournament:
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTTournament, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    // The tournament tab is set on each tournament fade-in, so the headline opens
                    // on that tab.
                    scheduleWindowCollection.CTHeadline.transform.FindChild("Tab_Tournament").GetComponent<UIToggle>().value = true;
                    break;
                case Zentenix.Pennant.CurrentDateShowType.ChampionSeries:
                    CreatePlayTweenAnimation(scheduleWindowCollection.championSeries, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList:
                    CreatePlayTweenAnimation(scheduleWindowCollection.testMatchSchedule, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                    break;
            }

            // ゲームID入力ボタン
            PlayAndShowGameIdInputButton(dType == Zentenix.Pennant.CurrentDateShowType.NormalRace);
        }

        // 現在の日程シーン非表示設定
        private void FadeOutCurrentDateWindow(Zentenix.Pennant.CurrentDateShowType dType)
        {
            // Each case fades out the same windows that the matching fade-in shows. CTDate and
            // CTGameList also fade their own windows, and unlisted types do nothing.
            switch (dType)
            {
                case Zentenix.Pennant.CurrentDateShowType.NormalRace:
                    CreatePlayTweenAnimation(scheduleWindowCollection.pennantSchedule, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.CTournament:
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTTournament, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.CTDate:
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTSchedule, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.CTGameList:
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTResult, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.ChampionSeries:
                    CreatePlayTweenAnimation(scheduleWindowCollection.championSeries, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentDateShowType.FriendlyMatchList:
                    CreatePlayTweenAnimation(scheduleWindowCollection.testMatchSchedule, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
            }
        }

        // 現在のランキングシーン表示設定
        private void FadeInCurrentRankWindow(Zentenix.Pennant.CurrentRankShowType rType)
        {
            // 初期起動の場合
            if (isStartPennantScene)
            {
                PlayTweenAnimation(backgroundWindow, Zentenix.Pennant.PennantSceneAnimationType.FadeIn);
                isStartPennantScene = false;
            }
            else
            {

                // 状態は違うが設定シートが同じ場合はウィンドウのStateだけ変更し、FadeOutは実行しない
                if (RankShowType != rType) FadeOutCurrentRankWindow(RankShowType);
            }

            // Unlike the date window, every rank type is stored, including an unchanged one.
            RankShowType = rType;

            // 各ウィンドウのFade実行
            switch (rType)
            {
                case Zentenix.Pennant.CurrentRankShowType.RankList:
                    break;
                case Zentenix.Pennant.CurrentRankShowType.RankGraph:
                    break;
                case Zentenix.Pennant.CurrentRankShowType.BattleRecord:
                    break;
            }
        }

        // 現在のランキングシーン非表示設定
        private void FadeOutCurrentRankWindow(Zentenix.Pennant.CurrentRankShowType rType)
        {
            // Only RankList has a window to fade out; RankGraph and BattleRecord do nothing.
            switch (rType)
            {
                case Zentenix.Pennant.CurrentRankShowType.RankList:
                    CreatePlayTweenAnimation(rankingWindowCollection.ranking, Zentenix.Pennant.PennantSceneAnimationType.FadeOut);
                    break;
                case Zentenix.Pennant.CurrentRankShowType.RankGraph:
                    break;
                case Zentenix.Pennant.CurrentRankShowType.BattleRecord:
                    break;
            }
        }
        #endregion

        #region UI．ドラムロールシーケンス

        // 右側の選択肢を変更する
        private void OnShowDrumrollRightList()
        {
            //左側の選択IDを取る
            var selectedId = drumWindow.GetSelectedID(UIDrumrollWindow.Pos1st);


            //追加リスト用
            List<DrumrollElementInfo> addListInfo = new List<DrumrollElementInfo>();
            // Only the Team and Date data types rebuild or update the right column; any other type
            // leaves it unchanged.
            switch (this.DrumDataType)
            {
                //リーグ/チーム
                case Zentenix.Pennant.DrumrollDataType.Team:
                    // The team list is rebuilt only when the left selection changed since the last
                    // call, so repeated callbacks for the same league do not reset the right
                    // column.
                    if (drumrollLeftCenterId != selectedId)
                    {
                        //表示をしていないリーグの選択肢には反応しない
                        drumrollLeftCenterId = selectedId;
                        foreach (PennantTeamList team in pennantTeamList)
                        {
                            if (selectedId == team.leagueId)
                            {
                                // Only teams whose leagueId matches the selected left id are
                                // added, in pennantTeamList order.
                                addListInfo.Add(new DrumrollElementInfo(team.teamId, team.teamName));
                            }

                        }

                        // The new list is shown in the second column with index 0 selected.
                        drumWindow.SetDrumrollList(addListInfo, 0, UIDrumrollWindow.Pos2nd);
                        addListInfo.Clear();
                    }

                    break;

                case Zentenix.Pennant.DrumrollDataType.Date:
                    // For a season that CheckBegginerSeason accepts, the right column is replaced
                    // with seven numbered day entries with ids 1 to 7, built only when the
                    // selected season changed.
                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedId))
                    {
                        //表示をしていないシーズンの選択肢には反応しない
                        if (drumrollLeftCenterId != selectedId)
                        {
                            drumrollLeftCenterId = selectedId;

                            for (int day = 1; day <= 7; day++)
                            {
                                // The Day wildcard is set before each GetText call, so each
                                // entry's label is built with its own day number.
                                SetWildCard(TextWildCard.Day, day.ToString());
                                addListInfo.Add(new DrumrollElementInfo(day, GetText(Zentenix.TextId.PENNANT_DAY_COUNT_WC)));
                            }

                            drumWindow.SetDrumrollList(addListInfo, 0, UIDrumrollWindow.Pos2nd);
                            addListInfo.Clear();
                        }
                    }
                    else
                    {
                        // 以前が初心者シーズン
                        if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(drumrollLeftCenterId))
                        {
                            // Moving from such a season to a normal one rebuilds the right column
                            // through DrumrollRightListChange, replacing the seven-day list built
                            // above.
                            DrumrollRightListChange(PSceneType, (int)selectedId);
                        }

                        // 選択情報更新
                        drumrollLeftCenterId = selectedId;


                        // For the latest season, the tournament and friendly match entries are
                        // grayed out. They are found by comparing each label with the localized
                        // text, so the labels must match GetText output exactly.
                        if (drumrollLeftCenterId == teamInfo.pennantCnt)
                        {
                            // 最も新しいシーズンのクライマックス開催以降の場合は選択不可に変更
                            foreach (UIDrumrollElement element in drumWindow.GetUIElementList(UIDrumrollWindow.Pos2nd))
                            {
                                if (element.label == GetText(Zentenix.TextId.COMM_CLIMAXTOURNAMENT) ||
                                    element.label == GetText(Zentenix.TextId.COMM_CHAMPIONSHIPTOURNAMENT) ||
                                    element.label == GetText(Zentenix.TextId.COMM_FRIENDLYMATCH))
                                {
                                    ChangeGrayColorText(element, (int)drumrollLeftCenterId);
                                }
                            }
                        }
                        else
                        {
                            foreach (UIDrumrollElement element in drumWindow.GetUIElementList(UIDrumrollWindow.Pos2nd))
                            {
                                if (element.label == GetText(Zentenix.TextId.COMM_CLIMAXTOURNAMENT) ||
                                    element.label == GetText(Zentenix.TextId.COMM_CHAMPIONSHIPTOURNAMENT) ||
                                    element.label == GetText(Zentenix.TextId.COMM_FRIENDLYMATCH))
                                {
                                    // For older seasons, the same entries are reset to white with
                                    // no effect, undoing the gray set while the latest season was
                                    // selected.
                                    element.uiLabel.color = White;
                                    element.uiLabel.effectStyle = UILabel.Effect.None;
                                }
                            }
                        }
                    }
                    // The decide button is first enabled, then turned off for the MVP result scene
                    // when a season accepted by CheckBegginerSeason is selected.
                    drumrollWindowCollection.decideButton.isEnabled = true;

                    // MVP表示では、初心者シーズンへのジャンプボタンを無効
                    if (this.PSceneType == Zentenix.Pennant.PennantSceneType.MvpResult
                            && MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(drumrollLeftCenterId))
                    {
                        drumrollWindowCollection.decideButton.isEnabled = false;
                    }

                    // 年ドラムロールの「決定」ボタンの有効/無効を切り替える
                    this.OnChangeEnableDrumrollDecideButton();
                    // This break ends the Date case; the call just before it can still change the
                    // decide button for the latest season.
                    break;
            }
        }

        // 年ドラムロールの「決定」ボタンの有効/無効を切り替える
        private void OnChangeEnableDrumrollDecideButton()
        {
            // Only the Date drum-roll can disable the button; every other data type enables it.
            if (this.DrumDataType == Zentenix.Pennant.DrumrollDataType.Date)
            {
                // 勝利投手結果および最優秀選手結果であれば処理しない
                if (this.PSceneType == Zentenix.Pennant.PennantSceneType.ExcellentResult ||
                    this.PSceneType == Zentenix.Pennant.PennantSceneType.MvpResult)
                {
                    // The early return keeps whatever state the caller set, so for the MVP scene
                    // the disable from OnShowDrumrollRightList remains in effect.
                    return;
                }

                // The check applies only to the latest season while pennantDay is not 7; older
                // seasons and a pennantDay of 7 leave the button as the caller left it.
                if (drumrollLeftCenterId == teamInfo.pennantCnt && teamInfo.pennantDay != 7)
                {
                    var selectedId = (int)drumWindow.GetSelectedID(UIDrumrollWindow.Pos2nd);

                    // 最も新しいシーズンのクライマックスが開催されていなかった場合は選択不可に変更
                    if (selectedId == 8 || selectedId == 9 || selectedId == 10)
                    {
                        // Right-column ids 8, 9 and 10 disable the button; every other id enables
                        // it again.
                        drumrollWindowCollection.decideButton.isEnabled = false;
                    }
                    else
                    {
                        drumrollWindowCollection.decideButton.isEnabled = true;
                    }
                }
            }
            else
            {
                drumrollWindowCollection.decideButton.isEnabled = true;
            }
        }

        #endregion

        #region UI．ヘッダー情報
        // ヘッダーの表示
        /// <summary>
        /// リーグ戦のヘッダー情報を更新するメソッド
        /// </summary>
        /// <param name="leagueName">リーグ名</param>
        /// <param name="teamName">チーム名</param>
        /// <param name="season">シーズン</param>
        /// <param name="day">試合日</param>
        private void OnShowHeaderLabel(string leagueName, string teamName, string season, string day)
        {
            // leagueName and teamName are written to the header labels as given.
            headerCollection.leagueNameLabel.GetComponent<UILabel>().text = leagueName;
            headerCollection.teamNameLabel.GetComponent<UILabel>().text = teamName;

            SetWildCard(TextWildCard.Year, season);
            // season must parse as an integer: int.Parse throws FormatException otherwise, and the
            // same parse is repeated in each branch below. The Year wildcard is set before the
            // season name is built.
            headerCollection.seasonLabel.GetComponent<UILabel>().text = CreateSeasonName(int.Parse(season));


            // The Schedule scene takes the label from the selectedDay field for 8, 9 and 10 and
            // from the day parameter otherwise; the other scenes only compare day with "1".
            if (PSceneType == Zentenix.Pennant.PennantSceneType.Schedule)
            {
                // A season that CheckBegginerSeason accepts always shows the numbered day,
                // whatever selectedDay holds.
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(int.Parse(season)))
                {
                    SetWildCard(TextWildCard.Day, day);
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
                else if (selectedDay == 8)
                {
                    // クライマックス
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.COMM_CLIMAXTOURNAMENT);
                }
                else if (selectedDay == 9)
                {
                    // 日本選手権
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.COMM_CHAMPIONSHIPTOURNAMENT);
                }
                else if (selectedDay == 10)
                {
                    // 親善試合
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.COMM_FRIENDLYMATCH);
                    if (headerCollection.currentStrengthSeasonLabel != null)
                    {
                        // Only the friendly match branch copies season and pennant text to the
                        // current-strength labels, and only those labels that are present.
                        headerCollection.currentStrengthSeasonLabel.GetComponent<UILabel>().text = headerCollection.seasonLabel.GetComponent<UILabel>().text;
                    }
                    if (headerCollection.currentStrengthPennantLabel != null)
                    {
                        headerCollection.currentStrengthPennantLabel.GetComponent<UILabel>().text = headerCollection.pennantLabel.GetComponent<UILabel>().text;
                    }
                }
                else
                {
                    SetWildCard(TextWildCard.Day, day);
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
            }
            else if (PSceneType == Zentenix.Pennant.PennantSceneType.Ranking)
            {
                // The Ranking, MatchResult/RankMovement and PlayerResult/TeamResult branches are
                // the same: numbered day for such a season, interleague text when day is "1",
                // pennant text otherwise.
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(int.Parse(season)))
                {
                    SetWildCard(TextWildCard.Day, day);
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
                else if (day == "1")
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_INTERLEAGUE);
                }
                else
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_PENNANT);
                }
            }
            else if (PSceneType == Zentenix.Pennant.PennantSceneType.MatchResult || PSceneType == Zentenix.Pennant.PennantSceneType.RankMovement)
            {
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(int.Parse(season)))
                {
                    SetWildCard(TextWildCard.Day, day);
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
                else if (day == "1")
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_INTERLEAGUE);
                }
                else
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_PENNANT);
                }
            }
            else if (PSceneType == Zentenix.Pennant.PennantSceneType.PlayerResult || PSceneType == Zentenix.Pennant.PennantSceneType.TeamResult)
            {
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(int.Parse(season)))
                {
                    SetWildCard(TextWildCard.Day, day);
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC);
                }
                else if (day == "1")
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_INTERLEAGUE);
                }
                else
                {
                    headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_PENNANT);
                }
            }

            // These optional labels mirror the header after the scene branch has run; scene types
            // not listed above keep the earlier pennantLabel text, which is then copied.
            if (headerCollection.currentSeasonLabel != null)
            {
                headerCollection.currentSeasonLabel.GetComponent<UILabel>().text = headerCollection.seasonLabel.GetComponent<UILabel>().text;
            }
            if (headerCollection.currentPennantLabel != null)
            {
                // When selectedDay is 3 and selectedSeason is not a season CheckBegginerSeason
                // accepts, the current label shows the interleague text instead of copying
                // pennantLabel. This check uses the fields, not the parameters.
                if (selectedDay == 3 && !MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
                {
                    headerCollection.currentPennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_INTERLEAGUE);
                }
                else
                {
                    headerCollection.currentPennantLabel.GetComponent<UILabel>().text = headerCollection.pennantLabel.GetComponent<UILabel>().text;
                }
            }

        }
        #endregion
    }
}
