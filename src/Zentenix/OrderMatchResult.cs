/*
 * Shows a series of game results as a row of boxes and reveals them, with sound and tweens, as the
 * player checks them. SetResult fills every GameResultBox from the results, wires each box's
 * button to SetGameId and selects the first box. SetGameResult reveals the selected box,
 * SetSeriesGameResult reveals boxes listed in CheckedGameList, and the coroutine
 * SetCollectiveGameResult reveals all the rest with a delay. They share SelectedNumber and
 * CheckedCount; CheckedCount is both the number of revealed boxes and the BoxNum of the next box
 * to select, so boxes are expected to be revealed in list order. Once no unrevealed box remains,
 * the reveal paths post EndCheckGame, or EndCheckEventGame in EventMode.
 */
namespace Zentenix
{
    using ProtocolService.Param;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Define.Player;

    public class OrderMatchResult : MonoBehaviourExtends
    {
        public enum GameResultParam
        {
            Win,
            Lose,
            Draw,
        }

        /// <summary>
        /// Holds one game's result data and widgets; Checked records whether the result has been
        /// revealed, and ChangeResult is the only place that sets it to true.
        /// </summary>
        [Serializable]
        public class GameResultBox
        {
            public bool Checked = false;
            public long GameId;

            public GameObject BoxObject;

            /// <summary>
            /// Toggle
            /// </summary>
            public UIToggle GameToggle;
            /// <summary>
            /// WIN
            /// </summary>
            public GameObject WinObject;
            /// <summary>
            /// LOSE
            /// </summary>
            public GameObject LoseObject;
            /// <summary>
            /// DRAW
            /// </summary>
            public GameObject DrawObject;
            /// <summary>
            /// 〇-〇
            /// </summary>
            public GameObject BeforeObject;
            /// <summary>
            /// スコア
            /// </summary>
            public GameObject ScoreObject;
            /// <summary>
            /// メダルアイコン
            /// </summary>
            public GameObject MedalIconObject;

            /// <summary>
            /// Place
            /// </summary>
            public UILabel PlaceLabel;
            /// <summary>
            /// チーム1
            /// </summary>
            public UILabel VisitorPointLabel;
            /// <summary>
            /// チーム2
            /// </summary>
            public UILabel HomePointLabel;

            /// <summary>
            /// Result follows the GameResultParam order, 0 win, 1 lose and 2 draw, seen from the
            /// own team's runs.
            /// </summary>
            public int Result;
            public int Side;
            public int HomeScore, VisitorScore;
            public long HomeTeamId, VisitorTeamId;
            public int HomeTeamLogo, VisitorTeamLogo;

            /// <summary>
            /// BoxNum is the box's index in ResultBoxes, assigned in Start.
            /// </summary>
            public int BoxNum;

            /// <summary>
            /// Puts a box back into its hidden state: toggle off and disabled, scores zero, result
            /// marks hidden and the placeholder shown. Clearing Checked lets ChangeResult reveal it
            /// again.
            /// </summary>
            public void InitBox()
            {
                GameToggle.enabled = false;
                GameToggle.Set(false);
                Checked = false;
                VisitorPointLabel.text = "0";
                HomePointLabel.text = "0";

                NGUITools.SetActive(WinObject, false);
                NGUITools.SetActive(LoseObject, false);
                NGUITools.SetActive(DrawObject, false);

                NGUITools.SetActive(ScoreObject, false);
                NGUITools.SetActive(BeforeObject, true);
            }

            /// <summary>
            /// Maps the own team's runs to home or visitor by isHomeGame. For an away game with
            /// runsScore 5 and runsAgainst 3, HomeScore is 3, VisitorScore is 5 and Result is 0,
            /// because the own team scored more. The labels are filled here but stay behind the
            /// placeholder until ChangeResult shows ScoreObject.
            /// </summary>
            public void SetGameResult(ExciteMatchGameResult result)
            {
                GameId = result.gameId;

                if (result.isHomeGame == 1)
                {
                    //# 開催
                    HomeScore = result.runsScore;
                    VisitorScore = result.runsAgainst;
                    PlaceLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_HOME);
                    HomeTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                    HomeTeamLogo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon;
                    VisitorTeamId = ExciteMatchResultPanel.SelectedTeamId;
                    VisitorTeamLogo = ExciteMatchResultPanel.SelectedTeamLogo;
                }
                else
                {
                    //# 遠征
                    HomeScore = result.runsAgainst;
                    VisitorScore = result.runsScore;
                    PlaceLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_VISITOR);
                    HomeTeamId = ExciteMatchResultPanel.SelectedTeamId;
                    HomeTeamLogo = ExciteMatchResultPanel.SelectedTeamLogo;
                    VisitorTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                    VisitorTeamLogo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon;
                }

