/*
 * A training-list slot that shows one player being trained and sends its buttons to confirmation
 * dialogs. SetOriginalPlayer stores the slot index, player and ticket counts, then shows one of
 * three displays according to ItemStatus. For a player in training it also builds the mini card,
 * the training count, the stamina gauge, the countdown labels, the parameter chart and the button
 * states. Update then polls the scene worker's countdowns every frame and rewrites the labels only
 * when the remaining seconds change. Slot index 0 reads the master timers and any higher index
 * reads the scout timers.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using Zentenix.Define.Original;



using Zentenix.Define.BigCard;
using Zentenix;
namespace Zentenix
{
    /// <summary>
    /// OriginalTrainingListPanel.SetParameter passes the list index as idx, which becomes
    /// playerIndex here.
    /// </summary>
    public class OriginalTrainingListItem : UIElement
    {
        // 表示状態
        public enum ItemStatus
        {
            /// <summary>
            /// Any status other than NotTraining and PlatinumLock takes the full training branch of
            /// SetOriginalPlayer.
            /// </summary>
            TrainingNow = 0,
            NotTraining,
            PlatinumLock,
        }

        // 育成中の選手
        public GameObject DispTraining;
        // 決め打ち
        public GameObject DispSelect;
        // プラチナ
        public GameObject DispPlatinum;


        //育成ドラフト残り時間
        public GameObject ChanceTimeBar;
        /// <summary>
        /// Filled from the _WC text after the REMAIN_TIME wildcard is set, both in
        /// SetOriginalPlayer and in Update.
        /// </summary>
        public UILabel LeftChanceTime;

        // miniCardRoot
        public GameObject MiniCardRoot;
        /// <summary>
        /// Prefab that is instantiated under MiniCardRoot only when no MiniCardDrawer child exists
        /// there yet.
        /// </summary>
        public GameObject MiniCard;
        /// <summary>
        /// Shows the remaining count, then the COMM_SLASH text, then the maximum count.
        /// </summary>
        public UILabel TrainingNum;
        public UIButtonCustom TrainingRecoverButton;
        // スタミナ残り回復時間
        public UILabel StaminaRecoveryTime;
        // スタミナゲージ
        public List<UISprite> GaugeSprite;
        /// <summary>
        /// Shows how far stamina goes beyond the three gauge sprites, and is empty when it does
        /// not.
        /// </summary>
        public UILabel StaminaOverflowGauge;
        public UIButtonCustom StaminaRecoverButton;
        // 選手能力図
        public OriginalPlayerParamDrawer ParamDrawer;

        public UIButtonCustom TrainingButton;
        public UIButtonCustom DebutButton;
        public UIButtonCustom ProfileButton;
        public UIButtonCustom StopButton;
        public UIButtonCustom SelectButton;

        public GameObject TrainingPanel;
        public GameObject ProfilePanel;
        /// <summary>
        /// These two dialogs are not set in the inspector. SetOriginalPlayer copies them from the
        /// scene worker, so the recover handlers rely on that call having run first.
        /// </summary>
        private GameObject TrainingRecoverConfirmationPanel;
        private GameObject StaminaRecoverConfirmationPanel;
        public GameObject StopTraningConfirmationPanel;
        public GameObject DebutConfirmationPanel;
        public GameObject DebutUpperErrorDialog;
        public GameObject TrainingParamAllUpperDialog;
        public OriginalCautionPanel CautionPanel;
        public OriginalSidePanel SidePanel;

        /// <summary>
        /// Null for slots that are not training, and Update does nothing while it is null.
        /// </summary>
        private OriginalPlayerDevelopmentInfo playerInfo;

        /// <summary>
        /// このパネルが何番目か
        /// 0パネル目はマスターが
        /// 1パネル目以降はスカウトが
        /// </summary>
        private int playerIndex;

        /// <summary>
        /// A count above zero makes the recover handlers open the dialog variant that takes the
        /// ticket count.
        /// </summary>
        private int trainingTicketNum;
        private int staminaTicketNum;

        /// <summary>
        /// Last remaining seconds that were shown. Update compares against these values so it
        /// rewrites labels only when a countdown changes.
        /// </summary>
        private double chanceRestTimer;
        private double staminaRestTimer;

        //=============================================
        // MonoBehaviour

        void Start()
        {
            // Handlers are attached once per instance. Input is blocked here, and the training
            // branch of SetOriginalPlayer turns it back on.
            EventDelegate.Add(TrainingRecoverButton.onClick, this.OnTrainingRecover);
            EventDelegate.Add(StaminaRecoverButton.onClick, this.OnStaminaRecover);
            EventDelegate.Add(TrainingButton.onClick, this.OnTraining);
            EventDelegate.Add(DebutButton.onClick, this.OnDebut);
            EventDelegate.Add(ProfileButton.onClick, this.OnProfile);
            EventDelegate.Add(StopButton.onClick, this.OnStop);
            EventDelegate.Add(SelectButton.onClick, this.OnSelect);

            //スクリーンタッチ禁止
            Basic.AllowInput = false;
        }

        /// <summary>
        /// Destroys the mini card found under MiniCardRoot before the base cleanup runs.
        /// </summary>
        public override void OnDestroy()
        {
            MiniCardDrawer card = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if (card != null)
            {
                Destroy(card.gameObject);
            }
            base.OnDestroy();
        }

        void Update()
        {
            if (playerInfo != null)
            {
                // The worker is looked up every frame, and nothing refreshes while it is absent.
                OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
                if (worker != null)
                {
                    // The master countdown is used for slot 0 and the scout countdown for every
                    // later slot.
                    OriginalSceneWorker.TimerType chanceTimeType =
                        (playerIndex > 0 ? OriginalSceneWorker.TimerType.SCOUT_TPLAYER_CHANCE
                                        : OriginalSceneWorker.TimerType.MASTER_TPLAYER_CHANCE);
                    TimeSpan chanceTimeRemain = worker.GetCountDownTimeSpan(chanceTimeType);
                    // Refreshes only on a changed value that is not negative. For example, with 66
                    // stored and 65 now remaining, the bar stays shown and the label is rewritten.
                    // At 0 the bar hides. A negative value hides the bar and leaves the stored
                    // value alone.
                    if (this.chanceRestTimer != chanceTimeRemain.TotalSeconds && chanceTimeRemain.TotalSeconds >= 0)
                    {
                        this.chanceRestTimer = chanceTimeRemain.TotalSeconds;
                        ChanceTimeBar.SetActive(chanceRestTimer > 0);
                        // The wildcard is set before GetText reads the _WC text, so these two
                        // lines keep this order.
                        SetWildCard(TextWildCard.REMAIN_TIME, Zentenix.TimeUtility.TimeSpanToStr(chanceTimeRemain));
                        this.LeftChanceTime.text = GetText(TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC);
                    }
                    else if (chanceTimeRemain.TotalSeconds < 0)
                    {
                        ChanceTimeBar.SetActive(false);
                    }

                    //スタミナ回復時間：
                    OriginalSceneWorker.TimerType staminaTimeType =
                        (playerIndex > 0 ? OriginalSceneWorker.TimerType.SCOUT_TPLAYER_STAMINA
                                        : OriginalSceneWorker.TimerType.MASTER_TPLAYER_STAMINA);
                    TimeSpan staminaRemainTime = worker.GetCountDownTimeSpan(staminaTimeType);
                    if (this.staminaRestTimer != staminaRemainTime.TotalSeconds && staminaRemainTime.TotalSeconds >= 0)
                    {
                        this.staminaRestTimer = staminaRemainTime.TotalSeconds;
                        SetWildCard(TextWildCard.STAMNA_RECOVER_TIME, Zentenix.TimeUtility.TimeSpanToStr(staminaRemainTime, true));
                        this.StaminaRecoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);

                        // When the stamina countdown reaches zero, all three gauge sprites take
                        // image 1, the same image SetOriginalPlayer uses for filled segments.
                        if (staminaRemainTime.TotalSeconds <= 0)
                        {
                            // Fixed at three, so GaugeSprite needs at least three entries.
                            for (int i = 0; i < 3; i++)
                            {
                                GaugeSprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[1];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the BigCard scene for the given player. If no OriginalSceneWorker is found, the
        /// scene still opens, but the player is not set on it.
        /// </summary>
        void OnDoubleClickMiniCard(GameObject obj, OriginalPlayerInfo player)
        {
            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (worker != null)
            {
                worker.SetBigCardOriginalPlayerInfo(player, false, BigCardDispType.Base);
            }
            SceneManager.AddScene(ScenePattern.BigCard);
            SeHandler.Instance.Play(SystemSeID.Click);
        }



        void OnTrainingRecover()
        {
            // The shared dialog is activated before its component is configured.
            TrainingRecoverConfirmationPanel.SetActive(true);

            // トレーニングチケットでの回復
            OriginalTrainingTicketDialog ticketDialog = TrainingRecoverConfirmationPanel.GetComponent<OriginalTrainingTicketDialog>();
            // Chooses the dialog variant. With tickets it passes the count, and with none it
            // passes only id, rest and max.
            if(trainingTicketNum > 0)
            {
                ticketDialog.HoldTicketDialog( playerInfo.playerInfo.originalPlayerId, playerInfo.restTrainingNum, playerInfo.maxTrainingNum, trainingTicketNum );
            }
            else
            {
                ticketDialog.AnHoldTicketDialog( playerInfo.playerInfo.originalPlayerId, playerInfo.restTrainingNum, playerInfo.maxTrainingNum );
            }

            // Searches for the child named "Open" with the second argument true, then runs it
            // through CoActionTween.
            GameObject openObject = TrainingRecoverConfirmationPanel.FindChild("Open", true);
            StartCoroutine(CoActionTween(openObject));

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void OnStaminaRecover()
        {
            StaminaRecoverConfirmationPanel.SetActive(true);
            // 活力ケットでの回復
            OriginalStaminaTicketDialog ticketDialog = StaminaRecoverConfirmationPanel.GetComponent<OriginalStaminaTicketDialog>();
            // Unlike the training dialog, the arguments here are stamina, then ticket count, then
            // rest training count.
            if( staminaTicketNum > 0 )
            {
                ticketDialog.HoldTicketDialog( playerInfo.playerInfo.originalPlayerId, playerInfo.stamina, staminaTicketNum, playerInfo.restTrainingNum );
            }
            else
            {
                ticketDialog.AnHoldTicketDialog( playerInfo.playerInfo.originalPlayerId, playerInfo.stamina, playerInfo.restTrainingNum );
            }

            GameObject openObject = StaminaRecoverConfirmationPanel.FindChild("Open", true);
            StartCoroutine(CoActionTween(openObject));

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void OnTraining()
        {
            // Checks run in this order. If six or more capabilities are at their limit, the error
            // dialog opens. Otherwise, if stamina is zero or less, the stamina recover dialog
            // opens instead. Only then does the training set selection open.
            if( GetPlayerTrainingParameterUpperNum() >= 6 )
            {
                // もうパラメータ上げない
                TrainingParamAllUpperDialog.SetActive(true);
                TrainingParamAllUpperDialog.GetComponent<OriginalTrainingParamAllUpperDialog>().SetParameter(playerInfo);

                StartCoroutine(CoActionTween(TrainingParamAllUpperDialog));

                SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
            }
            else if (playerInfo.stamina <= 0)
            {
                OnStaminaRecover();
            }
            else
            {
                //ボタンを一度初期化する
                UIPlayTween[] buttonList = TrainingButton.gameObject.GetComponents<UIPlayTween>();
                // Resets every UIPlayTween on the button so the tween replays from its start.
                foreach (UIPlayTween tween in buttonList)
                {
                    tween.ResetToBeginning();
                }

                // The panel is set up as a coroutine alongside the button tween.
                StartCoroutine(TrainingPanel.GetComponent<OriginalTrainingSetSelectPanel>().SetParameter(playerInfo));
                StartCoroutine(CoActionTween(TrainingButton.gameObject));
                SeHandler.Instance.Play(SystemSeID.Click);

                TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
                if( worker != null )
                {
                    // Points the top bar help button at the training page while selection is open.
                    worker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.ORIGINAL_TRAINING);
                }
            }
        }

        /// <summary>
        /// Counts the capabilities whose CapabilitySum has reached the per-type limit from the
        /// application's limit spec. For example, a Hit sum of 80 against a RightHitLv of 80 is
        /// counted, but 79 is not. F_Spilit and P_Spilit both use EmotionalStrengthLv.
        /// </summary>
        private int GetPlayerTrainingParameterUpperNum()
        {
            OriginalPlayerTrainingLimitSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingLimitSpec();
            OriginalPlayerInfoEx ex = new OriginalPlayerInfoEx( playerInfo.playerInfo );

            int upperNum = 0;
            foreach ( PlayerInfoExtends.PlayerCapability capability in ex.playerCapabilities )
            {
                // A type with no case keeps this limit of 1000, so it is counted only if its sum
                // reaches 1000.
                int nowLimitLv = 1000;
                switch ( capability.type )
                {
                    case PlayerInfoExtends.PlayerCapability.Type.Hit:         nowLimitLv = spec.RightHitLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.LongHit:     nowLimitLv = spec.LongHitLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.Run:         nowLimitLv = spec.RunningLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.Bunt:        nowLimitLv = spec.BuntLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.Defense:     nowLimitLv = spec.FirstReactionLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.F_Spilit:
                    case PlayerInfoExtends.PlayerCapability.Type.P_Spilit:    nowLimitLv = spec.EmotionalStrengthLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.BallSpeed:   nowLimitLv = spec.BallSpeedLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.BallPower:   nowLimitLv = spec.PowerLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.BallControl: nowLimitLv = spec.ControlLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.BreakingBall:nowLimitLv = spec.PitchesVarietyLv; break;
                    case PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength: nowLimitLv = spec.PhysicalStrengthLv; break;
                    default: break;
                }
                if ( capability.CapabilitySum >= nowLimitLv )
                {
                     ++upperNum;
                }
            }
            
            return upperNum;     
        }

        void OnDebut()
        {
            // 現在の育成中選手数取得

            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            if( worker != null )
            {
                // Adding this player must not go beyond ActivePlayerHaveMax. For example, with a
                // maximum of 3 and 3 already active, 3 + 1 > 3 shows the error dialog. If no
                // worker is found, the button does nothing.
                if( worker.GetActiveOriginalPlayerNum() + 1 > OriginalDefines.ActivePlayerHaveMax )
                {
                    // すでに最大数育成中の為エラー表示
                    DebutUpperErrorDialog.SetActive(true);
                    DebutUpperErrorDialog.GetComponent<OriginalDebutUpperErrorDialog>().SetParameter();

                    // The button's single UIPlayTween is retargeted to whichever dialog was
                    // chosen, then played forward.
                    UIPlayTween tween = DebutButton.GetComponent<UIPlayTween>();
                    tween.tweenTarget = DebutUpperErrorDialog;
                    tween.Play(true);

                    SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
                }
                else
                {
                    // デビューダイアログ表示
                    DebutConfirmationPanel.SetActive(true);
                    DebutConfirmationPanel.GetComponent<OriginalDebutDialog>().SetParameter(playerInfo);

                    // Same tween, here aimed at the debut confirmation dialog.
                    UIPlayTween tween = DebutButton.GetComponent<UIPlayTween>();
                    tween.tweenTarget = DebutConfirmationPanel;
                    tween.Play(true);

                    SeHandler.Instance.Play(SystemSeID.Click);

                    TopBarSceneWorker workerTop = SceneManager.FindWorker<TopBarSceneWorker>();
                    if( workerTop != null )
                    {
                        workerTop.HelpButton.SetSceneId( Zentenix.Define.UnifiedUrl.Id.ORIGINAL_DEBUT );
                    }
                }
            }
        }

        void OnProfile()
        {
            ProfilePanel.SetActive(true);
            // The profile setup runs as a coroutine on the player's base info.
            StartCoroutine(ProfilePanel.GetComponent<OriginalProfilePanel>().SetParameter(playerInfo.playerInfo));

            UIPlayTween tween = ProfileButton.gameObject.GetComponent<UIPlayTween>();
            tween.Play(true);

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void OnStop()
        {
            StopTraningConfirmationPanel.SetActive(true);
            // The stop dialog gets the full development info and then opens through the stop
            // button's tween.
            StopTraningConfirmationPanel.GetComponent<OriginalTrainingStopConfirmationDialog>().SetParameter(playerInfo);

            UIPlayTween tween = StopButton.gameObject.GetComponent<UIPlayTween>();
            tween.Play(true);

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        void OnSelect()
        {
            // Switches the side panel to the candidate list and points the help button at the
            // candidate page.
            SidePanel.SetActivePanel(OriginalSidePanel.PanelType.Cadidate);
            SeHandler.Instance.Play(SystemSeID.Click);

            TopBarSceneWorker workerTop = SceneManager.FindWorker<TopBarSceneWorker>();
            if( workerTop != null )
            {
                workerTop.HelpButton.SetSceneId( Zentenix.Define.UnifiedUrl.Id.ORIGINAL_CANDIDATE );
            }
        }

        //=============================================
        /*
        * プレイヤー情報の初期化
         */
        // OriginalTrainingListPanel から呼び出し

        // Idxは リストにセットしたときのインデックス
        // 0パネル目はマスターが
        // 1パネル目以降はスカウトが
        public void SetOriginalPlayer(int idx, ItemStatus status, OriginalPlayerDevelopmentInfo player, int trainingTicket, int staminaTicket)
        {
            // Fields are stored first because Update and the button handlers read them later. An
            // OriginalSceneWorker must exist, since it is used below without a null check.
            playerIndex = idx;
            playerInfo = player;
            this.trainingTicketNum = trainingTicket;
            this.staminaTicketNum = staminaTicket;

            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            // Shared dialogs owned by the scene worker, copied for the recover handlers.
            StaminaRecoverConfirmationPanel = worker.StaminaRecoverDialog;
            TrainingRecoverConfirmationPanel = worker.TrainigRecoverDialog;

            //育成していない場合
            if (status == ItemStatus.NotTraining)
            {
                // 決め打ちボタン表示
                DispTraining.SetActive(false);
                // Empty slots get a null player and zero tickets, so they show only the select
                // display and no timer bar.
                DispSelect.SetActive(true);
                DispPlatinum.SetActive(false);
                ChanceTimeBar.SetActive(false);
            }
            else if (status == ItemStatus.PlatinumLock)
            {
                // プラチナボタン表示
                DispTraining.SetActive(false);
                DispSelect.SetActive(false);
                // Locked slots show only the platinum display.
                DispPlatinum.SetActive(true);
                ChanceTimeBar.SetActive(false);
            }
            else
            {
                DispTraining.SetActive(true);
                DispSelect.SetActive(false);
                DispPlatinum.SetActive(false);

                /***** miniカードセット *****/
                MiniCardDrawer card = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
                // Reuses a card from an earlier call. Otherwise it adds the prefab and matches
                // MiniCardRoot's layer so the card renders with the panel.
                if (card == null)
                {
                    GameObject go = NGUITools.AddChild(MiniCardRoot, MiniCard);
                    NGUITools.SetLayer(go, MiniCardRoot.layer);

                    card = go.GetComponent<MiniCardDrawer>();
                }
                // The callback is replaced on each call and captures this call's player.
                card.OnDoubleClickAction = (GameObject obj) =>
                {
                    OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo);
                };
                card.SetOriginalPlayerInfo(player.playerInfo);
                card.SetOthersCard();

                /***** トレーニング回数表示 *****/
                StringBuilder BuilderText = new StringBuilder();
                // For example, 3 remaining of 5 gives "3", the slash text, then "5".
                BuilderText.Append(playerInfo.restTrainingNum);
                BuilderText.Append(GetText(TextId.COMM_SLASH));
                BuilderText.Append(playerInfo.maxTrainingNum);
                TrainingNum.text = BuilderText.ToString();

                //スタミナゲージセット
                for (int i = 0; i < 3; i++)
                {
                    // Segment i is filled when i is below stamina. With stamina 2, sprites 0 and 1
                    // take image 1 and sprite 2 takes image 0.
                    GaugeSprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[(i < playerInfo.stamina ? 1 : 0)];
                }

                // For example, stamina 5 shows the over-limit text with NUM set to 2.
                if (player.stamina > 3)
                {
                    SetWildCard(TextWildCard.NUM, (playerInfo.stamina - 3).ToString());
                    StaminaOverflowGauge.text = GetText(TextId.ORIGINAL_TRAINING_LIMITOVER_WC);
                }
                else
                {
                    StaminaOverflowGauge.text = String.Empty;
                }

                /***** 育成判定時間 *****/
                OriginalSceneWorker.TimerType judgeTimeType =
                         (playerIndex > 0 ? OriginalSceneWorker.TimerType.SCOUT_TPLAYER_CHANCE
                                        : OriginalSceneWorker.TimerType.MASTER_TPLAYER_CHANCE);
                TimeSpan judgeTimeRemain = worker.GetCountDownTimeSpan(judgeTimeType);
                // The bar shows only for positive time. chanceRestTimer is seeded with this value,
                // so Update leaves the label alone until the countdown moves.
                ChanceTimeBar.SetActive(judgeTimeRemain.TotalSeconds > 0);
                SetWildCard(TextWildCard.REMAIN_TIME, Zentenix.TimeUtility.TimeSpanToStr(judgeTimeRemain));
                this.LeftChanceTime.text = GetText(TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC);
                this.chanceRestTimer = judgeTimeRemain.TotalSeconds;




                /***** スタミナ回復時間 *****/
                OriginalSceneWorker.TimerType staminaRecoverTimeType =
                         (playerIndex > 0 ? OriginalSceneWorker.TimerType.SCOUT_TPLAYER_STAMINA
                                        : OriginalSceneWorker.TimerType.MASTER_TPLAYER_STAMINA);
                TimeSpan staminaRecoverTimeRemain = worker.GetCountDownTimeSpan(staminaRecoverTimeType);

                // A time of zero or less is shown as zero.
                if (staminaRecoverTimeRemain.TotalSeconds > 0)
                {
                    SetWildCard(TextWildCard.STAMNA_RECOVER_TIME, Zentenix.TimeUtility.TimeSpanToStr(staminaRecoverTimeRemain, true));
                    this.StaminaRecoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);
                }
                else
                {
                    SetWildCard(TextWildCard.STAMNA_RECOVER_TIME, Zentenix.TimeUtility.TimeSpanToStr(TimeSpan.FromSeconds(0), true));
                    this.StaminaRecoveryTime.text = GetText(TextId.ORIGINAL_RECOVERY_TIME_WC);
                }
                // Stored even when negative. Update ignores negative values, so the label keeps
                // showing zero.
                this.staminaRestTimer = staminaRecoverTimeRemain.TotalSeconds;



                /***** プレイヤー能力表示 *****/
                OriginalPlayerInfoEx info = new OriginalPlayerInfoEx(playerInfo.playerInfo);
                ParamDrawer.SetParameter(info);

			    /***** ボタン *****/
                TrainingRecoverButton.isEnabled = true;
                // Stamina recovery is enabled only below StaminaDefaultMax.
                StaminaRecoverButton.isEnabled = (playerInfo.stamina < OriginalDefines.StaminaDefaultMax);
                // Only one of the training and debut buttons is visible. Training shows while runs
                // remain, and debut shows once none remain.
                if (player.restTrainingNum > 0)
                {
                    DebutButton.gameObject.SetActive(false);
                    TrainingButton.gameObject.SetActive(true);
                    TrainingButton.isEnabled = true;
                }
                else
                {
                    TrainingButton.gameObject.SetActive(false);
                    DebutButton.gameObject.SetActive(true);
                    DebutButton.isEnabled = true;
                }
                ProfileButton.isEnabled = true;
                StopButton.isEnabled = true;

                //スクリーンタッチ有効化
                Basic.AllowInput = true;
            }
        }
    }
}
