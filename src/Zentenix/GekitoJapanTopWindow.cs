/*
 * Runs the event's top screen as a state machine that Update advances once per frame. Open only
 * queues a request through the parent scene manager. The response arrives in OnRecieveEventInfo,
 * which picks the next state, then an optional team logo load, and then setUIAllInfo fills every
 * widget before base.Open shows the window. After the order editor closes, the same request runs
 * again and the widgets are redrawn in place. Buttons close the window, raise its events, open
 * other scenes, or send a match start request whose response fills the score board cache and
 * raises onStartMatch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// The window reads m_eventInfo.response in many handlers without checking for null. Those
    /// paths assume a successful response has already arrived, which the state machine makes sure
    /// of before the window becomes visible.
    /// </summary>
    public class GekitoJapanTopWindow : AppUIWindow
    {
        //-----------------------------------------------------
        // enum
        //-----------------------------------------------------
        private enum DifficultyLevel
        {
            Weak,   // 弱い
            Normal, // 普通
            Strong, // 強い
            /// <summary>
            /// Num comes after the last level, so its value is the level count, 3.
            /// </summary>
            Num,
        }

        /// <summary>
        /// The window passes one of these to Close. GotoMain comes from the main button and from an
        /// EventStatusInvalid dialog, and GotoExciteMatch comes from the close button and from the
        /// Close state.
        /// </summary>
        public enum EventType
        {
            None,
            GotoMain,
            GotoExciteMatch,

            GotoExciteMatchByStatusError,
        }

        //-----------------------------------------------------
        // handler
        //-----------------------------------------------------
        public event AppUIEventHandler onStartMatch;
        /// <summary>
        /// Raised with a CommonDefine.QuestLink as its argument: Gacha from the gacha button, or
        /// any link the quest window returns other than Order and ShoppingPass.
        /// </summary>
        public event AppUIEventHandler onGotoAnotherScene;
        /// <summary>
        /// Raised after the status error dialog closes, with the int status code as args, for every
        /// error except EventStatusInvalid.
        /// </summary>
        public event AppUIEventHandler onCloseByStatusError;

        //-----------------------------------------------------
        // member 
        //-----------------------------------------------------
        private GekitoJapanSceneManager m_gekitoJapanSceneManager = null;
        /// <summary>
        /// Holds the quest window this window opened. OnCloseQuestWindow compares the sender
        /// against it so that only that window's close is handled.
        /// </summary>
        private EventQuestWindow m_gekitoJapanQuestWindow = null;

        // panel
        private GekitoJapanEnemyTeamPanel m_enamyTeamPanel = null;
        /// <summary>
        /// Created in InitializeUI only when its child object exists. Otherwise it stays null and
        /// setUIAllInfo skips the team circle.
        /// </summary>
        private GekitoJapanTeamCirclePanel m_teamCirclePanel = null;
        private GekitoJapanTopRankinPanel m_rankingPanel = null;

        // button
        private AppUIButton m_mainButton = null;
        private AppUIButton m_gachaButton = null;
        private AppUIButton m_questButton = null;
        private AppUIButton m_orderButton = null;
        private AppUIButton m_confirmRewardButton = null;
        private AppUIButton m_overviewButton = null;
        private AppUIButton m_confirmEnemyOrderButton = null;
        private AppUIButton m_closeButton = null;
        /// <summary>
        /// Enabled and relabelled in setUIAllInfo depending on whether any team organization
        /// condition is cleared.
        /// </summary>
        private AppUIButton m_matchRivalButton = null;

        // ui label
        private UILabel m_teamPowerLabel = null;
        private UILabel m_enemyTeamPowerLabel = null;
        private UILabel m_specialEffectPlayerNumLabel = null;
        private UILabel m_label_eventTerm = null;
        private UILabel m_label_bonusRestTime = null;
        private UILabel m_label_bonusPointRate = null;

        // Gekito key
        private GameObject m_gekitoKeyObject = null;
        private AppUILabel m_label_gekitoKey = null;

        // ticket
        private GameObject m_ticketIcontRootObject = null;
        private UISprite m_sprite_ticketIcon = null;
        private UILabel m_label_ticketNum = null;

        // bonus
        private UILabel m_label_bonusGauge = null;
        private GameObject m_bonusTimeRootObject = null;
        private GameObject m_bonusTimePanelObject = null;
        private UIScrollView m_scrollView_bonusRateTelop = null;

        // ranking
        private GameObject m_rankInLabelObject = null;
        private GameObject m_rankOutLabelObject = null;
        private UILabel m_label_gekitoPoint = null;
        private UILabel m_label_currentTimeOfRank = null;
        private UILabel m_label_rank = null;
        private AppUILabel m_label_pointOfNextRank = null;

        // banner
        private GameObject m_rankingBannerObject = null;
        private GameObject m_teamCircleBannerObject = null;
        private GameObject m_gachaBatterObject = null;
        private GameObject m_questBannerObject = null;

        /// <summary>
        /// The most recent event info response, replaced on every receipt. A later response whose
        /// event id differs from the locked one has its status overwritten before any state reads
        /// it.
        /// </summary>
        private Zentenix.ProtocolService.GetExciteMatchEventInfo m_eventInfo = null;

        /// <summary>
        /// True while the server reported bonus seconds left. OnBonusRestTimeZero clears it when
        /// the countdown reaches zero.
        /// </summary>
        private bool m_isBonusTime = false;
        /// <summary>
        /// Built from whole seconds in setupBonusRestTime. Its string form becomes the countdown
        /// end time.
        /// </summary>
        private System.TimeSpan m_bonusRestTimeSpan;
        /// <summary>
        /// Added to the root object in the constructor. It drives the per-frame remaining time
        /// label and calls OnBonusRestTimeZero when it finishes.
        /// </summary>
        private CountDownTimer m_countDownTimer = null;

        private GameObject m_bonusRateTelopObject = null;
        private UIMarquee m_marqueeBonusRateTelop = null;

        private GameObject m_rareTeamPointRateBGObject = null;
        private GameObject m_rareTeamPointRateLabelObject = null;
        private AppUILabel m_rareTeamPointRateLabel = null;

        private float m_bonusTimeRestTime;

        /// <summary>
        /// Three slots with index equal to the condition level. A slot stays null when the
        /// Qualification parent or that named child is not found.
        /// </summary>
        private GameObject[] m_qualificationObjectList = new GameObject[3];

        // controll
        private int m_enemyNpbTeamId = -1;

        /// <summary>
        /// Exists only between LoadRequestNpbTeamLogo and the frame where the load finishes. It is
        /// then unloaded and set to null.
        /// </summary>
        private AssetLoader m_npbTeamLogoMiddleLoader = null;
        /// <summary>
        /// Taken from the loader before the loader is unloaded, so it stays available through the
        /// public property after loading.
        /// </summary>
        private UnityEngine.Texture m_npbTeamLogoMiddleTexture = null;
        public UnityEngine.Texture NpbTeamLogoMiddleTexture { get { return m_npbTeamLogoMiddleTexture; } }

        /// <summary>
        /// Non-null only while the order editor is open. It is set in WaitOrderEditOpen and cleared
        /// in OnCloseTeamOrganization after the handler is detached.
        /// </summary>
        private TeamOrganizationSceneWorker m_teamOrganizationSceneWorker = null;

        /// <summary>
        /// Root and three alternative texts for victory road. setUIAllInfo switches on at most one
        /// text, based on the win count.
        /// </summary>
        GameObject m_victoryRoot;
        GameObject m_victoryStart;
        GameObject m_victorySingle;
        GameObject m_victoryStreak;
        UISprite m_victoryStreakSprite;

        /// <summary>
        /// Zero means no event id is locked yet. InitializeUI resets it, the first response fixes
        /// it, and it is sent as the event id in the match start request.
        /// </summary>
        int m_eventId = 0;
        /// <summary>
        /// Copied from each response so that the enemy order button can pass the player's team
        /// power without reading the response again.
        /// </summary>
        int m_teamPower;

        /// <summary>
        /// Keeps the shortcut flag between the match start request and its asynchronous response.
        /// </summary>
        bool m_clickShortCut = false;

        /// <summary>
        /// The enemy power label uses the streak color only on victory road with at least one win.
        /// Otherwise it uses this white.
        /// </summary>
        readonly UnityEngine.Color32 TeamPowerLabelDefaultColor = new UnityEngine.Color32(255,255,255,255);
        readonly UnityEngine.Color32 TeamPowerLabelStreakColor = new UnityEngine.Color32(255, 216, 0, 255);

        /// <summary>
        /// Header, qualification and order condition sprites each have a default color and a
        /// victory road color. setUIAllInfo picks between them from isVictoryRoad on every redraw.
        /// </summary>
        UISprite HeaderSprite = null;
        readonly UnityEngine.Color32 HeaderDefaultColor = new UnityEngine.Color32(78, 59, 175, 255);
        readonly UnityEngine.Color32 HeaderVictoryRoadColor = new UnityEngine.Color32(210, 0, 25, 255);

        UISprite QualificationSprite = null;
        readonly UnityEngine.Color32 QualificationDefaultColor = new UnityEngine.Color32(255, 255, 255, 255);
        readonly UnityEngine.Color32 QualificationVictoryRoadColor = new UnityEngine.Color32(255, 0, 0, 255);

        UISprite OrderConditionSprite = null;
        readonly UnityEngine.Color32 OrderConditionDefaultColor = new UnityEngine.Color32(169, 159, 215, 255);
        readonly UnityEngine.Color32 OrderConditionVictoryRoadColor = new UnityEngine.Color32(255, 255, 255, 255);

        //-----------------------------------------------------
        // state machine
        //-----------------------------------------------------
        private enum State
        {
            /// <summary>
            /// None is the state before Open. Update has no case for None, Idle, Initialize or
            /// Sleep, so in those states it only runs the base update and the countdown.
            /// </summary>
            None,
            Idle,
            Initialize,
            Sleep,
            Open,
            Close,

            /// <summary>
            /// Waiting for OnRecieveEventInfo, which replaces this state with m_nextState or
            /// ResponseStateError.
            /// </summary>
            Connecting,

            /// <summary>
            /// These states form the first-open path: request, wait, optional logo load, then Open.
            /// </summary>
            RequestEventInfo,
            LoadRequestNpbTeamLogo,
            LoadingNpbTeamLogo,
            ResponseStateError,

            /// <summary>
            /// These states form the order edit path: wait for the editor scene, wait for it to
            /// close, then request and redraw.
            /// </summary>
            WaitOrderEditOpen,
            OrderEdit,
            RequestEventAfterOrdeEdit,
            UpdateEventInfo,
        }

        /// <summary>
        /// Written both by Update and by the response and close callbacks. A callback's write takes
        /// effect on the next Update.
        /// </summary>
        private State m_state = State.None;
        /// <summary>
        /// Holds the state to enter after a successful response. Each request sets it before the
        /// response can arrive.
        /// </summary>
        private State m_nextState = State.None;

        //-----------------------------------------------------
        // method 
        //-----------------------------------------------------
        public GekitoJapanTopWindow(AppUIControl parent, GameObject rootObject) : base(parent, rootObject, Type.None, true, true)
        {
            // The UI is bound before the timer is added and before subscribing to the scene
            // manager, so a response that arrives later always finds the labels resolved. Dispose
            // removes the same handler.
            InitializeUI();

            // カウントダウンコンポーネントの追加
            m_countDownTimer = rootObject.AddComponent<CountDownTimer>();
            // When the countdown ends, the bonus time display is hidden, or only its time panel on
            // victory road.
            m_countDownTimer.SetFinishCallback(OnBonusRestTimeZero);

            // When ParentScene is null, no response handler is attached and the manager reference
            // stays null.
            m_gekitoJapanSceneManager = (GekitoJapanSceneManager)ParentScene;
            if (m_gekitoJapanSceneManager != null)
            {
                m_gekitoJapanSceneManager.onRecieveGetExciteMatchEventInfo += OnRecieveEventInfo;
            }
        }

        /// <summary>
        /// Removes the response handler so the scene manager does not call into a disposed window.
        /// The reference is then cleared before the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            if (m_gekitoJapanSceneManager != null)
            {
                m_gekitoJapanSceneManager.onRecieveGetExciteMatchEventInfo -= OnRecieveEventInfo;
                m_gekitoJapanSceneManager = null;
            }

			base.Dispose();
        }
		
        /// <summary>
        /// Each frame runs one state step, then the base update, then the bonus countdown label.
        /// The countdown part runs in every state, including Sleep.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            switch (m_state)
            {
                // Nothing to do until the response callback changes m_state.
                case State.Connecting:
                    break;

                // The request is sent only once. Connecting does nothing, so the machine stays
                // parked until OnRecieveEventInfo moves m_state on.
                case State.RequestEventInfo:
                    // The scene manager sends the request. Its reply comes back later through
                    // onRecieveGetExciteMatchEventInfo.
                    m_gekitoJapanSceneManager.RequestGetExciteMatchEventInfo();
                    m_state = State.Connecting;
                    m_nextState = State.LoadRequestNpbTeamLogo;

                    break;

                // The widgets are filled before base.Open, so the window never appears with empty
                // labels.
                case State.Open:
                    {
                        // UIを全て更新
                        setUIAllInfo(m_eventInfo.response);

                        // The excite match worker gets the same response object when it exists.
                        // Without it, only this window holds the data.
                        var worker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
                        if (worker != null)
                        {
                            worker.EventInfo = m_eventInfo.response;
                        }

                        base.Open();

                        // The opening sound depends on whether an opponent is assigned
                        // (eventNpbTeamId >= 0).
                        int se = (m_eventInfo.response.eventNpbTeamId >= 0) ? 134 : 3;
                        SeHandler.Play(se);

                        m_state = State.Idle;
                    }
                    break;

                // After closing, the machine parks in Sleep, which Update does not handle, so no
                // further step runs until another state is set.
                case State.Close:
                    Close(EventType.GotoExciteMatch);
                    SeHandler.Play(SystemSeID.DialogOpen);
                    m_state = State.Sleep;
                    break;

                case State.LoadRequestNpbTeamLogo:
                    // A negative eventNpbTeamId means no opponent is assigned, so the logo load is
                    // skipped and the window opens directly.
                    if (m_eventInfo != null && m_eventInfo.response.eventNpbTeamId >= 0)
                    {
                        // A new loader is created for each open. LoadingNpbTeamLogo polls it and
                        // then releases it.
                        m_npbTeamLogoMiddleLoader = AssetLoader.Create();
                        // The event team id is cast straight to BaseballTeamType, so the server's
                        // id numbering has to match that enum.
                        TeamLogoManager.LoadNpbTeamLogoMiddleAsync(m_npbTeamLogoMiddleLoader, (CommonDefine.BaseballTeamType)m_eventInfo.response.eventNpbTeamId);

                        m_state = State.LoadingNpbTeamLogo;
                    }
                    else
                    {
                        m_state = State.Open;
                    }
                    break;

                case State.LoadingNpbTeamLogo:
                    // This state is polled every frame until the loader finishes. The texture is
                    // taken out before UnLoadAll, and the loader is dropped so it is not reused.
                    if (m_npbTeamLogoMiddleLoader.isDone)
                    {
                        m_npbTeamLogoMiddleTexture = m_npbTeamLogoMiddleLoader.GetAsset<UnityEngine.Texture>();
                        m_npbTeamLogoMiddleLoader.UnLoadAll();
                        m_npbTeamLogoMiddleLoader = null;
                        m_state = State.Open;
                    }
                    break;

                case State.ResponseStateError:
                    // Acts only when the stored status is an error. With NoError this state just
                    // waits.
                    if (m_eventInfo.response.status != (int)Define.ErrorCode.StatusCode.NoError)
                    {
                        // The third argument is passed as false. The callback runs when the player
                        // dismisses the dialog.
                        SystemDialogManager.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)m_eventInfo.response.status, this.OnCloseStatusErrorDialog, false);
                        // The window stays disabled while the dialog is up.
                        // OnCloseStatusErrorDialog enables it again.
                        Enabled = false;
                        m_state = State.Sleep;
                    }
                    break;

                case State.WaitOrderEditOpen:
                    // Polled every frame until the team organization scene worker exists. Only
                    // then is the close handler attached and the state moved to OrderEdit.
                    m_teamOrganizationSceneWorker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
                    if (m_teamOrganizationSceneWorker != null)
                    {
                        m_teamOrganizationSceneWorker.onTerminateStart += OnCloseTeamOrganization;
                        m_state = State.OrderEdit;
                    }
                    break;

                // Idle until OnCloseTeamOrganization sets RequestEventAfterOrdeEdit.
                case State.OrderEdit:
                    break;

                case State.RequestEventAfterOrdeEdit:
                    // Input stays off from here until UpdateEventInfo has redrawn the widgets with
                    // the refreshed response.
                    Enabled = false;
                    m_gekitoJapanSceneManager.RequestGetExciteMatchEventInfo();
                    m_state = State.Connecting;
                    m_nextState = State.UpdateEventInfo;
                    break;

                // Only the widgets are redrawn here. base.Open and the opening sound are not
                // repeated, because the window is already open.
                case State.UpdateEventInfo:
                    {
                        RefleshUI(m_eventInfo.response);
                        Enabled = true;
                        m_state = State.Idle;
                    }
                    break;
            }

            // call base
            base.Update(elapsedTime);

            // カウントダウンタイマー
            if (m_countDownTimer != null)
            {
                // A span of zero or less means the countdown has finished or was never started
                // with bonus seconds.
                var tSpan = m_countDownTimer.GetTimeSpan();
                // While time remains, the label is redrawn every frame from the timer.
                if (tSpan.TotalSeconds > 0)
                {
                    // Each frame formats the span again through the TimeSpan overload, so the
                    // label ticks with the timer.
                    setBonusTimeRestUI(m_countDownTimer.GetTimeSpan());
                }
                else
                {
                    // Once the bonus time is over, victory road hides only the time panel and
                    // keeps the rest of the bonus root. Otherwise the whole root is hidden.
                    // OnBonusRestTimeZero follows the same rule.
                    if(m_eventInfo != null && m_eventInfo.response.isVictoryRoad == 1)
                    {
                        m_bonusTimePanelObject.SetActive(false);
                    }
                    else
                    {
                        m_bonusTimeRootObject.SetActive(false);
                    }
                }
            }
        }
		
        /// <summary>
        /// Calling Open again while a request is pending sets RequestEventInfo again, so a second
        /// request is sent on the next frame.
        /// </summary>
        public override void Open()
        {
            // Opening is deferred: this only starts the request. base.Open runs in the Open state
            // once data and logo are ready.
            m_state = State.RequestEventInfo;
        }

        /// イベント情報の受信
        private void OnRecieveEventInfo(System.Object sender, System.Object args)
        {
            // When args is null, nothing below runs and the state stays Connecting.
            m_eventInfo = (Zentenix.ProtocolService.GetExciteMatchEventInfo)args;
            if (m_eventInfo != null)
            {
                var res = m_eventInfo.response;

                // The first response fixes the event id for this window. A later response carrying
                // a different event id is rewritten to EventStatusInvalid, so it takes the error
                // path and OnCloseStatusErrorDialog sends the player back to the main screen.
                if (m_eventId == 0 || m_eventId == m_eventInfo.response.eventInfo.eventId)
                { 
                    m_eventId = m_eventInfo.response.eventInfo.eventId;
                }
                else
                { 
                    // For example, once event 7 is locked, another response for event 7 passes,
                    // but a response for event 8 gets EventStatusInvalid here.
                    m_eventInfo.response.status = (int)Define.ErrorCode.StatusCode.EventStatusInvalid;
                }

                Define.ErrorCode.StatusCode res_code = (Define.ErrorCode.StatusCode)res.status;
                bool is_error = (res_code != Define.ErrorCode.StatusCode.NoError);
                if (is_error == false)
                {
                    // ボーナスタイム設定
                    setupBonusRestTime(res.bonusTimeRemaingSec, res.isVictoryRoad == 1);

                    // The state after a successful response depends on who made the request.
                    // RequestEventInfo queues LoadRequestNpbTeamLogo for the first open, and
                    // RequestEventAfterOrdeEdit queues UpdateEventInfo for the refresh after
                    // editing the order.
                    m_state = m_nextState;
                }
                else
                {
                    // Any non-NoError status goes to ResponseStateError. That state shows the
                    // dialog, and the bonus countdown is not set up from that response.
                    m_state = State.ResponseStateError;
                    // m_nextState is set to Sleep so that a stale next state from the failed
                    // request does not carry over.
                    m_nextState = State.Sleep;
                }
            }
        }
        /// <summary>
        /// The pressed button is not looked at. Any dismissal re-enables input and parks the
        /// machine in Sleep before the window closes or raises the event.
        /// </summary>
        private void OnCloseStatusErrorDialog(SystemDialogManager.Button button)
        {
            Enabled = true;

            m_state = State.Sleep;

            // EventStatusInvalid, including the forced case for a changed event id, closes to the
            // main screen. Every other error is passed on through onCloseByStatusError, with the
            // status code as its argument.
            if (m_eventInfo.response.status == (int)Define.ErrorCode.StatusCode.EventStatusInvalid)
            {
                Close(EventType.GotoMain);
            }
            else if(onCloseByStatusError != null)
            {
                onCloseByStatusError(this, m_eventInfo.response.status);
            }
        }
		
        /// <summary>
        /// Resets the locked event id and looks up every widget by hierarchy path. A missing path
        /// leaves its field null, and later code checks most of these fields before use.
        /// </summary>
        public void InitializeUI()
        {
            // Resetting the lock lets the next response fix the event id again.
            m_eventId = 0;

            // obj is reused for each lookup below, so each block reads it right after assigning
            // it.
            GameObject obj = null;

            //----------------------------
            // panel
            //----------------------------
            // 敵チームパネル
            if ((obj = gameObject.FindChild("Enemy_Team")) != null)
            {
                // Each panel is built only when its child object exists, and setUIAllInfo checks
                // for null before using it.
                m_enamyTeamPanel = new GekitoJapanEnemyTeamPanel(this, obj);
            }

            // チームサークルパネル
            if ((obj = gameObject.FindChild("12Team_Circle")) != null)
            {
                m_teamCirclePanel = new GekitoJapanTeamCirclePanel(this, obj);
            }

            // ランキング情報
            if ((obj = gameObject.FindChild("Ranking")) != null)
            {
                m_rankingPanel = new GekitoJapanTopRankinPanel(this, obj);
            }

            //----------------------------
            // button
            //----------------------------
            m_mainButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Button_Main");
            if (m_mainButton != null)
            {
                m_mainButton.onClick += OnClickMainButton;
            }

            m_gachaButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Button_Gacha");
            if (m_gachaButton != null)
            {
                m_gachaButton.onClick += OnClickGachaButton;

                // In the CBT build the gacha button stays wired but is hidden.
                if (SystemSetting.IsCBTVersion)
                {
                    m_gachaButton.Visible = false;
                }
            }

            m_questButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Button_Quest");
            if (m_questButton != null)
            {
                m_questButton.onClick += OnClickQuestButton;

                // In the CBT build the quest button stays visible but has its type set to None,
                // and OnClickQuestButton returns early there.
                if (SystemSetting.IsCBTVersion)
                {
                    m_questButton.SetType(AppUIButton.Type.None);
                }
            }

            m_closeButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_Off/Button_Close");
            if (m_closeButton != null)
            {
                m_closeButton.onClick += OnClickCloseButton;
            }

            m_matchRivalButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_On/Button_Start");
            if (m_matchRivalButton != null)
            {
                m_matchRivalButton.onClick += OnClickMatchRivalButton;
            }

            m_orderButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Header/Button_Order");
            if (m_orderButton != null)
            {
                m_orderButton.onClick += OnClickOrderButton;
            }

            // オーダーチェックラベル
            UILabel orderCheckLabel = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_On/Button_Order/Label");
            // The label text is set from a text id, and NoLocalize is called on the label right
            // after.
            if (orderCheckLabel != null)
            {
                orderCheckLabel.text = this.GetText(TextId.EVENT_FIGHTING_TOP_VICTORYROAD_ORDERCHECK);
                orderCheckLabel.NoLocalize();
            }

            m_enemyTeamPowerLabel = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_On/Label_Power");

            m_confirmEnemyOrderButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_On/Button_Order");
            if (m_confirmEnemyOrderButton != null)
            {
                m_confirmEnemyOrderButton.onClick += OnClickConfirmEnemyOrderButton;
            }

            // All victory road texts start active here. setUIAllInfo later leaves only the one
            // that matches the win count.
            m_victoryRoot = obj = gameObject.FindChild("VictoryRoad");
            if (obj != null)
            {
                m_victoryRoot.SetActive(true);

                // The three texts are looked up under the VictoryRoad object. Any that is missing
                // stays null.
                m_victoryStart = obj.FindChildPath("VictoryRoad_Text_Start");
                if (m_victoryStart != null)
                {
                    m_victoryStart.SetActive(true);
                }

                m_victorySingle = obj.FindChildPath("VictoryRoad_Text_Win_Single");
                if (m_victorySingle != null)
                {
                    m_victorySingle.SetActive(true);
                }

                m_victoryStreak = obj.FindChildPath("VictoryRoad_Text_Win_Streak");
                if(m_victoryStreak != null)
                {
                    m_victoryStreak.SetActive(true);

                    // The number sprite under the streak text is where setUIAllInfo writes the win
                    // count sprite name.
                    var victoryRoadNum = m_victoryStreak.FindChildPath("VictoryRoad_Num");
                    if(victoryRoadNum != null)
                    {
                        m_victoryStreakSprite = victoryRoadNum.GetComponent<UISprite>();
                    }
                }
            }

            m_confirmRewardButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/12Team_Circle/Button_Reward");
            if (m_confirmRewardButton != null)
            {
                m_confirmRewardButton.onClick += OnClickConfirmRewardButton;
            }

            m_overviewButton = GetButton("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Header/Button_EventDetail");
            if (m_overviewButton != null)
            {
                m_overviewButton.onClick += OnClickOverviewButton;
            }

            // 編成条件
            if ((obj = gameObject.FindChildPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Qualification")) != null)
            {
                // The array position is the condition level: 0 for Beginner, 1 for Medium, 2 for
                // High. setUITeamOrganizationQualification indexes this array with cond.level.
                string[] qualificationNames = new string[] { "Beginner", "Medium", "High" };
                for (int i = 0; i < qualificationNames.Length; ++i)
                {
                    // FindChild is called on the Qualification object for each name, and a null
                    // result leaves that slot null.
                    m_qualificationObjectList[i] = obj.FindChild(qualificationNames[i]);
                }
            }


            //----------------------------
            // bonus ui
            //----------------------------
            m_bonusTimeRootObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count");
            m_bonusTimePanelObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count/Panel");

            // The scroll view that hosts the rate telop. It is also the parent of the label that
            // the marquee scrolls.
            m_bonusRateTelopObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count/ScrollView");

            if (m_bonusRateTelopObject != null)
            {
                // marqueeBonusRateTelop
                m_marqueeBonusRateTelop = m_bonusRateTelopObject.AddComponent<UIMarquee>();
                m_marqueeBonusRateTelop.Widgets = new UIMarquee.WidgetsGroup();
                m_marqueeBonusRateTelop.Widgets.Panel = m_bonusRateTelopObject.GetComponent<UIPanel>();
                if ((obj = m_bonusRateTelopObject.FindChild("Label_Explanation")) != null)
                {
                    m_marqueeBonusRateTelop.Widgets.Label = obj.GetComponent<UILabel>();
                }
            }

            // Resolves the same ScrollView path as m_bonusRateTelopObject, this time to read its
            // UIScrollView component.
            obj = gameObject.FindChildPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count/ScrollView");
            if (obj != null)
            {
                m_scrollView_bonusRateTelop = obj.GetComponent<UIScrollView>();
            }

            //----------------------------
            // info
            //----------------------------
            // チーム戦力
            m_teamPowerLabel = GetNGUILabel("Panel_EventGekitoJapan_Top/Header/Team_Power/Label_Power");

            // 取得ポイント特効選手の人数
            m_specialEffectPlayerNumLabel = GetNGUILabel("Panel_EventGekitoJapan_Top/Header/Label_Special_Effect");

            // 交換券
            m_ticketIcontRootObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/Header/Icon_Ticket");
            if (m_ticketIcontRootObject != null)
            {
                m_sprite_ticketIcon = m_ticketIcontRootObject.GetComponent<UISprite>();
                // The CBT build hides the ticket icon. The sprite reference is still kept, so
                // setUIAllInfo still sets its sprite name.
                if (SystemSetting.IsCBTVersion)
                {
                    m_ticketIcontRootObject.SetActive(false);
                }
            }
            m_label_ticketNum = GetNGUILabel("Panel_EventGekitoJapan_Top/Header/Icon_Ticket/Label_Count");

            // 激投キー
            m_gekitoKeyObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/Header/Icon_Key");
            m_label_gekitoKey = GetLabel("Panel_EventGekitoJapan_Top/Header/Icon_Key/Label_Count");

            // ボーナスゲージ
            m_label_bonusGauge = GetNGUILabel("Panel_EventGekitoJapan_Top/Header/Bonus_Gauge/Label_Bonus_Gauge");

            // 期間
            m_label_eventTerm = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Header/Label_Term");

            // ボーナズ残時間
            m_label_bonusRestTime = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count/Panel/Time/Label_Time");


            // ボーナス倍率テロップ
            m_label_bonusPointRate = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Panel_Bonus_Count/ScrollView/Label_Explanation");

            // Only one of these two is active, chosen in setUIAllInfo by whether the current rank
            // counts as ranked in.
            m_rankInLabelObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Ranking/Ranking");
            m_rankOutLabelObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Ranking/No_Ranking");


            m_label_rank = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Ranking/Ranking/Label_Ranking");
            m_label_currentTimeOfRank = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Ranking/Label_Caption");


            m_label_gekitoPoint = GetNGUILabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Label_Pt");
            m_label_pointOfNextRank = GetLabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Label_Next_Rank_Up");

            //----------------------------
            // ランキングバナー表示
            //----------------------------
            // ランキングバナー
            m_rankingBannerObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Ranking/Banner");

            // チームサークルバナー
            m_teamCircleBannerObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/12Team_Circle/Banner");

            // ガチャバナー
            m_gachaBatterObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Button_Gacha/Banner_Gacha");

            // クエストバナー
            m_questBannerObject = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Button_Quest/Banner_Quest");

            // ボーナスポイント倍率
            m_rareTeamPointRateLabel = GetLabel("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Enemy_Team/Enemy_On/BG_Rare/Label_Point");


            // The header sprite, its Qualification child and that child's Text child are looked up
            // in turn. If a level is missing, the levels below it stay null.
            var headerRoot = GetGameObjectFromPath("Panel_EventGekitoJapan_Top/EventGekitoJapan_Top/Header");
            if (headerRoot != null)
            {
                HeaderSprite = headerRoot.GetComponent<UISprite>();
                var tmp = headerRoot.FindChildPath("Qualification");
                if (tmp != null)
                {
                    QualificationSprite = tmp.GetComponent<UISprite>();
                    tmp = tmp.FindChildPath("Text");
                    if (tmp != null)
                    {
                        OrderConditionSprite = tmp.GetComponent<UISprite>();
                    }
                }
            }
        }

        /// <summary>
        /// Public entry for a redraw. The UpdateEventInfo state uses it after the order edit
        /// response.
        /// </summary>
        public void RefleshUI(Zentenix.ProtocolService.GetExciteMatchEventInfo.Response res)
        {
            setUIAllInfo(res);
        }

        /// <summary>
        /// Redraws the whole screen from one response. It is used on first open and again after the
        /// order edit.
        /// </summary>
        private void setUIAllInfo(Zentenix.ProtocolService.GetExciteMatchEventInfo.Response res)
        {
            // 敵チーム応援バナー
            var loader = AssetLoader.Create();
            TeamLogoManager.LoadNpbTeamLogoMiddleAsync(loader, CommonDefine.BaseballTeamType.Babystars);


            // set team power
            m_teamPower = res.teamPower;
            if (m_teamPowerLabel != null)
            {
                m_teamPowerLabel.text = TextManager.GetGameParamterText(TextManager.GameParameterType.TeamPower, res.teamPower);
            }

            if(m_specialEffectPlayerNumLabel != null)
            {
                // The player count replaces the TeamPowerSpecialEffect wildcard in the localized
                // text.
                Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>();
                wildCardDic.Add(TextWildCard.TeamPowerSpecialEffect, res.eventPowerPlayerNum.ToString());
                var playeCountText = this.GetText(TextId.EVENT_FIGHTING_TOP_SPECIAL_PLAYER_NUM, wildCardDic);

                m_specialEffectPlayerNumLabel.text = playeCountText;


                // This label is looked up by path on every redraw instead of being cached in
                // InitializeUI.
                var pointLabel = this.GetNGUILabel("Panel_EventGekitoJapan_Top/Header/Label_Special_Effect_pt");
                if(pointLabel != null)
                {
                    pointLabel.text = this.GetText(TextId.EVENT_FIGHTING_SPECIAL_EFFECT_POINT_COUNT,
                        new Dictionary<TextWildCard, string>() {
                            { TextWildCard.TeamPowerSpecialEffect, res.pointEventPowerPlayerNum.ToString()},
                            { TextWildCard.TeamPowerSpecialEffectSpecialPoint, res.pointEventPowerBonusPer.ToString()},

                        });
                }
            }

            // The CBT build hides the header Text object and the special effect count label after
            // they have been filled.
            if (SystemSetting.IsCBTVersion)
            {
                var descriminationObject = gameObject.FindChildPath("Panel_EventGekitoJapan_Top/Header/Text");
                if (descriminationObject != null)
                {
                    descriminationObject.SetActive(false);
                }

                if (m_specialEffectPlayerNumLabel != null)
                {
                    m_specialEffectPlayerNumLabel.gameObject.SetActive(false);
                }
            }

            // 交換券
            if (m_sprite_ticketIcon != null)
            {
                // The icon sprite name comes from the ticket item id for the GekitoJapan shop
                // reward type.
                var itemId = res.ticketInfo.itemId;
                var spriteName = ApplicationModel.GetRewardIconSpriteName(ScenePattern.GekitoJapan, CommonDefine.PresentType.Shop, itemId);
                m_sprite_ticketIcon.spriteName = spriteName;
            }
            if (m_label_ticketNum != null)
            {
                string text = this.GetText(TextId.EVENT_FIGHTING_TOP_TICKECT_NUM,
                    new Dictionary<TextWildCard, string>() { { TextWildCard.CarriedTicket, res.ticketInfo.itemNum.ToString()} });
                m_label_ticketNum.text = text;
            }

            // 激投キー
            if(m_label_gekitoKey != null)
            {
                string text = this.GetText(TextId.EVENT_FIGHTING_TOP_KEY_COUNT,
                    new Dictionary<TextWildCard, string>() { { TextWildCard.CarriedTicket, res.keyNum.ToString() } });
                m_label_gekitoKey.Text = text;
            }

            // ボーナスゲージ
            if (m_label_bonusGauge != null)
            {
                string text = this.GetText(TextId.EVENT_FIGHTING_TOP_BONUS_GAUGE_COUNT,
                    new Dictionary<TextWildCard, string>() { { TextWildCard.EventBonusGaugeCount, res.bonusGauge.ToString() } });
                m_label_bonusGauge.text = text;
            }

            // イベント期間
            if (m_label_eventTerm != null)
            {
                string text = this.GetText(TextId.EVENT_FIGHTING_PERIOD,
                    new Dictionary<TextWildCard, string> {
                        { TextWildCard.EventPeriodStart, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(res.eventInfo.startAt) },
                        { TextWildCard.EventPeriodEnd, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(res.eventInfo.endAt.Remove(res.eventInfo.endAt.Length - 3)) }
                    });

                m_label_eventTerm.text = text;
            }

            // 残ボーナスタイム表示
            if (SystemSetting.IsCBTVersion || ((res.bonusTimeRemaingSec <= 0) && (res.isVictoryRoad != 1)))
            {
                if (m_bonusTimeRootObject != null)
                {
                    m_bonusTimeRootObject.SetActive(false);
                }
            }
            else
            {
                if (m_bonusTimeRootObject != null)
                {
                    m_bonusTimeRootObject.SetActive(true);
                }

                // ボーナスタイム
                if (m_label_bonusRestTime != null)
                {
                    // With zero seconds left, only the time panel is hidden, so the rate telop
                    // still shows.
                    if (res.bonusTimeRemaingSec <= 0)
                    {
                        m_bonusTimePanelObject.SetActive(false);
                    }
                    else
                    {
                        // This sets the starting label from the server seconds. The per-frame
                        // countdown in Update replaces it afterwards.
                        string restTime = TimeUtility.SecondToString(res.bonusTimeRemaingSec);

                        string text = this.GetText(TextId.EVENT_FIGHTING_TOP_BONUS_TIME_NUM,
                            new Dictionary<TextWildCard, string> { { TextWildCard.EventBonusRestTime, restTime } });

                        m_label_bonusRestTime.text = text;

                        // The time panel is switched back on here, because an earlier redraw or
                        // the countdown end may have hidden it.
                        m_bonusTimePanelObject.SetActive(true);
                    }
                }

                // ボーナスポイント倍率表示
                if (m_label_bonusPointRate != null)
                {
                    string text = this.GetText(TextId.EVENT_FIGHTING_TOP_BONUS_TIME,
                        new Dictionary<TextWildCard, string>() { { TextWildCard.EventBonusRatePercent, res.bonusTimeRate.ToString("F1") } });

                    if (m_marqueeBonusRateTelop != null)
                    {
                        // The marquee speed is set and the scroll restarted on each redraw with
                        // the new rate text.
                        m_marqueeBonusRateTelop.SetText(text, false, true);
                        m_marqueeBonusRateTelop.Speed = 0.2f;
                        m_marqueeBonusRateTelop.StartMarquee();
                    }
                }
            }

            // チーム編成条件
            setUITeamOrganizationQualification(res.conditions);

            // 12チームサークル
            if (m_teamCirclePanel != null)
            {
                // The circle gets the loop count, the cleared team ids and the current opponent
                // id, which is -1 or below when none is assigned.
                m_teamCirclePanel.SetUITeamCircle(res.loopCount, res.clearNpbTeamIds, res.eventNpbTeamId);
            }

            // 敵チーム
            m_enemyNpbTeamId = -1;
            if (m_enamyTeamPanel != null)
            {
                // Only Active, DuringPreliminaryTime and EventEnded change the enemy panel. Any
                // other status leaves it as it was.
                var status = (Define.CommonDefine.EventStatus)res.eventInfo.status;
                switch (status)
                {
                    case CommonDefine.EventStatus.Active:
                    case CommonDefine.EventStatus.DuringPreliminaryTime:
                        if (res.eventNpbTeamId >= 0)
                        {
                            // A nonzero isEventRareBattle is passed as true, so the panel shows
                            // the rare battle look.
                            m_enamyTeamPanel.ShowPanel(GekitoJapanEnemyTeamPanel.PanelType.EnemyAppear, res.eventNpbTeamId, res.isEventRareBattle != 0 ? true : false);
                            m_enemyNpbTeamId = res.eventNpbTeamId;
                            // The High difficulty entry is the one whose power is shown. Match
                            // start and the rival order check use the same entry.
                            m_enemyTeamPowerLabel.text = res.difficulties[(int)CommonDefine.EventDifficultyLevel.High].teamPower.ToString();

                            // if is victory road change text color
                            m_enemyTeamPowerLabel.color = (res.isVictoryRoad == 1 && (res.victoryRoadWinCount > 0)) ? TeamPowerLabelStreakColor : TeamPowerLabelDefaultColor;

                            if (res.isVictoryRoad == 1)
                            {
                                m_victoryRoot.SetActive(true);

                                m_victoryStart.SetActive(false);
                                m_victorySingle.SetActive(false);
                                m_victoryStreak.SetActive(false);

                                // 0 wins shows the start text and 1 win shows the single-win text.
                                // 2 to 11 wins show the streak text with sprite
                                // "UIparts_VictoryRoad_Win_Num_" plus the count, for example 5
                                // gives "..._Num_5". At 12 or more, none of the three texts is
                                // shown.
                                switch (res.victoryRoadWinCount)
                                {
                                    case 0:
                                        m_victoryStart.SetActive(true);
                                        break;

                                    case 1:
                                        m_victorySingle.SetActive(true);
                                        break;
                                    default:

                                        if(1 < res.victoryRoadWinCount && res.victoryRoadWinCount < 12)
                                        {
                                            m_victoryStreak.SetActive(true);
                                            m_victoryStreakSprite.spriteName = "UIparts_VictoryRoad_Win_Num_" + res.victoryRoadWinCount;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                m_victoryRoot.SetActive(false);
                            }
                        }
                        else
                        {
                            // With no opponent, the panel shows EnemyNone with team id -1 and
                            // victory road texts are hidden.
                            m_enamyTeamPanel.ShowPanel(GekitoJapanEnemyTeamPanel.PanelType.EnemyNone, -1, false);

                            m_victoryRoot.SetActive(false);
                        }
                        break;

                    case CommonDefine.EventStatus.EventEnded:
                        // After the event ends, the panel shows its grace view and victory road
                        // texts are hidden.
                        m_enamyTeamPanel.ShowPanel(GekitoJapanEnemyTeamPanel.PanelType.EventGrace, -1, false);

                        m_victoryRoot.SetActive(false);
                        break;
                }

                if(m_rareTeamPointRateLabel != null)
                {
                    // The scene manager turns the numeric rare team bonus rate into the text
                    // placed into the label template.
                    var rareTeamRateText = GekitoJapanSceneManager.GetRareTeamRateText(res.rareTeamBonusRate);

                    var text = this.GetText(TextId.EVENT_FIGHTING_TOP_RARE_MULTIPLE,
                        new Dictionary<TextWildCard, string>() { { TextWildCard.EventBattle_RareTeamBonusRate, rareTeamRateText } });

                    m_rareTeamPointRateLabel.Text = text;
                }
            }

            // 試合スタートボタン
            if (m_matchRivalButton != null)
            {
                // The start button is enabled when at least one condition is cleared.
                var isClear = isConditionClear(res.conditions);
                m_matchRivalButton.Enabled = isClear;
                // The label text follows the same flag as the enabled state.
                string text = (isClear) ? TextId.EVENT_FIGHTING_TOP_GAME_START : TextId.EVENT_FIGHTING_TOP_CANT_GAME_START;
                m_matchRivalButton.Text = GetText(text);
            }

            // ランキング
            // 激投ポイント
            if (m_label_gekitoPoint != null)
            {
                string text = GetText(TextId.EVENT_FIGHTING_RANKING_NOW_POINT,
                    new Dictionary<TextWildCard, string>() { { TextWildCard.EventPoint, res.rankInfo.eventPoint.ToString() } });
                m_label_gekitoPoint.text = text;
            }

            // 現在の順位
            if (m_label_rank != null)
            {
                // Stays empty only if neither branch below runs, which cannot happen because the
                // if has an else.
                string text = string.Empty;
                int eventRank = res.rankInfo.eventRank;
                // The scene manager decides from the rank number whether the player is inside the
                // ranking. Each branch shows one of the two objects and picks the matching text.
                bool isRankIn = m_gekitoJapanSceneManager.IsRankIn(eventRank);
                if (isRankIn)
                {
                    if (m_rankInLabelObject != null)
                    {
                        m_rankInLabelObject.SetActive(true);
                    }
                    if (m_rankOutLabelObject != null)
                    {
                        m_rankOutLabelObject.SetActive(false);
                    }

                    text = GetText(TextId.EVENT_FIGHTING_RANKING_RANKING,
                        new Dictionary<TextWildCard, string>() { { TextWildCard.Rank, TextManager.Instance.GetWildcardTextStanding(res.rankInfo.eventRank) } });
                }
                else
                {
                    if (m_rankInLabelObject != null)
                    {
                        m_rankInLabelObject.SetActive(false);
                    }
                    if (m_rankOutLabelObject != null)
                    {
                        m_rankOutLabelObject.SetActive(true);
                    }
                    text = GetText(TextId.EVENT_FIGHTING_TOP_RANKING_OUT);
                }

                m_label_rank.text = text;
            }

            // ランキング更新時間
            if (m_label_currentTimeOfRank != null)
            {
                // After the event ends, the ranking update time is left blank.
                if (res.eventInfo.status == (int)Define.CommonDefine.EventStatus.EventEnded)
                {
                    m_label_currentTimeOfRank.text = string.Empty;
                }
                else
                {
                    string text = GetText(TextId.EVENT_FIGHTING_RANKING_NOW_TIME,
                        new Dictionary<TextWildCard, string>() { { TextWildCard.LastUpdateTime, GekitoJapanSceneManager.GetTimeStringFromDateTimeString(res.rankInfo.lastUpdateAt) } });
                    m_label_currentTimeOfRank.text = text;
                }
            }

            // 次の順位
            if (m_label_pointOfNextRank != null)
            {
                int nextReqPoint = res.rankInfo.requireEventPoint;
                // The next-rank line shows only when more points are required, that is, for a
                // value above 0.
                if (nextReqPoint > 0)
                {
                    m_label_pointOfNextRank.Visible = true;

                    string text = GetText(TextId.EVENT_FIGHTING_TOP_RANKING_NEXT,
                        new Dictionary<TextWildCard, string>() { { TextWildCard.EventNextRankPoint, nextReqPoint.ToString() } });
                    m_label_pointOfNextRank.Text = text;
                }
                else
                {
                    m_label_pointOfNextRank.Visible = false;
                }
            }

            //---------------------
            // AppUIButton 
            //---------------------
            // オーダーボタン
            if (m_orderButton != null)
            {
                // Order editing is disabled once the event has ended.
                m_orderButton.Enabled = (res.eventInfo.status == (int)CommonDefine.EventStatus.EventEnded) ? false : true;
            }

            //------------------------
            // バナー
            //------------------------
            // チームサークルバナー
            if (m_teamCircleBannerObject != null && res.eventInfo.achievedRewardBannerUrl != string.Empty)
            {
                var texture = m_teamCircleBannerObject.GetComponent<UITexture>();
                texture.mainTexture = null;
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.GekitoJapan, res.eventInfo.achievedRewardBannerUrl);
            }

            // ランキングページへボタンバナー
            if (m_rankingBannerObject != null && res.eventInfo.rankingBannerUrl != string.Empty)
            {
                var texture = m_rankingBannerObject.GetComponent<UITexture>();
                texture.mainTexture = null;
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.GekitoJapan, res.eventInfo.rankingBannerUrl);
            }

            // クエストバナー
            if (m_questBannerObject != null && res.eventInfo.questBannerUrl != string.Empty)
            {
                var texture = m_questBannerObject.GetComponent<UITexture>();
                texture.mainTexture = null;
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.GekitoJapan, res.eventInfo.questBannerUrl);

                // This check sits inside the quest banner block, so the button is disabled only
                // when the quest banner URL is non-empty.
                var status = (Define.CommonDefine.EventStatus)res.eventInfo.status;
                // After the event ends, the quest button stops reacting and its tween is turned
                // off.
                if (status == CommonDefine.EventStatus.EventEnded)
                {
                    UIButton button = m_questButton.gameObject.GetComponent<UIButton>();
                    m_questButton.TweenTarget = false;
                    m_questButton.Enabled = false;
                }
            }

            // ガチャページへのバナー
            if (m_gachaBatterObject != null && res.eventInfo.shopBannerUrl != string.Empty)
            {
                var texture = m_gachaBatterObject.GetComponent<UITexture>();
                texture.mainTexture = null;
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.GekitoJapan, res.eventInfo.shopBannerUrl);
            }
            /* ↓勝ち抜き時のみ */
            if (res.isVictoryRoad == 1)
            {
                if(HeaderSprite != null)
                {
                    HeaderSprite.color = HeaderVictoryRoadColor;
                }

                if(QualificationSprite != null)
                {
                    QualificationSprite.color = QualificationVictoryRoadColor;
                }

                if(OrderConditionSprite != null)
                {
                    OrderConditionSprite.color = OrderConditionVictoryRoadColor;
                }
            }
            else
            {
                if (HeaderSprite != null)
                {
                    HeaderSprite.color = HeaderDefaultColor;

                }
                if (QualificationSprite != null)
                {
                    QualificationSprite.color = QualificationDefaultColor;
                }

                if (OrderConditionSprite != null)
                {
                    OrderConditionSprite.color = OrderConditionDefaultColor;
                }
            }
        }

        /// <summary>
        /// Formats team power in the same way setUIAllInfo does and writes it only when the label
        /// exists.
        /// </summary>
        private void setTeamPowerUI(int teamPower)
        {
            if (m_teamPowerLabel != null)
            {
                var ret = TextManager.GetGameParamterText(TextManager.GameParameterType.TeamPower, teamPower);
                m_teamPowerLabel.text = ret;
            }
        }

        /// <summary>
        /// Returns true when any condition has isClear != 0. An empty list returns false.
        /// </summary>
        private bool isConditionClear(List<ProtocolService.Param.ExciteMatchCondition> conditionList)
        {
            bool ret = false;
            foreach (var cond in conditionList)
            {
                if (cond.isClear != 0)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Truncates m_bonusTimeRestTime to whole seconds, so 59.9 becomes 59, before formatting it
        /// as time text.
        /// </summary>
        private void setBonusTimeRestUI(float restTime)
        {
            if (m_label_bonusRestTime != null)
            {
                // 秒→時間文字列へ

                int ms = (int)m_bonusTimeRestTime;
                string restTime2 = TimeUtility.SecondToString(ms);


                string text = this.GetText(TextId.EVENT_FIGHTING_TOP_BONUS_TIME_NUM,
                    new Dictionary<TextWildCard, string> { { TextWildCard.EventBonusRestTime, restTime2 } });

                m_label_bonusRestTime.text = text;
            }
        }

        /// <summary>
        /// The TimeSpan overload that Update uses every frame. The formatter receives three false
        /// flags.
        /// </summary>
        private void setBonusTimeRestUI(System.TimeSpan restTimeSpan)
        {
            if (m_label_bonusRestTime != null)
            {
                // 秒→時間文字列へ
                string restTime = TimeUtility.TimeSpanToStr(restTimeSpan, false, false, false);

                string text = this.GetText(TextId.EVENT_FIGHTING_TOP_BONUS_TIME_NUM,
                    new Dictionary<TextWildCard, string> { { TextWildCard.EventBonusRestTime, restTime } });

                m_label_bonusRestTime.text = text;
            }
        }

        private void setUITeamOrganizationQualification(List<ProtocolService.Param.ExciteMatchCondition> conditions)
        {
            // Clear icons are hidden first, so a level that is missing from the response shows as
            // not cleared.
            for (int i = 0; i < m_qualificationObjectList.Length; ++i)
            {
                var clearIcon = UnityExtention.FindChild(m_qualificationObjectList[i], "Clear_Icon", true);
                if (clearIcon != null)
                {
                    clearIcon.SetActive(false);
                }
            }

            foreach (var cond in conditions)
            {
                // cond.level is used directly as an index into the three qualification slots, so
                // it must be 0, 1 or 2.
                int index = cond.level;
                // A null clear icon, for example from a missing slot, is skipped.
                var clearIcon = UnityExtention.FindChild(m_qualificationObjectList[index], "Clear_Icon", true);
                if (clearIcon != null)
                {
                    // Only a nonzero isClear shows the icon. Later conditions with the same level
                    // overwrite earlier ones.
                    clearIcon.SetActive(cond.isClear != 0 ? true : false);
                }
            }
        }

        //-----------------------------------------------------
        // callback
        //-----------------------------------------------------

        /// メイン画面へボタン
        private void OnClickMainButton(System.Object sender, System.Object args)
        {
            // The window closes straight to the main screen without any confirmation.
            Close(EventType.GotoMain);
        }

        /// <summary>
        /// Does nothing before the first response, because m_eventInfo is still null.
        /// </summary>
        private void OnClickConfirmRewardButton(System.Object sender, System.Object args)
        {
            if (m_eventInfo != null)
            {
                // Exterior opens webUrl in a web view and Interior opens the info scene on the
                // matching tab. Any other value does nothing.
                if (m_eventInfo.response.eventInfo.detailOpenStatus == (int)CommonDefine.EventDetailOpenStatus.Exterior)
                {
                    string url = m_eventInfo.response.eventInfo.webUrl;
                    WebViewHelper.Open(url);
                }
                else if (m_eventInfo.response.eventInfo.detailOpenStatus == (int)CommonDefine.EventDetailOpenStatus.Interior)
                {
                    AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
                    if (uiSystem != null)
                    {
                        // The info scene is created without a parent and opens on the Achieved
                        // tab.
                        var sceneManager = InfoEventGekitoJapanSceneManager.CreateSceneManager(null, InfoEventGekitoJapanTopWindow.ActiveInfoTab.Achieved);
                        uiSystem.AddUIScene(sceneManager);

                        // The handler is attached after the scene is added. When the scene reports
                        // it is initialized, OnInitializedInfoEventGekitoJapan starts it with this
                        // window's data.
                        sceneManager.onInitialized += OnInitializedInfoEventGekitoJapan;
                    }
                }
            }
        }

        /// <summary>
        /// Works the same as the reward button, but opens the info scene on the Overview tab.
        /// </summary>
        private void OnClickOverviewButton(System.Object sender, System.Object args)
        {
            if (m_eventInfo != null)
            {
                if (m_eventInfo.response.eventInfo.detailOpenStatus == (int)CommonDefine.EventDetailOpenStatus.Exterior)
                {
                    string url = m_eventInfo.response.eventInfo.webUrl;
                    WebViewHelper.Open(url);
                }
                else if (m_eventInfo.response.eventInfo.detailOpenStatus == (int)CommonDefine.EventDetailOpenStatus.Interior)
                {
                    AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
                    if (uiSystem != null)
                    {
                        var sceneManager = InfoEventGekitoJapanSceneManager.CreateSceneManager(null, InfoEventGekitoJapanTopWindow.ActiveInfoTab.Overview);
                        uiSystem.AddUIScene(sceneManager);

                        sceneManager.onInitialized += OnInitializedInfoEventGekitoJapan;
                    }
                }
            }
        }

        /// <summary>
        /// The info scene is looked up again from the UI system rather than from sender. The first
        /// scene of that type that the UI system returns is started.
        /// </summary>
        private void OnInitializedInfoEventGekitoJapan(object sender, object args)
        {
            var uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();

            var sceneManager = uiSystem.GetUIScene<InfoEventGekitoJapanSceneManager>();

            // The info scene is started with the response this window last received.
            sceneManager.Start(m_eventInfo.response);
        }

        private void OnClickGachaButton(System.Object sender, System.Object args)
        {
            // Nothing happens when no handler is attached to onGotoAnotherScene.
            onGotoAnotherScene?.Invoke(this, CommonDefine.QuestLink.Gacha);
        }

        private void OnClickQuestButton(System.Object sender, System.Object args)
        {
            // The quest window never opens in the CBT build. The button there was also set to
            // AppUIButton.Type.None.
            if (SystemSetting.IsCBTVersion)
            {
                return;
            }

            // The parent scene is cast again here instead of using the stored manager, so this
            // still works after Dispose has cleared that field.
            GekitoJapanSceneManager gekitoManager = (GekitoJapanSceneManager)ParentScene;
            if (gekitoManager != null)
            {
                // The quest window is fetched from the scene manager, and the close handler is
                // attached before Open so that no close is missed.
                m_gekitoJapanQuestWindow = (EventQuestWindow)gekitoManager.GetWindow(GekitoJapanSceneManager.WindowType.Quest);
                if (m_gekitoJapanQuestWindow != null)
                {
                    m_gekitoJapanQuestWindow.onClose += OnCloseQuestWindow;

                    // The quest window receives the GekitoJapan scene pattern and the Event quest
                    // type as its open arguments.
                    object[] questArgs = new object[] { ScenePattern.GekitoJapan, CommonDefine.QuestType.Event };
                    m_gekitoJapanQuestWindow.Open(questArgs);
                }
            }
        }
        // エクサイトクエストウィンドウを閉じる
        private void OnCloseQuestWindow(System.Object sender, System.Object args)
        {
            // A close from any other quest window is ignored, and this handler stays attached in
            // that case.
            EventQuestWindow eventQuestWinodw = (EventQuestWindow)sender;
            if (eventQuestWinodw != null && eventQuestWinodw == m_gekitoJapanQuestWindow)
            {
                // The handler is detached after one close, so each open adds it only once.
                m_gekitoJapanQuestWindow.onClose -= OnCloseQuestWindow;

                // A null argument list means the quest window closed without a follow-up action.
                object[] argList = (object[])args;
                if (argList != null)
                {
                    // argList[0] holds the quest window's event type, and for GotoAnotherScene
                    // argList[1] holds the QuestLink.
                    EventQuestWindow.EventType eventType = (EventQuestWindow.EventType)(int)argList[0];
                    switch (eventType)
                    {
                        case EventQuestWindow.EventType.GotoAnotherScene:
                            {
                                CommonDefine.QuestLink queType = (CommonDefine.QuestLink)(int)argList[1];
                                switch (queType)
                                {
                                    case CommonDefine.QuestLink.Order:
                                        // オーダー編成
                                        this.OpenTeamOrder();
                                        break;
                                    case CommonDefine.QuestLink.ShoppingPass:
                                        // 生放送準備ができていない
                                        break;
                                    default:
                                        // Every other link is forwarded to the owner through
                                        // onGotoAnotherScene.
                                        this.onGotoAnotherScene?.Invoke(this, queType);
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void OnClickCloseButton(System.Object sendr, System.Object args)
        {
            // Closes toward the excite match screen, like the Close state but without the dialog
            // sound.
            Close(EventType.GotoExciteMatch);
        }

        private void OnClickMatchRivalButton(System.Object sender, System.Object args)
        {
            // Starts against the High difficulty team. The shortcut flag is passed back through
            // onStartMatch.
            RequestStartExciteMatchEventGame(m_eventInfo.response.difficulties[(int)CommonDefine.EventDifficultyLevel.High].teamId, true);
        }

        /// <summary>
        /// Does nothing when no ExciteMatchSceneWorker exists. The match id is read from
        /// ExciteMatchSceneWorker's static property, not from the worker found.
        /// </summary>
        private void OnClickOrderButton(System.Object sender, System.Object args)
        {
            var exciteManager = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (exciteManager != null)
            {
                // The team organization scene gets the battle type, that match id and the
                // GekitoJapan mode as its arguments.
                var matchId = ExciteMatchSceneWorker.ExciteMatchId;
                SceneManager.AddScene(ScenePattern.TeamOrganization, 
                    new object[] { CommonDefine.GameBattleType.Exite, matchId, TeamOrganizationSceneWorker.ExciteMatchMode.GekitoJapan });
                // Waiting for the scene to exist lets the Update loop attach
                // OnCloseTeamOrganization.
                m_state = State.WaitOrderEditOpen;
            }
        }

        /// <summary>
        /// Same steps as OnClickOrderButton, used when the quest window asks for the order link.
        /// </summary>
        private void OpenTeamOrder()
        {
            var exciteManager = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (exciteManager != null)
            {
                var matchId = ExciteMatchSceneWorker.ExciteMatchId;
                SceneManager.AddScene(ScenePattern.TeamOrganization, 
                    new object[] { CommonDefine.GameBattleType.Exite, matchId, TeamOrganizationSceneWorker.ExciteMatchMode.GekitoJapan });
                m_state = State.WaitOrderEditOpen;
            }
        }

        /// <summary>
        /// The sender is the team organization worker that raised onTerminateStart.
        /// </summary>
        private void OnCloseTeamOrganization(object sender, object args)
        {
            TeamOrganizationSceneWorker worker = (TeamOrganizationSceneWorker)sender;
            if (sender != null)
            {
                // The top bar is made active again when the editor starts terminating.
                var topBarSceneWorker = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topBarSceneWorker != null)
                {
                    topBarSceneWorker.TopBarArea.SetActive(true);
                }
                // The handler is detached before the refresh is requested. The next Update then
                // re-fetches event info, because the team power and conditions may have changed.
                m_teamOrganizationSceneWorker.onTerminateStart -= OnCloseTeamOrganization;

                m_teamOrganizationSceneWorker = null;

                m_state = State.RequestEventAfterOrdeEdit;
            }
        }

        /// ボーナスランス
        private void setupBonusRestTime(int restSec, bool isVictory)
        {
            // Bonus time counts only when restSec > 0. For example, 3725 seconds becomes a
            // TimeSpan of 01:02:05, and its string is what the timer receives as the end time.
            m_isBonusTime = (restSec > 0);
            if (m_isBonusTime)
            {
                // For example, 90 seconds gives 00:01:30. Values above 59 seconds carry into
                // minutes and hours through the TimeSpan constructor.
                m_bonusRestTimeSpan = new System.TimeSpan(0, 0, restSec);
                if (m_countDownTimer != null)
                {
                    var timeStr = m_bonusRestTimeSpan.ToString();
                    // The timer is restarted with the new end time. A response with zero seconds
                    // leaves the timer as it was.
                    m_countDownTimer.SetEndTime(timeStr, false, true, true);
                }
            }

            if(m_bonusTimeRootObject != null)
            {
                // The root stays visible during bonus time or on victory road. On victory road,
                // only the inner time panel is switched off later.
                m_bonusTimeRootObject.SetActive(m_isBonusTime || isVictory);
            }
        }

        /// <summary>
        /// Follows the same rule as the countdown branch in Update: on victory road only the inner
        /// time panel is hidden.
        /// </summary>
        private void OnBonusRestTimeZero()
        {
            m_isBonusTime = false;
            if(m_bonusTimeRootObject != null)
            {
                if (m_eventInfo.response.isVictoryRoad == 1)
                {
                    m_bonusTimePanelObject.SetActive(false);
                }
                else
                {
                    m_bonusTimeRootObject.SetActive(false);
                }
            }
        }

        /// イベント試合開始サーバリクエスト
        private void RequestStartExciteMatchEventGame(long team_id, bool shortCut)
        {
            // Stored so the response handler can pass the flag on, because the response itself
            // does not carry it.
            m_clickShortCut = shortCut;

            // A new protocol object is created for each tap. The request carries the locked event
            // id and the chosen opponent team id.
            var protocol = new Zentenix.ProtocolService.StartExciteMatchEventGame();
            protocol.request.eventId = m_eventId;
            protocol.request.opponentTeamId = team_id;
            protocol.onReceiveResponse += OnReceiveStartExciteMatchEventGameResponse;
            ProtocolManager.Request(protocol);
        }

        /// イベント試合開始レスポンス
        private void OnReceiveStartExciteMatchEventGameResponse(Zentenix.ProtocolService.ProtocolServiceBase res)
        {
            // The response is read with an as cast, and its status decides whether the cache is
            // filled and the event raised, or a server error is shown.
            Zentenix.ProtocolService.StartExciteMatchEventGame.Response ret = res.responseObject as Zentenix.ProtocolService.StartExciteMatchEventGame.Response;

            if (ret.status == (int)Define.ErrorCode.StatusCode.NoError)
            {
                // With no scene data, nothing is cached but onStartMatch is still raised.
                if (ret.sceneDatalist.IsNullOrEmpty() == false)
                {
                    // Game ids and scene data are paired by position. Pairing stops once the game
                    // ids run out, and an id already in the cache is not added again.
                    List<long> gameIdArray = ret.gameResults.Select(x => { return x.gameId; }).ToList();

                    int idx = 0;
                    foreach (var data in ret.sceneDatalist)
                    {
                        // For example, with three scene data entries and two game results, the
                        // third entry is dropped.
                        if (idx >= gameIdArray.Count)
                        {
                            break;
                        }
                        else
                        {
                            if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameIdArray[idx]))
                            {
                                ++idx;
                                continue;
                            }
                            // The key is the game id from the same position in gameResults.
                            ScoreBoardWorker.cacheCollection.ExciteSceneBinary.Add(gameIdArray[idx], data);
                        }
                        ++idx;
                    }
                }

                if (onStartMatch != null)
                {
                    // The event data is laid out as [0] the start response, [1] the opponent as
                    // TeamNo (-1 when none was shown), and [2] the shortcut flag.
                    object[] eventData = new object[]{ret, (Define.Player.TeamNo)m_enemyNpbTeamId, m_clickShortCut};

                    onStartMatch(this, eventData);
                }
            }
            else
            {
                // On failure the server error dialog is shown, and onStartMatch is not raised.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(ret.status);
            }
        }

        /// 敵チームのオーダー確認ボタン
        private void OnClickConfirmEnemyOrderButton(System.Object sender, System.Object args)
        {
            // Does nothing when the excite match worker is not present.
            ExciteMatchSceneWorker exciteManager = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (exciteManager != null)
            {
                // Shows the order of the High difficulty team, together with the player's last
                // received team power and the locked event id.
                exciteManager.OpenEventOrderList(m_eventInfo.response.difficulties[(int)CommonDefine.EventDifficultyLevel.High].teamId, m_teamPower, (Define.Player.TeamNo)m_enemyNpbTeamId, m_eventId);
            }
        }
    }
}