                if (result.runsScore > result.runsAgainst)
                {
                    //# WIN
                    Result = 0;
                }
                else if (result.runsScore < result.runsAgainst)
                {
                    //# LOSE
                    Result = 1;
                }
                else
                {
                    //# DRAW
                    Result = 2;
                }

                HomePointLabel.text = HomeScore.ToString();
                VisitorPointLabel.text = VisitorScore.ToString();
            }

            /// <summary>
            /// Reveals the result once; later calls return at once, so repeated clicks neither
            /// replay the sound nor restart tweens. All three marks are hidden before the one
            /// matching Result is shown.
            /// </summary>
            public void ChangeResult()
            {
                if (this.Checked)
                {
                    return;
                }

                Checked = true;
                GameToggle.enabled = true;

                NGUITools.SetActive(ScoreObject, true);
                NGUITools.SetActive(BeforeObject, false);

                NGUITools.SetActive(WinObject, false);
                NGUITools.SetActive(LoseObject, false);
                NGUITools.SetActive(DrawObject, false);

                switch (Result)
                {
                    case (int)OrderMatchResult.GameResultParam.Win:
                        SeHandler.Instance.Play(157);
                        NGUITools.SetActive(WinObject, true);
                        // Each tween under the win mark is rewound before playing, so it starts
                        // from the beginning even after an earlier reveal.
                        var winAnims = WinObject.GetComponentsInChildren<UITweener>();
                        foreach (var w in winAnims)
                        {
                            w.ResetToBeginning();
                            w.PlayForward();
                        }
                        break;
                    case (int)OrderMatchResult.GameResultParam.Lose:
                        SeHandler.Instance.Play(159);
                        NGUITools.SetActive(LoseObject, true);
                        break;
                    case (int)OrderMatchResult.GameResultParam.Draw:
                        SeHandler.Instance.Play(158);
                        NGUITools.SetActive(DrawObject, true);
                        break;
                }
            }

