/*
 * Drives a results panel for a series of up to six games against one opponent. It binds child UI
 * objects by path, fills each game box from server results, then reveals the boxes with sounds and
 * tweens while lighting the difficulty star and the extra-goal stars. Start must run first,
 * because InitializeDreamMatch builds ResultBoxes and ConditionItems from the hierarchy and Start
 * then gives each box its zero-based BoxNum. Callers then pass data to SetIsWon and
 * SetExtraGoalCondition and call SetResult. Games are then revealed through SetSeriesGameResult,
 * which reveals a limited batch taken from CheckedGameList, or through the SetCollectiveGameResult
 * coroutine, which reveals all remaining games. CheckedCount, SelectedNumber and each box's
 * Checked flag hold the shared progress, and each selection is reported by SetGameId's
 * SelectGameId cue.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using UI;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>ドリームマッチ結果セット</summary>
    public class DreamMatchResult : MonoBehaviourExtends
    {
        /// <summary>ドリームマッチ 試合用リザルトBOX数</summary>
        private readonly int ResultBoxNum = 6;

        /// <summary>ドリームマッチ 試合用リザルトBOX</summary>
        public List<GameResultBox> ResultBoxes = new List<GameResultBox>();

        /// <summary>チーム母名称用ラベル</summary>
        public UILabel TeamNameLabel = null;

        /// <summary>チームの表裏</summary>
        public UILabel TeamSideLabel = null;

        /// <summary>チーム名BG</summary>
        public UISprite TeamNameBG = null;

        /// <summary>チームロゴ</summary>
        public GameObject TeamLogoPlace = null;

        /// <summary>選択されている箱</summary>
        public int SelectedNumber = 0;

        /// <summary>選択されたゲーム試合数</summary>
        public int CheckedCount = 0;

        /// <summary>選択されているゲームのデータベースID</summary>
        public int CheckedNumber = 0;

        /// <summary>難易度アイコン</summary>
        public UISprite DifficultyIcon = null;

        /// <summary>難易度アイコン画像名</summary>
        public static Dictionary<int, string> difficultIconName = new Dictionary<int, string>()
        {
            { (int)CommonDefine.LegendTeamStrongType.LTST_EASY, "UIParts_legendseries_difficulty1" },
            { (int)CommonDefine.LegendTeamStrongType.LTST_NORMAL, "UIParts_legendseries_difficulty2" },
            { (int)CommonDefine.LegendTeamStrongType.LTST_HARD, "UIParts_legendseries_difficulty3" }
        };

        /// <summary>難易度アイコンが達成された時の★</summary>
        public GameObject DifficultyStar = null;

        /// <summary>条件付き勝利数</summary>
        private readonly int ExtraGoalNum = 2;

        /// <summary>条件達成 リスト</summary>
        public List<long> CheckedGameList = new List<long>();

        /// <summary>条件付き勝利達成時のアイテム</summary>
        public List<DreamMatchExtraGoalItems> ConditionItems = new List<DreamMatchExtraGoalItems>();

        /// <summary>条件付き勝利達成時の難易度</summary>
        public List<ExciteMatchSeriesStrongInfo> strongInfo = new List<ExciteMatchSeriesStrongInfo>();

        /// <summary>試合用リザルトBOX</summary>
        [Serializable]
        public class GameResultBox
        {
            /// <summary>判定されているフラグ</summary>
            public bool Checked = false;

            /// <summary>ゲームId</summary>
            public long GameId = 0;

            /// <summary>ゲームオブジェクト</summary>
            public GameObject BoxObject = null;

            /// <summary>ゲームトグル</summary>
            public UIToggle GameToggle = null;

            /// <summary>勝ちオブジェクト</summary>
            public GameObject WinObject = null;

            /// <summary>負けオブジェクト</summary>
            public GameObject LoseObject = null;

            /// <summary>タイオブジェクト</summary>
            public GameObject DrawObject = null;

            /// <summary>開始前オブジェクト オブジェクト</summary>
            public GameObject BeforeObject = null;

            /// <summary>スコアオブジェクト</summary>
            public GameObject ScoreObject = null;

            /// <summary>メダルアイコンオブジェクト</summary>
            public GameObject MedalIconObject = null;

            /// <summary>条件付き勝利アイコンオブジェクト</summary>
            public GameObject StarIconObject = null;

            /// <summary>スコアボードラベル</summary>
            public UILabel PlaceLabel = null;

            /// <summary>得点ゲーム 得点ラベル</summary>
            public UILabel VisitorPointLabel = null;

            /// <summary>得点ゲーム 失点ラベル</summary>
            public UILabel HomePointLabel = null;

            /// <summary>試合結果</summary>
            public int Result;

            /// <summary>試合 表裏</summary>
            public int Side;

            /// <summary>本拠地 得点</summary>
            public int HomeScore = 0;

            /// <summary>遠征側 得点</summary>
            public int VisitorScore = 0;

            /// <summary>本拠地 チームID</summary>
            public long HomeTeamId = 0;

            /// <summary>本拠地 チームアイコン</summary>
            public int HomeTeamLogo = 0;

            /// <summary>遠征側 チームID</summary>
            public long VisitorTeamId = 0;

            /// <summary>遠征側 チームアイコン</summary>
            public int VisitorTeamLogo = 0;

            /// <summary>ゲームの番号</summary>
            public int BoxNum;

            /// <summary>クリア条件IDリスト</summary>
            private List<int> clearConditionIds = new List<int>();

            /// <summary>初期化</summary>
            public void InitBox()
            {
                // Returns the box to its pre-game look: the toggle is disabled and off, and the
                // condition ids are dropped. Checked is cleared so that ChangeResult will run
                // again, both scores read 0, and of the result objects only BeforeObject stays
                // visible. SetResult calls this before SetGameResult, so results from an earlier
                // call never show through.
                GameToggle.enabled = false;
                GameToggle.Set(false);
                Checked = false;
                clearConditionIds = new List<int>();
                VisitorPointLabel.text = "0";
                HomePointLabel.text = "0";
                NGUITools.SetActive(WinObject, false);
                NGUITools.SetActive(LoseObject, false);
                NGUITools.SetActive(DrawObject, false);
                NGUITools.SetActive(ScoreObject, false);
                NGUITools.SetActive(BeforeObject, true);
                NGUITools.SetActive(StarIconObject, false);
            }

            /// <summary>試合結果 エンコード</summary>
            public void SetGameResult(ExciteMatchGameResult result)
            {
                // runsScore and runsAgainst are counted from the player's side. isHomeGame decides
                // whether the player's team fills the home slots or the visitor slots, and the
                // opponent's id and logo come from ExciteMatchResultPanel's selected team.
                GameId = result.gameId;

                //本拠地試合
                if (result.isHomeGame == (int)ExciteMatchGameHomeAway.Home)
                {
                    HomeScore = result.runsScore;
                    VisitorScore = result.runsAgainst;
                    PlaceLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_HOME);
                    HomeTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                    HomeTeamLogo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon;
                    VisitorTeamId = ExciteMatchResultPanel.SelectedTeamId;
                    VisitorTeamLogo = ExciteMatchResultPanel.SelectedTeamLogo;
                }

                //遠征試合
                else
                {
                    // An away game swaps the mapping. With runsScore 5 and runsAgainst 3,
                    // HomeScore becomes 3 and VisitorScore 5. Result below is still Win, because
                    // it compares the raw runs.
                    HomeScore = result.runsAgainst;
                    VisitorScore = result.runsScore;
                    PlaceLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_VISITOR);
                    HomeTeamId = ExciteMatchResultPanel.SelectedTeamId;
                    HomeTeamLogo = ExciteMatchResultPanel.SelectedTeamLogo;
                    VisitorTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                    VisitorTeamLogo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon;
                }

                // Rebuilt on every call, so a box reused by a later SetResult never keeps
                // conditions from an earlier game.
                clearConditionIds = new List<int>();
                // The outcome depends only on the player's runs against the opponent's, whatever
                // the venue. Clear conditions are kept only on a win, so losses and draws never
                // light extra-goal stars.
                if (result.runsScore > result.runsAgainst)
                {
                    Result = (int)GameResultParam.Win;
                    if (!result.clearConditions.IsNullOrEmpty())
                    {
                        clearConditionIds.AddRange(result.clearConditions);
                    }
                }
                else if (result.runsScore < result.runsAgainst)
                {
                    Result = (int)GameResultParam.Lose;
                }
                else
                {
                    Result = (int)GameResultParam.Draw;
                }

                // The labels are filled now, but ScoreObject stays hidden until ChangeResult
                // reveals the box.
                HomePointLabel.text = HomeScore.ToString();
                VisitorPointLabel.text = VisitorScore.ToString();
            }

            /// <summary>ゲーム結果変更 遅延描画</summary>
            public List<int> ChangeResult()
            {
                // A box reveals at most once per InitBox. A second call returns null, which
                // CheckExtraGoalCondition treats like an empty list, so no sound, tween or star
                // repeats.
                if (Checked == true)
                {
                    return null;
                }
                Checked = true;

                // Enabling the toggle makes the revealed box selectable. All result objects are
                // switched off first, so exactly one of Win, Lose or Draw is shown by the switch
                // below.
                GameToggle.enabled = true;
                NGUITools.SetActive(ScoreObject, true);
                NGUITools.SetActive(BeforeObject, false);
                NGUITools.SetActive(WinObject, false);
                NGUITools.SetActive(LoseObject, false);
                NGUITools.SetActive(DrawObject, false);
                NGUITools.SetActive(StarIconObject, false);

                // Each outcome plays its own sound id. A Result outside the three enum values
                // leaves only the score visible.
                switch (Result)
                {
                    case (int)GameResultParam.Win:
                        SeHandler.Instance.Play(157);
                        NGUITools.SetActive(WinObject, true);
                        // Win tweens are gathered from the object and all its children, and each
                        // is rewound before it plays so a replay starts from the first frame.
                        var skewings = WinObject.GetComponentsInChildren<UITweener>();
                        foreach (var item in skewings)
                        {
                            item.ResetToBeginning();
                            item.PlayForward();
                        }

                        //条件達成
                        if (!clearConditionIds.IsNullOrEmpty())
                        {
                            // The star appears only when the winning game met at least one clear
                            // condition. It uses only the tweens on StarIconObject itself, not on
                            // its children.
                            NGUITools.SetActive(StarIconObject, true);
                            var StarObject = StarIconObject.GetComponents<UITweener>();
                            foreach (var item in StarObject)
                            {
                                item.ResetToBeginning();
                                item.PlayForward();
                            }
                        }
                        break;
                    case (int)GameResultParam.Lose:
                        SeHandler.Instance.Play(159);
                        NGUITools.SetActive(LoseObject, true);
                        break;
                    case (int)GameResultParam.Draw:
                        SeHandler.Instance.Play(158);
                        NGUITools.SetActive(DrawObject, true);
                        break;
                }
                // Returns the box's own list, which may be empty, so the caller can light the
                // matching extra-goal stars.
                return clearConditionIds;
            }
        }

        /// <summary>条件付き勝利達成時のアイテム</summary>
        public class DreamMatchExtraGoalItems
        {
            /// <summary>条件付き勝利 ラベル</summary>
            public UILabel GoalLabel = null;

            /// <summary>★グラフィック</summary>
            public GameObject Star = null;

            /// <summary>条件付き勝利 ID</summary>
            public int ConditionId = 0;
        }

        /// <summary>試合結果情報</summary>
        public enum GameResultParam : int
        {
            /// <summary>勝ち </summary>
            Win = 0,
            /// <summary>負け </summary>
            Lose = 1,
            /// <summary>引分 </summary>
            Draw = 2,
        }
      

        // Use this for initialization
        void Start()
        {
            // Binding has to come first: InitializeDreamMatch fills ResultBoxes from the
            // hierarchy, and only then can each box be reset and numbered.
            InitializeDreamMatch();

            int count = 0;
            foreach (GameResultBox box in ResultBoxes)
            {
                box.InitBox();
                // BoxNum is the zero-based position in the list. If a Game_i child is missing, the
                // later boxes shift down, so BoxNum need not equal i - 1. SetSeriesGameResult
                // compares it with CheckedCount, and SetGameId copies it into SelectedNumber.
                box.BoxNum = count;
                count++;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        #region Set Information
        /// <summary>試合結果情報 セット</summary>
        public void SetResult(
            ExciteMatchOpponentTeamInfo teamInfo,
            List<ExciteMatchGameResult> gameResults,
            int strong,
            int npbId)
        {
            // Resets progress for a fresh series. gameResults is read by box position, so it needs
            // at least as many entries as ResultBoxes or the indexer throws.
            CheckedCount = 0;
            SelectedNumber = 0;

            // 各試合の結果をセット
            int count = 0;
            foreach (GameResultBox box in ResultBoxes)
            {
                // Clearing onClick before adding SetGameId keeps repeated SetResult calls from
                // stacking handlers, so one click posts one SelectGameId cue.
                box.BoxObject.GetComponent<UIButton>().onClick.Clear();
                box.InitBox();
                box.SetGameResult(gameResults[count]);

                count++;
                EventDelegate.Add(box.BoxObject.GetComponent<UIButton>().onClick, SetGameId);
            }
            // InitBox turned every toggle off, so the first box is selected here and SetGameId
            // reports its game id.
            ResultBoxes[0].GameToggle.Set(true);
            SetGameId();

            TeamNameLabel.text = teamInfo.teamName;

            //チームロゴ
            if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
            {
                // A non-negative npbId selects the NPB team logo, and -1 or lower falls back to
                // the opponent's own logo id. No logo is set when TeamLogoManager does not exist.
                if (npbId > -1)
                {
                    MonoBehaviourSingleton<TeamLogoManager>.Instance.SetNpbTeamLogoWidget(TeamLogoPlace.GetComponent<UISprite>(), (Player.TeamNo)npbId);
                }
                else
                {
                    MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UISprite>(), teamInfo.teamLogo);
                }
            }

            // The background is the label's width plus 160, so it grows with the team name. It has
            // to run after the name text is assigned.
            TeamNameBG.width = TeamNameLabel.width + 160;
            // difficultIconName only holds the EASY, NORMAL and HARD keys, so any other strong
            // throws KeyNotFoundException.
            DifficultyIcon.spriteName = difficultIconName[strong];
            // First throws when strongInfo has no entry for this difficulty, so SetIsWon must
            // supply matching data before SetResult runs. The star shows only when that
            // difficulty's isWon equals Win.
            NGUITools.SetActive(DifficultyStar, strongInfo.First(s => s.strongType == strong).isWon == (int)LegendTeamResultType.Win);
        }

        /// <summary>試合結果情報 総なめ選択ゲーム結果セット</summary>
        public void SetSeriesGameResult()
        {
            //全試合をチェック済みの場合
            if (CheckedCount == ResultBoxes.Count)
            {
                // When every box is already revealed, the call only reselects the box whose GameId
                // matches ScoreBoardWorker.OpenGameId. Find returns null if no box has that id.
                var selectedBox = ResultBoxes.Find(x => x.GameId == ScoreBoardWorker.OpenGameId);
                selectedBox.GameToggle.Set(true);
                SetGameId();
                return;
            }


            //ゲーム数分画面描画
            int ployCount = 0;
            // Reveals unchecked boxes whose game id is in CheckedGameList, in list order, and
            // stops once ployCount reaches CheckedNumber. Example: with CheckedNumber 2 and the
            // first two boxes listed, boxes 0 and 1 are revealed and the loop stops. With
            // CheckedNumber 0, it stops at the first unchecked box that is not listed.
            foreach (GameResultBox box in ResultBoxes)
            {
                // Toggles are cleared as the loop goes, so boxes after the break point keep their
                // toggle state.
                box.GameToggle.Set(false);
                // Boxes that are already revealed are skipped before the limit check, so they
                // never end the loop.
                if (box.Checked == true)
                {
                    continue;
                }

                if (CheckedGameList.Contains(box.GameId))
                {
                    CheckExtraGoalCondition(box.ChangeResult());
                    ployCount++;
                }

                //達成試合まで再生
                if (ployCount == CheckedNumber)
                {
                    break;
                }
            }

            // CheckedCount grows by the number of boxes revealed in this call; continuing the
            // example, it becomes 2.
            CheckedCount += ployCount;
            var checkBoxes = ResultBoxes.FindAll(x => x.Checked == false);

            // The end cue is posted only when this call revealed something and left no box
            // unchecked, so a call that reveals nothing never posts it. FindAll returns an empty
            // list when nothing matches.
            if ((ployCount != 0) && (checkBoxes == null || checkBoxes.Count <= 0))
            {
                CheckedCount = ResultBoxes.Count;
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckDreamMatchGame));
            }

            // The next box selected is the unchecked one whose BoxNum equals CheckedCount, which
            // relies on reveals happening in box order; in the example that is box 2. Once
            // everything is revealed, the last box is selected instead.
            if (CheckedCount < ResultBoxes.Count)
            {
                var clickBox = checkBoxes.Find(x => x.BoxNum == CheckedCount);
                clickBox.GameToggle.Set(true);
            }
            else
            {
                ResultBoxes[CheckedCount - 1].GameToggle.Set(true);
            }
            // Reports whichever box now has its toggle on.
            SetGameId();
        }

        /// <summary>試合結果情報 一括選択ゲーム結果セット</summary>
        public IEnumerator SetCollectiveGameResult()
        {
            // win and lose count only the boxes revealed in this run. Draws count toward neither,
            // and neither do boxes revealed earlier.
            int win = 0;
            int lose = 0;

            //ゲーム数分画面描画
            foreach (GameResultBox box in ResultBoxes)
            {
                if (box.Checked == true)
                {
                    continue;
                }
                // Each remaining box is switched on as it is revealed. SetGameId at the end
                // reports the first box whose toggle value is true.
                box.GameToggle.value = true;

                if (box.Result == (int)GameResultParam.Win)
                {
                    win++;
                }

                else if (box.Result == (int)GameResultParam.Lose)
                {
                    lose++;
                }

                // ChangeResult sets Checked, so a later run of this coroutine or of
                // SetSeriesGameResult skips these boxes.
                CheckExtraGoalCondition(box.ChangeResult());
                CheckedCount++;

                // Each revealed game id is added once to the shared ConfirmedExciteMatchGameList,
                // even if the coroutine runs again.
                if (!ScoreBoardWorker.cacheCollection.ConfirmedExciteMatchGameList.Contains(box.GameId))
                {
                    ScoreBoardWorker.cacheCollection.ConfirmedExciteMatchGameList.Add(box.GameId);
                }
                // Waits 0.3 seconds between boxes so that each reveal's sound and tweens play in
                // turn; six boxes take about 1.8 seconds.
                yield return new WaitForSeconds(0.3f);
            }
            // Example: revealed results Win, Lose, Draw, Win, Win, Lose give win 3 and lose 2, so
            // the difficulty star is lit and tweened, unless SetResult already showed it.
            if (win > lose && !DifficultyStar.activeSelf)
            {
                NGUITools.SetActive(DifficultyStar, true);
                var skewings = DifficultyStar.GetComponents<UITweener>();
                foreach (var item in skewings)
                {
                    item.ResetToBeginning();
                    item.PlayForward();
                }
            }

            SetGameId();
            // InputGuard(false) is called only after every box is revealed. The coroutine then
            // waits on the OpenNPBMatch cue before it posts EndCheckDreamMatchGame.
            WindowManager.InputGuard(false);
            yield return PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.EndCheckDreamMatchGame));
        }

        /// <summary>ゲームID セット</summary>
        private void SetGameId()
        {
            // Uses the first box whose toggle is on. When none is on, it returns without changing
            // SelectedNumber or posting the SelectGameId cue.
            var checkedBox = ResultBoxes.Find(x => x.GameToggle.value);
            if (checkedBox == null)
            {
                return;
            }

            // Enables the toggle even on a box that is not revealed yet, since InitBox disabled
            // it, so the selected box stays interactive.
            checkedBox.GameToggle.enabled = true;
            SelectedNumber = checkedBox.BoxNum;
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectGameId).With(checkedBox.GameId));
        }

        /// <summary>試合の達成条件をチェック</summary>
        private void CheckExtraGoalCondition(List<int> clearConditions)
        {
            // Accepts null or empty lists, which ChangeResult returns for boxes already revealed
            // and for games that met no condition.
            if (!clearConditions.IsNullOrEmpty())
            {
                foreach (var item in clearConditions)
                {
                    int cond = item;
                    // Only items with this condition id whose star is still off are lit. Stars
                    // already lit by SetExtraGoalCondition or an earlier game keep their state and
                    // do not replay their tweens, and a repeated id in the list is skipped the
                    // same way.
                    var targetConditionItems = ConditionItems.Where(c => c.ConditionId == cond).Where(c => !c.Star.activeSelf);
                    foreach (var c in targetConditionItems)
                    {
                        NGUITools.SetActive(c.Star, true);
                        var skewings = c.Star.GetComponents<UITweener>();
                        foreach (var skw in skewings)
                        {
                            skw.ResetToBeginning();
                            skw.PlayForward();
                        }
                    }
                }
            }
        }

        /// <summary>条件付き勝利条件 セット</summary>
        public void SetExtraGoalCondition(List<ExciteMatchSeriesCondition> conditions)
        {
            // Pairs conditions and ConditionItems by index up to the shorter list. Extra
            // conditions are ignored, and extra items keep their previous text, star and id.
            for (int i = 0; i < conditions.Count && i < ConditionItems.Count; ++i)
            {
                // The star starts lit only for conditions already cleared; CheckExtraGoalCondition
                // can light the others as games are revealed.
                NGUITools.SetActive(ConditionItems[i].Star, conditions[i].isClear == (int)LegendTeamResultType.Win);
                ConditionItems[i].GoalLabel.text = GetConditionString(conditions[i]);
                ConditionItems[i].GoalLabel.NoLocalize();
                // ConditionId is what CheckExtraGoalCondition matches against the clear-condition
                // ids returned by ChangeResult.
                ConditionItems[i].ConditionId = conditions[i].checkId;
            }
        }

        /// <summary>勝ち判定 セット</summary>
        public void SetIsWon(List<ExciteMatchSeriesStrongInfo> strong)
        {
            // Stores the given list itself. SetResult looks up the current difficulty in it, so
            // this call has to come first.
            strongInfo = strong;
        }


        /// <summary>ドリームマッチ</summary>
        private void InitializeDreamMatch()
        {
            // Looks up UI parts by child path under this object. A reference is assigned only when
            // both its path and its component are found, so a missing child leaves the field as it
            // was.
            GameObject obj;
            #region game name
            if ((obj = UnityExtention.FindChildPath(gameObject, "Label_Game_Name")) != null)
            {
                UILabel label;
                if ((label = obj.GetComponent<UILabel>()) != null)
                {
                    label.text = GetText(TextId.EXCITE_DREAM_MATCH);
                    label.NoLocalize();
                }
            }
            #endregion game name

            #region infomation
            GameObject infoObj;
            if ((obj = UnityExtention.FindChildPath(gameObject, "Panel_Information")) != null)
            {
                infoObj = obj;

                UILabel label;
                // The team name label, side label, name background and logo holder under
                // Panel_Information are the targets that SetResult writes to.
                if ((obj = UnityExtention.FindChildPath(infoObj, "Label_Team_Name")) != null)
                {
                    if ((label = obj.GetComponent<UILabel>()) != null)
                    {
                        TeamNameLabel = label;
                    }
                }

                if ((obj = UnityExtention.FindChildPath(infoObj, "Label_Home")) != null)
                {
                    if ((label = obj.GetComponent<UILabel>()) != null)
                    {
                        TeamSideLabel = label;
                    }
                }

                UISprite sprite;
                if ((obj = UnityExtention.FindChildPath(infoObj, "Text_BG")) != null)
                {
                    if ((sprite = obj.GetComponent<UISprite>()) != null)
                    {
                        TeamNameBG = sprite;
                    }
                }

                if ((obj = UnityExtention.FindChildPath(infoObj, "Team_Logo")) != null)
                {
                    TeamLogoPlace = obj;
                }

                #region グランドスラム
                GameObject slamObj;
                // The ExtraGoal group holds the difficulty icon and star, plus ExtraGoalNum
                // condition sets, named Set_ExtraGoal_1 and Set_ExtraGoal_2 for the value 2.
                if ((obj = UnityExtention.FindChildPath(infoObj, "ExtraGoal")) != null)
                {
                    slamObj = obj;
                    //難易度
                    if ((obj = UnityExtention.FindChildPath(slamObj, "Set_Difficulty/Difficulty_Icon")) != null)
                    {
                        // DifficultyIcon gets its sprite in SetResult. DifficultyStar is shown by
                        // SetResult and SetCollectiveGameResult.
                        if ((sprite = obj.GetComponent<UISprite>()) != null)
                        {
                            DifficultyIcon = sprite;
                        }
                    }

                    if ((obj = UnityExtention.FindChildPath(slamObj, "Set_Difficulty/Star")) != null)
                    {
                        DifficultyStar = obj;
                    }

                    //条件付き勝利
                    for (int i = 1; i <= ExtraGoalNum; i++)
                    {
                        // An item is added for each set even when its children are missing, so
                        // ConditionItems can hold items whose Star or GoalLabel is null.
                        DreamMatchExtraGoalItems conditionInfo = new DreamMatchExtraGoalItems();
                        if ((obj = UnityExtention.FindChildPath(slamObj, "Set_ExtraGoal_" + i + "/Star")) != null)
                        {
                            conditionInfo.Star = obj;
                        }

                        // The blank star is switched on for each set that has one. The Star lit
                        // later by SetExtraGoalCondition or CheckExtraGoalCondition is a separate
                        // object.
                        if ((obj = UnityExtention.FindChildPath(slamObj, "Set_ExtraGoal_" + i + "/Star_Blank")) != null)
                        {
                            NGUITools.SetActive(obj, true);
                        }

                        if ((obj = UnityExtention.FindChildPath(slamObj, "Set_ExtraGoal_" + i + "/Label_ExtraGoal")) != null)
                        {
                            if ((label = obj.GetComponent<UILabel>()) != null)
                            {
                                conditionInfo.GoalLabel = label;
                            }
                        }
                        ConditionItems.Add(conditionInfo);
                    }
                }
                #endregion グランドスラム
            }
            #endregion infomation

            #region 試合
            GameObject scheduleObj;
            if ((obj = UnityExtention.FindChildPath(gameObject, "Schedule")) != null)
            {
                scheduleObj = obj;

                // Looks for Game_1 to Game_6 under Schedule. A box is added only when its Game_i
                // object exists, so ResultBoxes can hold fewer than ResultBoxNum entries.
                for (int i = 1; i <= ResultBoxNum; i++)
                {
                    GameResultBox result = new GameResultBox();

                    GameObject resultBoxObject;
                    if ((resultBoxObject = UnityExtention.FindChildPath(scheduleObj, "Game_" + i)) != null)
                    {
                        result.BoxObject = resultBoxObject;

                        UIToggle toggle;
                        if ((toggle = resultBoxObject.GetComponent<UIToggle>()) != null)
                        {
                            result.GameToggle = toggle;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Result/Win")) != null)
                        {
                            result.WinObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Result/Lose")) != null)
                        {
                            result.LoseObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Result/Draw")) != null)
                        {
                            result.DrawObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Before_Game")) != null)
                        {
                            result.BeforeObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Score")) != null)
                        {
                            result.ScoreObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Result/Win/Icon")) != null)
                        {
                            result.MedalIconObject = obj;
                        }

                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Star")) != null)
                        {
                            // Hidden from the start, so no condition star shows before a box is
                            // revealed.
                            result.StarIconObject = obj;
                            NGUITools.SetActive(result.StarIconObject, false);
                        }

                        UILabel label;
                        // PlaceLabel sits under Before_Game, so the home or away text is visible
                        // only until ChangeResult hides BeforeObject.
                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Before_Game/Label_Place")) != null)
                        {
                            if ((label = obj.GetComponent<UILabel>()) != null)
                            {
                                result.PlaceLabel = label;
                            }
                        }

                        UILabel visitorPointLabel;
                        // Label_Score_1 holds the visitor score and Label_Score_2 the home score;
                        // SetGameResult fills them through these fields.
                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Score/Label_Score_1")) != null)
                        {
                            if ((visitorPointLabel = obj.GetComponent<UILabel>()) != null)
                            {
                                result.VisitorPointLabel = visitorPointLabel;
                            }
                        }

                        UILabel homePointLabel;
                        if ((obj = UnityExtention.FindChildPath(resultBoxObject, "Score/Label_Score_2")) != null)
                        {
                            if ((homePointLabel = obj.GetComponent<UILabel>()) != null)
                            {
                                result.HomePointLabel = homePointLabel;
                            }
                        }
                        ResultBoxes.Add(result);
                    }
                }
            }
            #endregion

        }

        /// <summary>条件の文字列</summary>
        public string GetConditionString(ExciteMatchSeriesCondition cond)
        {
            // Builds a condition label from two localized parts: a difficulty line, followed by a
            // line specific to the condition.
            var texts = string.Empty;
            var strongType = string.Empty;
            // The three difficulty types map in order to the NORMAL, STRONG and STRONGEST level
            // texts. An unknown type leaves the difficulty name empty.
            switch ((CommonDefine.LegendTeamStrongType)cond.strongType)
            {
                case CommonDefine.LegendTeamStrongType.LTST_EASY:
                    strongType = GetText(TextId.EXCITE_DREAM_MATCH_LEVEL_NORMAL);
                    break;
                case CommonDefine.LegendTeamStrongType.LTST_NORMAL:
                    strongType = GetText(TextId.EXCITE_DREAM_MATCH_LEVEL_STRONG);
                    break;
                case CommonDefine.LegendTeamStrongType.LTST_HARD:
                    strongType = GetText(TextId.EXCITE_DREAM_MATCH_LEVEL_STRONGEST);
                    break;
            }

            // TrophyGolden1 receives the difficulty name. TrophyRaw receives "以上" only when range
            // equals SeriesConditionRangePrefix.Over, and otherwise stays empty.
            texts += GetText(TextId.EXCITE_DREAM_MATCH_LEVEL,
                    new Dictionary<TextWildCard, string> { { TextWildCard.TrophyGolden1, strongType }, { TextWildCard.TrophyRaw, cond.range == (int)SeriesConditionRangePrefix.Over ? "以上" : String.Empty } });

            // Most conditions insert conditionNum through TrophyRawNoSelect. The pinch, complete
            // game, shutout, no-hitter and fielded-balls texts take no number, and an unlisted
            // condition appends nothing. Example: HARD, range Over, LTCC_SCORE and conditionNum 5
            // give the STRONGEST level text with the suffix, followed by the score text filled
            // with "5".
            switch ((CommonDefine.LegendTeamClearCondition)cond.clearCondition)
            {
                case CommonDefine.LegendTeamClearCondition.LTCC_SCORE:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_SCORE,
                        new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_CONCEDE:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_CONCEDE,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_DIFFERENCE:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_GOAL_DIFFERENCE,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_ATTACK_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_HITS,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_RBI_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_RBI,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_STEAL_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_BASE_STEALING,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_ATTACK_HOMERUN_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_HR,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_FINE_PLAY_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_FINE_PLAY,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_BUNT_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_BUNT,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_HITTINGSTREAK_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_HITTING_STREAK,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_ATTACK_MOUDARD_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_MOUDA_AWARD,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_PINCH_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_PINCH_HITTING);
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_TAKEOUT_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_SACRIFICE_FLY,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_DOUBLE_PLAY_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_DOUBLE_PLAY,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_ERROR_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_ERRORS,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_STRIKEOUT_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_STRIKEOUT,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_COMPLETE:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_COMPLETE_GAME);
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_SHUTOUT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_SHUTOUT);
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_NO_HITTER:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_NO_HITTER);
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_HOMERUN_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_HR_ALLOWED,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_STEAL_LOST_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_STOLEN_BASE,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_SAME_STRIKEOUT_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_STRIKEOUT_STREAK,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_WALK_COUNT:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_BB,
                            new Dictionary<TextWildCard, string> { { TextWildCard.TrophyRawNoSelect, cond.conditionNum.ToString() } });
                    break;

                case CommonDefine.LegendTeamClearCondition.LTCC_FIELDED_BALLS:
                    texts += GetText(TextId.EXCITE_DREAM_MATCH_CONDITION_NO_3B);
                    break;
            }

            return texts;
        }
        #endregion Set Information
    }
}
