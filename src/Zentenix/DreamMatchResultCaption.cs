/*
 * Shows the summary at the end of a dream match: the win, loss and draw totals, the pennants and
 * YP earned, and the team logo. It plays opening and closing tween sets chosen by the overall
 * result. Start first binds UI references from the child hierarchy and then hooks up the two
 * buttons. A caller must feed SetResultCaption before AppearResult so that the outcome-specific
 * tweens are known. Either button disables both buttons, plays the close tweens, and then shows
 * reward-achievement events one after another from nowGetRewardConditionList, each event's close
 * chaining to the next until the list is empty.
 */
namespace Zentenix
{
    using ProtocolService;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class DreamMatchResultCaption : MonoBehaviourExtends
    {
        public GameObject TeamLogoPlace; // チームロゴ

        public UILabel ResultLabel; // 総合結果
        public UILabel RewardLabel; // 獲得ペナント数
        public UILabel IncomeLabel; // 獲得YP

        public UIButton ToDreamMatchButton;
        public UIButton CloseButton;

        /// <summary>
        /// InitializeDreamMatch overwrites each of these arrays with the UIPlayTween components
        /// found on the matching Control child; an array keeps its Inspector value when that child
        /// is absent.
        /// </summary>
        public UIPlayTween[] OpenTweens;
        public UIPlayTween[] WinOpenTweens;
        public UIPlayTween[] LoseOpenTweens;
        public UIPlayTween[] DrawOpenTweens;
        public UIPlayTween[] WinCloseTweens;
        public UIPlayTween[] LoseCloseTweens;
        public UIPlayTween[] DrawCloseTweens;

        // 演出制御
        private AppUIEventPlayer rewardPlayer;
        /// <summary>
        /// Created once in InitializeDreamMatch and handed to every reward event player, so reward
        /// events rely on Start having run.
        /// </summary>
        private AppUIControl uiControl;

        // 現在取れるペナント数
        private int medalNum;

        /// <summary>
        /// Condition values still to announce; OpenEventPlayer consumes them front to back,
        /// removing each one as its event opens.
        /// </summary>
        public List<int> nowGetRewardConditionList = new List<int>();

        // ドリームマッチ結果
        private DreamMatchResult.GameResultParam battleResult;

        // 演出用
        private readonly int SerifId = 23002;
        private readonly string EventAssetName = "EV_EVENT_ACHIEVEMENT_REWARD";

        private void Start()
        {
            // 構築プロパティ
            this.InitializeDreamMatch();

            EventDelegate.Add(CloseButton.onClick, () =>
            {
                // Both buttons are disabled together so a second press cannot start the close
                // tweens and the reward event chain again; AppearResult enables them again.
                CloseButton.isEnabled = false;
                ToDreamMatchButton.isEnabled = false;
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(1);
                }
                CloseTween();
            });

            EventDelegate.Add(ToDreamMatchButton.onClick, () =>
            {
                CloseButton.isEnabled = false;
                ToDreamMatchButton.isEnabled = false;
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(0);
                }
                CloseTween();

                // ドリームマッチTOPへ
                this.PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SkipDreamMatchResult));
            });
        }

        private void Update()
        {
        }

        /// <summary>
        /// Plays the shared open tweens and then the set for battleResult, which SetResultCaption
        /// must assign first; otherwise the field keeps its default value and the matching set, if
        /// any, plays. ResetToBeginning before Play(true) restarts each tween from its start, so
        /// calling this again replays the entrance.
        /// </summary>
        public void AppearResult()
        {
            CloseButton.isEnabled = true;
            ToDreamMatchButton.isEnabled = true;

            foreach (UIPlayTween anime in OpenTweens)
            {
                anime.ResetToBeginning();
                anime.Play(true);
            }

            switch (battleResult)
            {
                case DreamMatchResult.GameResultParam.Win:
                    foreach (UIPlayTween anime in WinOpenTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
                case DreamMatchResult.GameResultParam.Lose:
                    foreach (UIPlayTween anime in LoseOpenTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
                case DreamMatchResult.GameResultParam.Draw:
                    foreach (UIPlayTween anime in DrawOpenTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
            }

            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(135);
            }
        }

        /// <summary>
        /// Fills the labels from the server result, derives the overall outcome and remembers the
        /// pennant count.
        /// </summary>
        public void SetResultCaption(Zentenix.ProtocolService.Param.ExciteMatchResult result)
        {
            // The three counts are set as wildcards before the total-score text is fetched.
            SetWildCard(TextWildCard.DreamMatchResultWinNum, result.winNum.ToString());
            SetWildCard(TextWildCard.DreamMatchResultLoseNum, result.loseNum.ToString());
            SetWildCard(TextWildCard.DreamMatchResultDrawNum, result.drawNum.ToString());
            ResultLabel.text = GetText(TextId.MAIN_MAINMENU_TOTAL_SCORE_WC);

            // Draws never decide the outcome; only wins are weighed against losses. For example, 3
            // wins, 2 losses and 1 draw give Win, while 2 wins, 2 losses and 5 draws give Draw.
            if (result.winNum > result.loseNum)
            {
                battleResult = DreamMatchResult.GameResultParam.Win;
            }
            else if (result.winNum < result.loseNum)
            {
                battleResult = DreamMatchResult.GameResultParam.Lose;
            }
            else
            {
                battleResult = DreamMatchResult.GameResultParam.Draw;
            }

            // The pennant and YP labels are optional; a missing label is skipped rather than
            // written.
            if (RewardLabel != null)
            {
                RewardLabel.text = GetText(TextId.EXCITE_GET_MEDAL_BEELINE_WC,
                                       new Dictionary<TextWildCard, string>{ { TextWildCard.NUMBER, result.medalNum.ToString() } });

            }

            if (IncomeLabel != null)
            {
                IncomeLabel.text = GetText(TextId.COMM_GET_YP_WC,
                                       new Dictionary<TextWildCard, string>{ { TextWildCard.MONEY_YP, result.yp.ToString() } });
            }

            medalNum = result.medalNum;

            // チームロゴ
            if (TeamLogoManager.IsExist)
            {
                // Drawn only when the logo manager exists; the icon comes from the player's own
                // team info in ApplicationModel, not from the result.
                TeamLogoManager.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(), MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamIcon);
            }
        }

        /// <summary>
        /// Starts the close tweens for battleResult and calls OpenEventPlayer immediately after
        /// starting them; the reward chain begins without waiting for the tweens to end.
        /// </summary>
        private void CloseTween()
        {
            switch (battleResult)
            {
                case DreamMatchResult.GameResultParam.Win:
                    foreach (UIPlayTween anime in WinCloseTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
                case DreamMatchResult.GameResultParam.Lose:
                    foreach (UIPlayTween anime in LoseCloseTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
                case DreamMatchResult.GameResultParam.Draw:
                    foreach (UIPlayTween anime in DrawCloseTweens)
                    {
                        anime.ResetToBeginning();
                        anime.Play(true);
                    }
                    break;
            }

            OpenEventPlayer();
        }

        /// <summary>
        /// Shows one reward event for the first pending condition and removes that entry.
        /// onCloseStart leads back here, so the events appear one at a time until the list is
        /// empty. With [5, 10], 5 is shown and removed; closing it shows 10; closing that finds the
        /// list empty and stops. With duplicates such as [5, 5], Remove drops the first 5 and the
        /// second one is shown next.
        /// </summary>
        private void OpenEventPlayer()
        {
            if (nowGetRewardConditionList.IsNullOrEmpty() == false)
            {
                int nowCondition = nowGetRewardConditionList.First();
                rewardPlayer = new AppUIEventPlayer(uiControl, MonoBehaviourSingleton<ApplicationModel>.Instance.prefabSimpleEventPlayer);
                // The fourth entry of the parameter array is the achievement caption, with the
                // condition value filled in as its number.
                object[] param = new object[] { SerifId, null, EventAssetName, GetText(TextId.EXCITE_DREAM_MATCH_ACHIEVED_CAPTION,
                        new Dictionary<TextWildCard, string> {{TextWildCard.NUMBER, nowCondition.ToString()}}) };
                rewardPlayer.onCloseStart += OnCloseEvent;

                rewardPlayer.Open(param);
                nowGetRewardConditionList.Remove(nowCondition);
            }
        }

        /// <summary>
        /// Disposes the finished player before opening the next one, so rewardPlayer holds at most
        /// one live player at a time.
        /// </summary>
        private void OnCloseEvent( object sender, object args )
        {
            if (rewardPlayer != null)
            {
                rewardPlayer.Dispose();
                rewardPlayer = null;
            }

            OpenEventPlayer();
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so entries removed by OpenEventPlayer also
        /// disappear from the caller's list.
        /// </summary>
        public List<int> SetNowRewardCondition 
        {
            set
            {
                nowGetRewardConditionList = value;
            }
        }

        /// <summary>
        /// Looks up each UI part by child path and overwrites a field only when both the child and
        /// its component are found, so Inspector values survive a missing part.
        /// </summary>
        private void InitializeDreamMatch()
        {
            GameObject control;
            if (null != (control = UnityExtention.FindChildPath( this.gameObject, "Control" )))
            {
                GameObject go;

                if (null != (go = UnityExtention.FindChildPath( control, "Button_Open" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.OpenTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Win_Play" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.WinOpenTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Win_Close" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.WinCloseTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Lose_Play" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.LoseOpenTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Lose_Close" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.LoseCloseTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Draw_Play" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.DrawOpenTweens = anime;
                    }
                }
                if (null != (go = UnityExtention.FindChildPath( control, "Button_Draw_Close" )))
                {
                    UIPlayTween[] anime;
                    if (null != (anime = go.GetComponents<UIPlayTween>()))
                    {
                        this.DrawCloseTweens = anime;
                    }
                }

                UIPanel panel;
                if (null != (panel = control.GetComponent<UIPanel>()))
                {
                    // The Control panel starts fully transparent.
                    panel.alpha = 0;
                }
            }
            GameObject totalResult;
            if (null != (totalResult = UnityExtention.FindChildPath( this.gameObject, "Dreammatch_TotalResult" )))
            {
                GameObject temp;
                GameObject go = totalResult;
                //「やめる」ボタン
                if (null != (temp = UnityExtention.FindChildPath(go, "Button_Close")))
                {
                    UIButton button;
                    if (null != (button = temp.GetComponent<UIButton>()))
                    {
                        this.CloseButton = button;
                    }

                    // temp is reused for the label search; the button found above is already
                    // stored in its field.
                    if (null != (temp = UnityExtention.FindChildPath(temp, "parent/Label")))
                    {
                        UILabel text;
                        if (null != (text = temp.GetComponent<UILabel>()))
                        {
                            text.text = GetText(TextId.COMM_CLOSE);
                            text.NoLocalize();
                        }
                    }
                }
                //「続ける」ボタン
                if (null != (temp = UnityExtention.FindChildPath(go, "Button_To_DreamMatch")))
                {
                    UIButton button;
                    if (null != (button = temp.GetComponent<UIButton>()))
                    {
                        this.ToDreamMatchButton = button;
                    }

                    if (null != (temp = UnityExtention.FindChildPath(temp, "parent/Label")))
                    {
                        UILabel text;
                        if (null != (text = temp.GetComponent<UILabel>()))
                        {
                            text.text = GetText(TextId.EXCITE_DREAM_MATCH_RESULT_TO_DREAM_MATCH_TOP);
                            text.NoLocalize();
                        }
                    }
                }
                // ロゴ
                if (null != (temp = UnityExtention.FindChildPath(go, "Team_Logo")))
                {
                    this.TeamLogoPlace = temp;
                }
                // 総合結果ラベル
                if (null != (temp = UnityExtention.FindChildPath(go, "Game_Result/Label_Result")))
                {
                    UILabel label;
                    if (null != (label = temp.GetComponent<UILabel>()))
                    {
                        this.ResultLabel = label;
                    }
                }
                // ペナント獲得数ラベル
                if (null != (temp = UnityExtention.FindChildPath(go, "Game_Result/Label_Medal")))
                {
                    UILabel label;
                    if (null != (label = temp.GetComponent<UILabel>()))
                    {
                        this.RewardLabel = label;
                    }
                }
                // 報酬金額ラベル
                if (null != (temp = UnityExtention.FindChildPath(go, "Game_Result/Label_YP")))
                {
                    UILabel label;
                    if (null != (label = temp.GetComponent<UILabel>()))
                    {
                        this.IncomeLabel = label;
                    }
                }
            }

            // Created only on the first call, so a repeated initialisation keeps the same control.
            if (uiControl == null)
            {
                uiControl = new AppUIControl(this.gameObject);
            }
        }

        /// <summary>
        /// 個人成績から貰えるサブ報酬の取得条件受取用クラス
        /// </summary>
        public class MatchResultReceiver
        {
            public int win;
            public int lose;
            public int draw;
            public int medal;

            public MatchResultReceiver( int w, int l, int d, int m )
            {
                win = w;
                lose = l;
                draw = d;
                medal = m;
            }
        }
    }
}