            /// <summary>
            /// The medal icon is shown exactly when exciteMatch is true.
            /// </summary>
            public void ShiftEventGameMode(bool exciteMatch)
            {
                NGUITools.SetActive(MedalIconObject, exciteMatch);
            }
        }

        public UILabel TeamNameLabel;

        public UILabel TeamSideLabel;

        public UISprite TeamNameBG;

        public GameObject TeamLogoPlace;

        /// <summary>
        /// BoxNum of the box that SetGameId last found with its toggle on.
        /// </summary>
        public int SelectedNumber = 0;

        public List<GameResultBox> ResultBoxes;

        /// <summary>
        /// Number of revealed boxes, also read as the BoxNum of the next box to select.
        /// </summary>
        public int CheckedCount = 0;

        /// <summary>
        /// Upper limit on how many boxes one SetSeriesGameResult call reveals.
        /// </summary>
        public int CheckedNumber = 0;

        /// <summary>
        /// Game ids that SetSeriesGameResult may reveal.
        /// </summary>
        public List<long> CheckedGameList = new List<long>();

        public List<OrderMatchConditionItem> ConditionItems;

        /// <summary>
        /// Selects EndCheckEventGame over EndCheckGame as the end cue.
        /// </summary>
        public bool EventMode = false;

        // Use this for initialization
        void Start()
        {
            // BoxNum follows list order, so it matches the indexes used by ResultBoxes[0] and
            // ResultBoxes[CheckedCount - 1].
            int i = 0;
            foreach (var box in ResultBoxes)
            {
                box.InitBox();
                box.BoxNum = i;
                i++;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 連戦GameResultの初期化
        /// </summary>
        /// <param name="teamInfo"></param>
        /// <param name="gameResults"></param>
        public void SetResult(ExciteMatchOpponentTeamInfo teamInfo, List<ExciteMatchGameResult> gameResults, bool eventFlag)
        {
            // Box j takes gameResults[j], so gameResults must hold at least as many entries as
            // ResultBoxes, or indexing throws ArgumentOutOfRangeException; extra entries are
            // ignored. CheckedCount and SelectedNumber restart at zero.
            CheckedCount = 0;
            SelectedNumber = 0;
            int j = 0;
            foreach (GameResultBox box in ResultBoxes)
            {
                // Clearing onClick before adding SetGameId keeps one handler per button when
                // SetResult is called again.
                box.BoxObject.GetComponent<UIButton>().onClick.Clear();

                box.InitBox();
                box.SetGameResult(gameResults[j]);
                j++;
                EventDelegate.Add(box.BoxObject.GetComponent<UIButton>().onClick, SetGameId);
            }


            // InitBox turned every toggle off, so setting the first one makes SetGameId select box
            // 0 and post its GameId.
            ResultBoxes[0].GameToggle.Set(true);
            SetGameId();

            TeamNameLabel.text = teamInfo.teamName;

            //チーム名部分作成
            UITeamName.SetShiftOwnerInformation(TeamNameLabel.gameObject, teamInfo.teamName, teamInfo.opponentTeamId, false, 0);

            // teamLogo is filled only in event mode, where it is cast to TeamNo for the NPB logo;
            // otherwise teamInfo.teamLogo goes to the regular logo widget.
            long teamLogo = 0;
            if (eventFlag)
            {
                teamLogo = teamInfo.teamLogo;
            }
            
            // Without a TeamLogoManager instance no logo is set.
            if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
            {
                if (!eventFlag)
                {
                    MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UISprite>(), teamInfo.teamLogo);
                }
                else
                {
                    MonoBehaviourSingleton<TeamLogoManager>.Instance.SetNpbTeamLogoWidget(TeamLogoPlace.GetComponent<UISprite>(),(TeamNo)((int)teamLogo));
                }
            }
            // The name background is sized to the label's width plus 160.
            TeamNameBG.width = TeamNameLabel.width + 160;
        }

        /// <summary>
        /// 連戦結果の表示
        /// </summary>
        public void SetGameResult()
        {
            // Looks up the selected box by BoxNum; with no match nothing happens.
            GameResultBox box = ResultBoxes.Find(x => x.BoxNum == SelectedNumber);
            if (box == null)
            {
                return;
            }

            // Only a first reveal counts toward CheckedCount; reaching ResultBoxes.Count posts the
            // end cue.
            if (box.Checked == false && CheckedCount <= ResultBoxes.Count)
            {
                CheckedCount++;

                if (CheckedCount == ResultBoxes.Count && !EventMode)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckGame));
                }
                else if (CheckedCount == ResultBoxes.Count)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckEventGame));
                }
            }
            box.ChangeResult();

            // When no unrevealed box remains, the selection moves to the box whose GameId equals
            // ScoreBoardWorker.OpenGameId; one box is expected to carry that id.
            List<GameResultBox> checkBox = ResultBoxes.FindAll(x => x.Checked == false);
            box.GameToggle.Set(true);
            if (checkBox == null || checkBox.Count <= 0)
            {
                ResultBoxes.Find(x => x.GameId == ScoreBoardWorker.OpenGameId).GameToggle.Set(true);
                SetGameId();
                return;
            }
            // Otherwise the box numbered CheckedCount becomes selected. With three boxes and box 0
            // just revealed, CheckedCount is 1 and box 1 is selected, which holds while boxes are
            // revealed in order.
            GameResultBox next = checkBox.Find(x => x.BoxNum == CheckedCount);
            box.GameToggle.Set(false);
            next.GameToggle.Set(true);
            SetGameId();
        }

        /// <summary>
        /// Reveals, in list order, up to CheckedNumber unrevealed boxes whose GameId is in
        /// CheckedGameList. If every box is already revealed, it only selects the OpenGameId box.
        /// </summary>
        public void SetSeriesGameResult()
        {
            if (CheckedCount == ResultBoxes.Count)
            {
                ResultBoxes.Find(x => x.GameId == ScoreBoardWorker.OpenGameId).GameToggle.Set(true);
                SetGameId();
                return;
            }

            // Each visited box's toggle is turned off, and the loop stops as soon as counter
            // equals CheckedNumber after an unrevealed box. For example, with CheckedNumber 2 and
            // the ids of boxes 0 and 1 listed, those two are revealed, the loop stops at box 1 and
            // CheckedCount rises by 2.
            int counter = 0;
            foreach (var box in ResultBoxes)
            {
                box.GameToggle.Set(false);

                if (box.Checked)
                {
                    continue;
                }

                if (CheckedGameList.Contains(box.GameId))
                {
                    box.ChangeResult();
                    counter++;
                }
                if (counter == CheckedNumber)
                {
                    break;
                }
            }

            CheckedCount += counter;

            List<GameResultBox> checkBox = ResultBoxes.FindAll(x => x.Checked == false);

            //チェックを入れる作業があった場合・一連の作業の終了タイミングに入る
            if (counter != 0)
            {
                //チェックを入れる作業がない場合
                if (checkBox == null || checkBox.Count <= 0)
                {
                    // The end cue is posted only when this call revealed something and left no box
                    // unrevealed; pinning CheckedCount to the box count sends the selection below
                    // to the last box.
                    CheckedCount = ResultBoxes.Count;

                    if (!EventMode)
                    {
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckGame));
                    }
                    else
                    {
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckEventGame));
                    }
                }
            }

            // While boxes remain, the box numbered CheckedCount is selected; otherwise the last
            // one, e.g. ResultBoxes[2] with three boxes.
            if (CheckedCount < ResultBoxes.Count)
            {
                GameResultBox next = checkBox.Find(x => x.BoxNum == CheckedCount);
                next.GameToggle.Set(true);
            }
            else
            {
                ResultBoxes[CheckedCount - 1].GameToggle.Set(true);

            }
            SetGameId();
        }

        /// <summary>
        /// Coroutine that reveals every remaining box 0.3 seconds apart. It turns on each box's
        /// toggle and adds its GameId to ConfirmedExciteMatchGameList, skipping ids already there.
        /// </summary>
        public IEnumerator SetCollectiveGameResult()
        {
            foreach (var box in ResultBoxes)
            {
                if (box.Checked)
                {
                    continue;
                }
                box.GameToggle.value = true;
                box.ChangeResult();
                CheckedCount++;

                if (!ScoreBoardWorker.cacheCollection.ConfirmedExciteMatchGameList.Contains(box.GameId))
                {
                    ScoreBoardWorker.cacheCollection.ConfirmedExciteMatchGameList.Add(box.GameId);
                }

                yield return new WaitForSeconds(0.3f);
            }

            // Outside EventMode it waits on the OpenOrderMatch cue before posting EndCheckGame.
            // The end cue is posted even when no box was left to reveal.
            if (!EventMode)
            {
                yield return PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckGame));
            }
            else
            {
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckEventGame));
            }
            // Selects the first box whose toggle is on, then switches the window manager's input
            // guard off.
            SetGameId();

            WindowManager.InputGuard(false);

        }

        /// <summary>
        /// Selects the first box in list order whose toggle is on: it enables the toggle, stores
        /// BoxNum in SelectedNumber and posts SelectGameId with the GameId. With no toggle on,
        /// nothing changes.
        /// </summary>
        private void SetGameId()
        {
            GameResultBox box = ResultBoxes.Find(x => x.GameToggle.value == true);
            if (box == null)
            {
                return;
            }
            box.GameToggle.enabled = true;
            SelectedNumber = box.BoxNum;
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectGameId).With(box.GameId));
        }

        /// <summary>
        /// Acts only when both lists hold exactly three entries; otherwise the items keep their
        /// state. An item shows as cleared only when isClear is 1 and
        /// OrderMatchWorker.TeamOrderError is false, so a team order error shows all three as not
        /// cleared.
        /// </summary>
        public void SetOrderCondition(List<ExciteMatchCondition> conditions)
        {
            if (!ConditionItems.IsNullOrEmpty() && !conditions.IsNullOrEmpty() && ConditionItems.Count == 3 && conditions.Count == 3)
            {
                ConditionItems[0].SetCondition(!OrderMatchWorker.TeamOrderError && conditions[0].isClear == 1, conditions[0].name, 0);
                ConditionItems[1].SetCondition(!OrderMatchWorker.TeamOrderError && conditions[1].isClear == 1, conditions[1].name, 1);
                ConditionItems[2].SetCondition(!OrderMatchWorker.TeamOrderError && conditions[2].isClear == 1, conditions[2].name, 2);
            }
        }

        //連戦中のイベントモード移行時のリザルトに表示される内容の進行状況に合わせて変更
        public void ShiftEventGame(bool exciteMatch)
        {
            // Applies the medal icon visibility to every box.
            foreach(var r in ResultBoxes)
            {
                r.ShiftEventGameMode(exciteMatch);                
            }
        }
    }
}
