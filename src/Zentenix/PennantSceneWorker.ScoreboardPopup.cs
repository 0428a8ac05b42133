/*
 * Opens a scoreboard popup for the game whose toggle is checked in whichever schedule or result
 * list is showing. It can also re-check a game's toggle in the list that matches the current
 * back-button type. OpenScoreBoardMethod uses DateShowType to pick the list and its result source,
 * then finds the selected GameResultList by gameId and records BackType. It then creates the
 * ScoreBoardWorker prefab, starts its setup coroutine and fades the return and next buttons.
 * ChaseGameResult uses that BackType to find the list element with a given gameId and set its
 * UIToggle on. A non-null ScoreBoard field is how an already-open popup is detected.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Pennant;

namespace Zentenix
{
    public partial class PennantSceneWorker
    {
        /// <summary>
        /// スコアボードを開く
        /// </summary>
        public void OpenScoreBoardMethod()
        {
            /** インスタンスを既に置いていた場合は処理を終了する */
            if (ScoreBoard != null)
            {
                // When a scoreboard instance already exists, only the static CutEffect flag is
                // cleared before returning, so prefab creation and menu-event registration below
                // are skipped on repeat calls.
                ScoreBoardWorker.CutEffect = false;
                return;
            }

            scoreBoardOpened = true;

            /** 試合日を表示しているウィンドウを非表示にする */
            headerCollection.selectAreaLeagueTeam.SetActive(false);
            headerCollection.selectAreaSeasonDate.SetActive(false);

            /** 日付入れるところのアニメーション */
            CreatePlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeOut);

            // If DateShowType matches none of the cases this stays null, and the gameId read after
            // the switch throws.
            GameResultList gameResult = null;

            switch (DateShowType)
            {
                case CurrentDateShowType.NormalRace:
                    // The inner Find takes the first list object whose UIToggle is checked and
                    // reads its gameId from ResultListValues; the outer Find then picks the result
                    // with that id. With no checked toggle, the inner Find returns null and
                    // GetComponent throws.
                    gameResult = gameResultList.Find(y => y.gameId == gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
                    BackType = Pennant.BackButtonType.NormalRace;
                    break;

                case CurrentDateShowType.CTGameList:
                    // Both the results and the toggle objects come from the
                    // ClimaxTournamentResultValue on CTResult, and the id is read from
                    // TournamentResultListValue rather than ResultListValues.
                    gameResult = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList.Find(y => y.gameId == scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<TournamentResultListValue>().gameId);
                    BackType = Pennant.BackButtonType.CTGameList;
                    break;

                case CurrentDateShowType.CTDate:
                    // Only the CTDate case also fades out the CT headline.
                    CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeOut);
                    // The result is looked up in climaxTournamentInfo.userGameResultList, while
                    // the checked toggle comes from the CTSchedule object's own list.
                    gameResult = climaxTournamentInfo.userGameResultList.Find(y => y.gameId == scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
                    BackType = Pennant.BackButtonType.CTDate;
                    break;

                case CurrentDateShowType.ChampionSeries:
                    // Like the CT game list, the champion series rows carry their id in
                    // TournamentResultListValue.
                    gameResult = championSeriesInfo.gameResultList.Find(y => y.gameId == scheduleWindowCollection.championSeries.GetComponent<ChampionSeriesValue>().gameResultObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<TournamentResultListValue>().gameId);
                    BackType = Pennant.BackButtonType.ChampionSeries;
                    break;

                case CurrentDateShowType.FriendlyMatchList:
                    gameResult = testMatchInfo.gameResultList.Find(y => y.gameId == scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>().gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
                    BackType = Pennant.BackButtonType.FriendlyMatchList;
                    break;
            }

            //選択した試合のIDとチームIDを格納する
            scoreBoardCollection.gameId = gameResult.gameId;

            // The home and visitor team ids are kept on fields of this class, apart from the
            // scoreboard collection.
            homeTeamId = gameResult.homeTeamId;
            visitorTeamId = gameResult.visitorTeamId;

            /** メニューボタンにメニューを開くイベントを登録する */
            var event1 = new EventDelegate(this, "PostCueNR");
            // The delegate is bound by method name to PostCueNR on this object, and its first
            // parameter is set to the OpenMenu UI cue, so a menu-button click posts that cue.
            var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenMenu);
            event1.parameters[0].value = cue;
            MenuButton.GetComponent<UIButton>().onClick.Add(event1);

            /** スコアボードのインスタンスを生成する */
            GameObject instance = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
            // Assigning ScoreBoard here is what makes the guard at the top return on later calls.
            // The coroutine that follows fills the new instance from gameResult, selectedSeason
            // and the last-game check, running on this component across frames.
            ScoreBoard = instance.GetComponent<ScoreBoardWorker>();

            /** 開閉ボタンのデプスを変更 */
            WindowManager.ChangeTopBarDepth(20, true);

            /** スコアボードの内容を設定する */
            this.StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver(gameResult, selectedSeason, CheckLastGame(gameResult.gameId)), instance, false, null));

            // The CT game list uses its own return button and fades the normal one out; every
            // other back type fades in the normal return button.
            if (BackType == Pennant.BackButtonType.CTGameList)
            {
                /** 戻るボタンを表示する */
                CreatePlayTweenAnimation(scoreBoardCollection.ReturnButtonCT, PennantSceneAnimationType.FadeIn);
                /** 戻るボタンを隠す */
                CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);
            }
            else
            {
                /** 戻るボタンを表示する */
                CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);
            }

            /** 次へのボタンを表示する */
            if (CheckLastGame(gameResult.gameId))
            {
                // For the last game the next button is deactivated directly instead of tweened;
                // CheckLastGame is evaluated again here with the same id.
                NGUITools.SetActive(scoreBoardCollection.NextButton, false);
            }
            else
            {
                CreatePlayTweenAnimation(scoreBoardCollection.NextButton, PennantSceneAnimationType.FadeIn);
            }

            /** gameId手入力ボタンの非表示化 */
            PlayAndShowGameIdInputButton(false);
        }

        /// <summary>
        /// ChaseGameResult.
        /// </summary>
        /// <param name="gameId">Game identifier.</param>
        private void ChaseGameResult(long gameId)
        {
            // This relies on the BackType that OpenScoreBoardMethod set. Each case checks that its
            // list is non-empty, but if no element carries the gameId, Find returns null and the
            // toggle access throws.
            switch (this.BackType)
            {
                case Pennant.BackButtonType.NormalRace:
                    {
                        if (!gameResultListObjects.IsNullOrEmpty())
                        {
                            // Normal-race, CT-date and friendly-match rows match the id through
                            // ResultListValues.
                            gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == gameId).GetComponent<UIToggle>().value = true;
                        }
                        break;
                    }
                case Pennant.BackButtonType.CTDate:
                    {
                        if (!scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().gameResultListObjects.IsNullOrEmpty())
                        {
                            scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == gameId).GetComponent<UIToggle>().value = true;
                        }
                        break;
                    }
                case Pennant.BackButtonType.FriendlyMatchList:
                    {
                        // The component is fetched once and reused for both the emptiness check
                        // and the search.
                        var cScheduleInfo = scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>();
                        if (!cScheduleInfo.gameResultListObjects.IsNullOrEmpty())
                        {
                            cScheduleInfo.gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == gameId).GetComponent<UIToggle>().value = true;
                        }
                        break;
                    }
                case Pennant.BackButtonType.CTGameList:
                    {
                        var cResult = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>();
                        if (!cResult.gameResultObjects.IsNullOrEmpty())
                        {
                            // CT game-list and champion-series rows match the id through
                            // TournamentResultListValue instead.
                            cResult.gameResultObjects.Find(x => x.GetComponent<TournamentResultListValue>().gameId == gameId).GetComponent<UIToggle>().value = true;
                        }
                        break;
                    }
                case Pennant.BackButtonType.ChampionSeries:
                    {
                        var cResult = scheduleWindowCollection.championSeries.GetComponent<ChampionSeriesValue>();
                        if (!cResult.gameResultObjects.IsNullOrEmpty())
                        {
                            cResult.gameResultObjects.Find(x => x.GetComponent<TournamentResultListValue>().gameId == gameId).GetComponent<UIToggle>().value = true;
                        }
                        break;
                    }
                // Any other BackType leaves every toggle unchanged.
                default:
                    break;
            }
        }

    }
}
