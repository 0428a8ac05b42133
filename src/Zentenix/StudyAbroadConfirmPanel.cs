/*
 * Shows a confirmation panel for sending one selected player off to train, driven by cues on the
 * StudyAbroad stream. The first MainPanelOpen cue supplies the shared StudyAbroadInfo.
 * ConfirmPanelOpen fills the panel from it (mini card, position cap, gain ranges, explosion rate,
 * price, term, return date) and opens it after a short delay. The decide button sends starting
 * members (other than GvG-only ones) to the immediate-completion flow. Every other player goes to
 * StudyAbroadCheck, which blocks input and checks YP, remaining days and enable count before
 * posting StudyAbroadStart. ClosePanel, reached through the end cues, re-enables input.
 */
using Debug = UnityEngine.Debug;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

using Zentenix.StudyAbroad;

/// <summary>
/// 出稽古確認書パネル(選手選択)
/// </summary>
//-----------------------------------------
namespace Zentenix
{
    public class StudyAbroadConfirmPanel : UIElement, ICueReceiver<StudyAbroadCue>
    {
        /// <summary>
        /// Widgets assigned in the inspector; MinParam, MaxParam and ParamAreas are indexed in
        /// parallel by the position of each entry in playerUpParam.
        /// </summary>
        [System.Serializable]
        public class SelectPlayer
        {
            public GameObject   CardArea;
            public GameObject   FielderCap;
            public GameObject   PitcherCap;
            public UILabel[]    MinParam;
            public UILabel[]    MaxParam;
            public List<GameObject>  ParamAreas;
            public UILabel      Percent;
            public UILabel      YPLabel;
            public UISlider     ProgressBar;
            public PlayerParameterDrawer ParamDrawer;
            public UISprite     Logo;
            public UILabel      LeagueName;
            /// <summary>
            /// Three term markers: index 0 is shown for a 3-day stay, 1 for 7 days, 2 for any other
            /// length.
            /// </summary>
            public GameObject[] Terms;
            public UILabel      Schedule;
        }

        [System.Serializable]
        public class Buttons
        {
            public UIButton ReturnButton;
            public UIButton DecideButton;
        }

        public SelectPlayer player;
        /// <summary>
        /// Prefab cloned into CardArea by PanelSet, and also handed on unchanged in the
        /// immediate-completion data.
        /// </summary>
        public GameObject   miniCard;
        public Buttons      buttons;

        /// <summary>
        /// Captured from the first MainPanelOpen cue and never replaced; PanelSet and the button
        /// handlers dereference it, so that cue must arrive before ConfirmPanelOpen or a button
        /// press.
        /// </summary>
        private StudyAbroadInfo StudyAbroad = null;

        // コールバックテーブル
        //-----------------------------------------
        private Cue.CallBackTable<StudyAbroadCue> callBackTable = null;
        /// <summary>
        /// The table is built lazily on the first cue and maps the four handled cue ids to their
        /// handlers.
        /// </summary>
        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (null == callBackTable)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
                {
                    {StudyAbroadCue.Id.MainPanelOpen, OnReceivedCue_InfoSet},
                    {StudyAbroadCue.Id.ConfirmPanelOpen, OnReceivedCue_ConfirmPanelOpen},
                    {StudyAbroadCue.Id.StudyAbroadEnd, OnReceivedCue_ConfirmPanelClose},
                    {StudyAbroadCue.Id.StudyAbroadStartingMemberImmediateEnd, OnReceivedCue_ConfirmPanelCloseOnly},
                };
            }
            callBackTable.Execute(cue);
        }
        //-----------------------------------------

        // Use this for initialization
        //-----------------------------------------
        protected void Start()
        {
            // OnDestroy removes this registration, so a destroyed panel stops receiving cues.
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
            // Both buttons share OnButtonClick, which tells them apart through UIButton.current.
            UIButtonDelegater.DelegateAddAll(OnButtonClick,
                buttons.ReturnButton,
                buttons.DecideButton
                );
        }
        //-----------------------------------------
        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            miniCard = null;
            base.OnDestroy();
        }
        private void OnReceivedCue_InfoSet(StudyAbroadCue cue)
        {
            // First value wins; later MainPanelOpen cues keep the already captured info.
            if (StudyAbroad == null)
            {
                StudyAbroad = (StudyAbroadInfo)cue.parameter;
            }
        }

        private void OnReceivedCue_ConfirmPanelOpen(StudyAbroadCue cue)
        {
            // The contents are filled immediately, so they are ready when CoOpen opens the panel
            // 0.3 seconds later.
            PanelSet();
            StartCoroutine(CoOpen());
        }

        private IEnumerator CoOpen()
        {
            yield return new WaitForSeconds(0.3f);

            SeHandler.Instance.Play((int)SeIndex.CATEGORY_ID.OP0000_BUTTON_START);  //出稽古開始SE
            Open();
        }

        private void OnReceivedCue_ConfirmPanelClose(StudyAbroadCue cue)
        {
            // The end cue carries a PlayerInfo, which is forwarded with MainPanelResetOpen so the
            // main panel can reopen for that player.
            PlayerInfo player = (PlayerInfo)cue.parameter;
            ClosePanel();
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelResetOpen).With(player));
        }

        private void OnReceivedCue_ConfirmPanelCloseOnly(StudyAbroadCue cue)
        {
            // Closes without notifying the main panel, unlike the StudyAbroadEnd handler.
            ClosePanel();
        }

        public void ClosePanel()
        {
            // Restores the input that StudyAbroadCheck disabled.
            Basic.AllowInput = true;
            Close();
        }

        private void PanelSet()
        {
            // 前パネルのプレイヤーをクリア
            //--------------------------------
            int childCount = player.CardArea.gameObject.transform.childCount;
            for (int i =0; i < childCount; i++)
            {
                Transform childObj = player.CardArea.gameObject.transform.GetChild(i);
                if(childObj.name != "Label"){
                    Destroy(childObj.gameObject);
                }
            }
            // プレイヤー情報
            //--------------------------------
            GameObject cardObj = AddChild(player.CardArea, miniCard);
            MiniCardDrawer mini = cardObj.GetComponent<MiniCardDrawer>();
            // The card on this panel cannot be dragged; it only reacts to double taps.
            mini.EnableDragAndDrop = false;
            mini.SetPlayerInfo(this.StudyAbroad.selectPlayer);
            mini.OnDoubleClickAction = (target) => {
                // ダブルタップで大図鑑表示
                PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.PlayerBigCardInfo).With(this.StudyAbroad.selectPlayer));
            };
            // ポジション帽子アイコン
            //--------------------------------
            if (this.StudyAbroad.selectPlayer.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER)
            {
                // A batter shows the fielder cap; any other player type shows the pitcher cap.
                player.FielderCap.SetActive(true);
                player.PitcherCap.SetActive(false);
            }
            else
            {
                player.PitcherCap.SetActive(true);
                player.FielderCap.SetActive(false);
            }
            // Parameter
            //--------------------------------
            PlayerListItemProperty property = new PlayerListItemProperty(this.StudyAbroad.selectPlayer);
            player.ParamDrawer.SetProperty(property);
            NGUITools.SetActive(player.ParamDrawer.ValueArea, true);

            // 出稽古情報
            //--------------------------------
            player.LeagueName.text = this.StudyAbroad.selectAbroadPlaceSpec.LeagueName;
            // The sprite name is the fixed prefix plus the spec's Logo value.
            player.Logo.spriteName = "UIParts_league_" + this.StudyAbroad.selectAbroadPlaceSpec.Logo;

            /// 期間
            foreach (GameObject obj in player.Terms)
            {
                // Every term marker is hidden first, so exactly one is visible after the branch
                // below.
                obj.SetActive(false);
            }
            if (this.StudyAbroad.selectDay == 3)
            {
                player.Terms[0].SetActive(true);
            }
            else if (this.StudyAbroad.selectDay == 7)
            {
                player.Terms[1].SetActive(true);
            }
            else
            {
                player.Terms[2].SetActive(true);
            }

            /// 現在の能力値
            var paramIndex = 0;
            // For each entry, GetPlayerUpParam with true gives the lower bound of the gain and
            // with false the upper bound; both are written into the row at the same index.
            foreach (var val in this.StudyAbroad.playerUpParam)
            {
                var minPlayerParam = this.StudyAbroad.GetPlayerUpParam(val, true);
                var maxPlayerParam = this.StudyAbroad.GetPlayerUpParam(val, false);
                player.MinParam[paramIndex].text = GetText(TextId.COMM_ADDITION) + minPlayerParam;
                player.MaxParam[paramIndex].text = GetText(TextId.COMM_ADDITION) + maxPlayerParam;

                // A row is hidden only when both bounds are zero; for example, min 0 and max 2
                // keeps it visible.
                bool isParameter = maxPlayerParam != 0 || minPlayerParam != 0;
                NGUITools.SetActive(player.ParamAreas[paramIndex].gameObject, isParameter);
                paramIndex++;
            }
            /// 爆発力
            double rate = this.StudyAbroad.GetAbilityExplosion();
            // The rate is a percentage, so 45 sets the slider to 0.45.
            player.ProgressBar.value = (float)rate / 100;
            player.Percent.text = rate + GetText(TextId.COMM_PERCENT);
            /// 予算
            player.YPLabel.text = StudyAbroad.selectAbroadPlaceSpec.Price + GetText(TextId.COMM_PARAMETER_YP);

            /// 帰還予定日
            SetWildCard(TextWildCard.DateYearAndMonth,  this.StudyAbroad.returnDay.ToString("MM"));
            // Month and day are set as wildcards before GetText resolves the schedule text; for a
            // return day of the 9th of April they are "04" and "09".
            SetWildCard(TextWildCard.DateMonthAndDay,   this.StudyAbroad.returnDay.ToString("dd"));
            player.Schedule.text = GetText(TextId.ABROAD_RETURN_PLAN_WC);
        }

        public void OnButtonClick()
        {
            // Return plays the back sound, tells the main panel to come back and closes, leaving
            // AllowInput untouched.
            if (UIButton.current == buttons.ReturnButton)
            {
                ///閉じる
                SeHandler.Instance.Play((int)SeIndex.CATEGORY_ID.OP0000_BUTTON_BACK);
                PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
                Close();
            }
            else if (UIButton.current == buttons.DecideButton)
            {
                ///出稽古決定
                SeHandler.Instance.Play((int)SeIndex.CATEGORY_ID.OP0000_BUTTON_DECISION);
                /// 先発投入確認
                if (this.StudyAbroad.selectPlayer.IsStartingMember() && !this.StudyAbroad.selectPlayer.IsStartingMemberOnlyGvg())
                {
                    // Starting members (other than GvG-only ones) skip the checks below and go to
                    // immediate completion. times is the number of past entries in studyInfoList,
                    // restDays is the chosen length and isHighestSuccess is fixed at 1.
                    StudyAbroadImmediateCompletionPanel.SendCompletionData sendData = new StudyAbroadImmediateCompletionPanel.SendCompletionData();
                    sendData.Info = new StudyAbroadPlayerInfo();
                    sendData.Info.playerId = this.StudyAbroad.selectPlayer.playerId;
                    sendData.Info.cardId = this.StudyAbroad.selectPlayer.cardId;
                    sendData.Info.times = this.StudyAbroad.selectPlayer.studyInfoList.Count;
                    sendData.Info.restDays = this.StudyAbroad.selectDay;
                    sendData.Info.placeId = this.StudyAbroad.selectAbroadPlaceSpec.AbroadPlaceId;
                    sendData.Info.isHighestSuccess = 1;
                    // The cast truncates, so an explosion rate of 37.8 is sent as 37.
                    sendData.Info.explosionRate = (int)this.StudyAbroad.GetAbilityExplosion();
                    sendData.Minicard = miniCard;
                    PostCueNR(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.StartingMemberImmediateComplete).With(sendData));
                }
                else
                {
                    StudyAbroadCheck();
                }
            }
        }

        private void StudyAbroadCheck()
        {
            // Every dialog branch below re-enables input when it is dismissed; the final
            // StudyAbroadStart branch leaves input disabled.
            Basic.AllowInput = false;

            /// YPチェック
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap < StudyAbroad.selectAbroadPlaceSpec.Price)
            {
                // Shortage means strictly less YP than the price; an equal amount passes.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                    GetText(TextId.COMM_YP_SHORTAGE_ERROR_CAP),
                    GetText(TextId.COMM_MES_YP_SHORTAGE_ERROR),
                    GetText(TextId.COMM_CLOSE),
                    (b) => {
                        Basic.AllowInput = true;
                });
            }
            /// 残り期間
            else if (this.StudyAbroad.selectPlayer.remaining < this.StudyAbroad.selectAbroadPlaceSpec.AbroadPeriod)
            {
                // Raised when the player's remaining count is below the destination's period; the
                // dialog goes through a cue, and its result action unblocks input.
                PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.DialogOpen)
                    .With(new StudyAbroadCue.DialogParam()
                    {
                        type = StudyAbroadCue.DialogType.DateShortage,
                        resultAction = (b) =>
                        {
                            Basic.AllowInput = true;
                        }
                    }));
            }
            /// 出稽古回数不足
            else if (this.StudyAbroad.selectPlayer.studyInfoList.Count == 1 && this.StudyAbroad.selectPlayer.studyEnableCount == 1)
            {
                /// ツクールボール取得
                ProtocolCommon.RequestGetUseSCCount(CommonDefine.ConsumptionSce.TSUKUTAMA, (response) =>
                {
                    // This runs in the response callback; useSC is the ball cost returned by the
                    // request and vm is the player's current ball count.
                    Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>
                    {
                        {TextWildCard.PriceAfterDeductionOfTsukuBall, response.useSC.ToString()},
                        {TextWildCard.NumberOfTsukuBall, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString()}
                    };
                    string right = GetText(TextId.ABROAD_USE_TUKUBALL);
                    // If the player has too few balls, the accept button reads as a shop purchase
                    // instead of using balls.
                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm < response.useSC)
                    {
                        right = GetText(TextId.SHOP_BUY_BALL);
                    }
                    string errMessage = GetText(TextId.ABROAD_LA_ERR_FIRST_2, wildcards);
                    // The same shortage test selects the message variant that says balls are
                    // lacking.
                    if(response.useSC > MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
                    {
                        errMessage = GetText(TextId.ABROAD_LA_ERR_FIRST_3, wildcards);
                    }
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
                        GetText(TextId.ABROAD_LA_ADD_PLAYER),
                        errMessage,
                        right,
                        GetText(TextId.COMM_CANCEL),
                        (s) =>
                        {
                            // On accept, a shortage opens the ball shop. Otherwise the current
                            // selection is re-applied and the enable-count request is posted, and
                            // input stays disabled.
                            if (s == SystemDialogManager.Button.Left)
                            {
                                /// 不足している場合はツクールボール購入画面へ
                                if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm < response.useSC)
                                {
                                    // Input is re-enabled when the shop finishes, whatever
                                    // resultOk is.
                                    MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(resultOk => Basic.AllowInput = true);
                                }
                                else
                                {
                                    this.StudyAbroad.SetSelectPlayer(this.StudyAbroad.selectPlayer, this.StudyAbroad.selectDay);
                                    PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.AddStudyAbroadEnableCountStart).With(this.StudyAbroad.selectPlayer));
                                }
                            }
                            else
                            {
                                // Cancel only unblocks input; nothing is sent.
                                Basic.AllowInput = true;
                            }
                        });
                });
            }
            else
            {
                // All checks passed: destination, player and length are packed and posted to start
                // the training stay.
                StudyAbroadCue.StudyAbroadParam param = new StudyAbroadCue.StudyAbroadParam()
                {
                    placeId = this.StudyAbroad.selectAbroadPlaceSpec.AbroadPlaceId,
                    player = this.StudyAbroad.selectPlayer,
                    days = this.StudyAbroad.selectDay
                };
                PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.StudyAbroadStart).With(param));
            }
        }
    }
}
