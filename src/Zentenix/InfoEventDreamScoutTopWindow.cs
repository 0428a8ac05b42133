/*
 * Shows the information window for a Dream Scout event. Open starts a coroutine that sends the
 * info, detail and ranking requests as one batch. Setup then fills the header labels and opens the
 * window, but only if every response status is accepted. Four tab toggles (overview, interim
 * ranking, final ranking and win count) each rebuild the one shared scroll list from scratch:
 * RemoveAll, then a builder that appends items through InformationDialogUtility and the local
 * table helpers, then Open(true). Drawing is blocked until the open animation calls OnOpen, which
 * draws the requested tab and then enables the confirm sound. On the win-count tab, twelve team
 * buttons change m_selectTeam, and ChangeWinRewardTab refills rows that were sized for the team
 * with the most rewards.
 */
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PresentType = Zentenix.Define.CommonDefine.PresentType;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
    /// <summary>
    /// A window whose content lives in one scroll view shared by all tabs. Its state has three
    /// parts. UI references are found once in InitializeUI. The three server responses are stored
    /// by CoOpen. Per-tab state (m_selectTeam, m_winRewardTableList, m_winRewardProgress,
    /// m_bonusCoutionIndex) is reset or overwritten by the tab builders. The constructor passes
    /// AppUIWindow.Type.None and two true flags to the base class and builds the UI at once, so the
    /// toggles and the scroll view controller already exist when Open runs.
    /// </summary>
    public class InfoEventDreamScoutTopWindow : AppUIWindow
    {
        /// <summary>
        /// テーブルの余白
        /// </summary>
        private const int m_tableBlank = 2;

        /// <summary>
        /// テーブルのサイズS
        /// </summary>
        private const int m_tableS = 0;

        /// <summary>
        /// テーブルのサイズM
        /// </summary>
        private const int m_tableM = 5;

        /// <summary>
        /// チームトグル用のグループ指定
        /// </summary>
        private const int m_toggleGroup = 11;

        /// <summary>
        /// 各処理間の待機時間
        /// </summary>
        private const float m_waitTime = 0.5f;

        /// <summary>
        /// 開くタブ
        /// </summary>
        public enum ActiveInfoTab
        {
            /// <summary>
            /// Opens the overview tab at the top of the list.
            /// </summary>
            Overview,
            /// <summary>
            /// Also opens the overview tab, but SetupOverview scrolls to the combo bonus title the
            /// first time the tab is drawn.
            /// </summary>
            Overview_ComboBonus,
            /// <summary>
            /// Opens the interim ranking tab, which Setup may disable when the interim and final
            /// deadlines are equal.
            /// </summary>
            MiddleRanking,
            /// <summary>
            /// Opens the final ranking tab.
            /// </summary>
            LastRanking,
            /// <summary>
            /// Opens the per-team win count tab, starting from the first team in the sorting order.
            /// </summary>
            Achieved
        }

        /// <summary>
        /// 開くタブ
        /// </summary>
        private ActiveInfoTab m_activeInfoTab;

        /// <summary>
        /// タイトル
        /// </summary>
        private AppUILabel m_titleLabel;

        /// <summary>
        /// イベント期間
        /// </summary>
        private AppUILabel m_eventLimitTimeLabel;

        /// <summary>
        /// 開催期間タイトル
        /// </summary>
        private AppUILabel m_eventLimitTitleLabel;

        /// <summary>
        /// 報酬受け取り期間
        /// </summary>
        private AppUILabel m_eventRewardLimitTimeLabel;

        /// <summary>
        /// 報酬受け取り期間タイトル
        /// </summary>
        private AppUILabel m_eventRewardLimitTitleLabel;

        /// <summary>
        /// イベント概要トグル
        /// </summary>
        private UIToggle m_overviewToggle;

        /// <summary>
        /// 中間ランキング
        /// </summary>
        private UIToggle m_middleRankingToggle;

        /// <summary>
        /// 最終ランキング
        /// </summary>
        private UIToggle m_lastRankingToggle;

        /// <summary>
        /// チーム別勝利数報酬トグル
        /// </summary>
        private UIToggle m_winCountToggle;

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private AppUIButton m_closeButton;

        /// <summary>
        /// スクロールビューコントローラ
        /// </summary>
        private AppUIScrollViewController m_scrollViewController;

        /// <summary>
        /// 我がチーム進捗度
        /// </summary>
        private GameObject m_winRewardProgress;

        /// <summary>
        /// 表示する勝利数報酬項目リスト
        /// </summary>
        private List<GameObject> m_winRewardTableList = new List<GameObject>();

        /// <summary>
        /// 表示可能な最大勝利数
        /// </summary>
        private int maxWinReward;

        /// <summary>
        /// ドリームスカウト詳細情報
        /// </summary>
        private GetDreamScoutDetail.Response m_getDreamScoutDetailResponse = null;

        /// <summary>
        /// ドリームスカウト情報
        /// </summary>
        private GetDreamScoutInfo.Response m_getDreamScoutInfoResponse = null;

        /// <summary>
        /// ドリームスカウトランキング情報
        /// </summary>
        private GetDreamScoutRanking.Response m_getDreamScoutRankingResponse = null;

        /// <summary>
        /// 説明文表示のユーティリティ
        /// </summary>
        private InformationDialogUtility m_informationUtil = null;

        /// <summary>
        /// 取得プレイヤー情報の通常ボーナス Dictionary <PlayerPlayerArchiveId > <PlayerInfo>
        /// </summary>
        private Dictionary<int, PlayerInfo> m_dicPlayerInfoMin;

        /// <summary>
        /// 取得プレイヤー情報のLVMAXボーナス Dictionary <PlayerArchiveId > <PlayerInfo>
        /// </summary>
        private Dictionary<int, PlayerInfo> m_dicPlayerInfoMax;

        /// <summary>
        /// とれるかもリスト プレイヤー
        /// </summary>
        private List<InformationDialogUtility.PickupInfo> m_pickupPlayerList;

        /// <summary>
        /// とれるかもリスト マネージャー
        /// </summary>
        private List<InformationDialogUtility.PickupInfo> m_pickupManagerList;

        /// <summary>
        /// とれるかもリスト アイテム
        /// </summary>
        private List<InformationDialogUtility.PickupInfo> m_pickupItemList;

        /// <summary>
        /// チームボタンが並ぶ順番
        /// </summary>
        private List<TeamNo> m_teamList;

        /// <summary>
        /// 表示するタブのチームNo
        /// </summary>
        private TeamNo m_selectTeam;

        /// <summary>
        /// Label of the interim ranking tab. InitializeUI sets its text, and Setup recolors it:
        /// white normally, grey when the interim tab is disabled.
        /// </summary>
        private UILabel m_middleRankingTabLabel;

        /// <summary>
        /// リクエストが成功したか
        /// </summary>
        bool m_responseSuccess = false;

        /// <summary>
        /// 初期化済みか
        /// </summary>
        private bool isSetuped = false;

        /// <summary>
        /// Open制御用
        /// </summary>
        private bool m_isOpened = false;

        /// <summary>
        /// コンボボーナス説明文のインデックス
        /// </summary>
        private int m_bonusCoutionIndex = 0;

        /// <param name="parent">親</param>
        /// <param name="go">ウィンドウに設定するGameObject</param>
        /// <param name="activeInfo">開くタブ</param>
        public InfoEventDreamScoutTopWindow(AppUIControl parent, GameObject go, ActiveInfoTab activeInfo)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            // プロパティ初期化
            m_activeInfoTab = activeInfo;

            // UI初期化
            InitializeUI();
        }

        /// <summary>
        /// Only forwards to the base class; this window releases none of its own state here.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Only forwards the frame time to the base class. All work in this window is driven by
        /// toggles, buttons and the open coroutine.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// Called to show the window, but the real display is deferred. First it creates the list
        /// helper from prefabs held by the parent scene.
        /// </summary>
        public override void Open(object args)
        {
            // The cast throws InvalidCastException if the window is hosted by any other scene
            // type. Every helper below repeats the same cast to read its prefabs.
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            // These six prefabs and the scene's mini card prefab go to InformationDialogUtility,
            // which uses them for its text, blank, title and pickup rows.
            GameObject labelPrefab = parentScene.GetPrefabObject("label_listitem_explanatorytext");
            GameObject blankPrefab = parentScene.GetPrefabObject("listitem_blank_24");
            GameObject titlePrefab = parentScene.GetPrefabObject("listitem_title_small");
            GameObject eventPlayerPrefab = parentScene.GetPrefabObject("listitem_set_player");
            GameObject eventManagerPrefab = parentScene.GetPrefabObject("listitem_set_manager");
            GameObject omakePrefab = parentScene.GetPrefabObject("listitem_set_omake");

            // m_scrollViewController was made by InitializeUI in the constructor, so the helper
            // appends into the same list that every tab builder clears. A new helper replaces the
            // previous one on each Open call.
            m_informationUtil = new InformationDialogUtility(m_scrollViewController, blankPrefab, labelPrefab, titlePrefab, eventPlayerPrefab, eventManagerPrefab, omakePrefab, parentScene.m_miniCardPrefab);

            // Open only builds the helper and then starts the request coroutine on the
            // ApplicationCore singleton. The window itself becomes visible later, when Setup calls
            // Open() after every response has been checked.
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOpen());
        }

        /// <summary>
        /// Openアニメーションが終了
        /// </summary>
        public void OnOpen(object sender, object args)
        {
            // Every Setup* tab builder returns early until this flag is set. Toggle changes fired
            // while building the UI, before the open animation ends, therefore draw nothing.
            m_isOpened = true;

            // The tab toggles were already set in InitializeUI before m_isOpened became true, so
            // their change callbacks drew nothing. This switch draws the requested tab once the
            // window has finished opening.
            switch (m_activeInfoTab)
            {
                // Both overview variants draw through OnChangeOverview, and SetupOverview tells
                // them apart by m_activeInfoTab.
                case ActiveInfoTab.Overview:
                case ActiveInfoTab.Overview_ComboBonus:
                    // The check reads the toggle's startsActive flag, not its value. When the flag
                    // is false nothing is drawn here, and the list stays empty until a toggle
                    // changes.
                    if (m_overviewToggle.startsActive)
                    {
                        // Calling the handler directly runs SetupOverview now that m_isOpened is
                        // true. isSetuped is still false at this point, so no sound plays.
                        OnChangeOverview();
                    }
                    break;
                case ActiveInfoTab.MiddleRanking:
                    // Same pattern for the interim ranking tab, guarded by its own toggle's flag.
                    if (m_middleRankingToggle.startsActive)
                    {
                        OnChangeMiddleRanking();
                    }
                    break;
                case ActiveInfoTab.LastRanking:
                    // The final ranking tab is drawn only when its toggle starts active.
                    if (m_lastRankingToggle.startsActive)
                    {
                        OnChangeLastRanking();
                    }
                    break;
                case ActiveInfoTab.Achieved:
                    // For the win count tab, OnChangeWinCount resets m_selectTeam to the first
                    // team before building.
                    if (m_winCountToggle.startsActive)
                    {
                        OnChangeWinCount();
                    }
                    break;
            }

            // This is set only after the first tab has been drawn. The OnChange* and SetTeam*
            // handlers skip the confirm sound until then, so opening the window is silent.
            isSetuped = true;
        }

        /// <summary>
        /// Coroutine started by Open. It sends the info, detail and ranking requests as one batch,
        /// waits for the batch, then checks each response's status in that order. The first
        /// rejected status shows an error dialog and stops the coroutine, so the later responses
        /// are never stored. Setup is called only when all three pass.
        /// </summary>
        IEnumerator CoOpen()
        {
            //プロトコールを投げてレスポンスを取得する。
            ProtocolServiceList serviceList = new ProtocolServiceList();

            // ドリームスカウト情報
            serviceList.Add(new GetDreamScoutInfo());
            // ドリームスカウト詳細情報
            serviceList.Add(new GetDreamScoutDetail());
            // ドリームスカウトランキング情報
            serviceList.Add(new GetDreamScoutRanking());
            // The list always holds the three requests added above, so this branch always runs.
            if (0 < serviceList.Count)
            {
                // RequestMulti sends every service in the list together and returns a task. The
                // responses are later read back from serviceList, not from multiApi.
                var multiApi = ProtocolManager.RequestMulti(serviceList);
                // WaitTask is yielded through the ApplicationCore singleton, so the coroutine
                // resumes only after the whole batch has finished.
                yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
                // A failed transport closes the window without showing a dialog and before any
                // response is read.
                if (!multiApi.isSuccess)
                {
                    // Close is called directly here. Unlike the status failures below, there is no
                    // dialog to wait for.
                    Close();
                    yield break;
                }
            }

            // GetServiceResponse finds the response by service type. It is kept in a field because
            // Setup and every tab builder read it later.
            m_getDreamScoutInfoResponse = serviceList.GetServiceResponse<GetDreamScoutInfo>() as GetDreamScoutInfo.Response;
            // Sugorokuventory is accepted alongside Success. Any other status shows the error
            // dialog, and the window closes when that dialog is dismissed. Setup is never reached
            // in that case.
            switch ((StatusCode)m_getDreamScoutInfoResponse.status)
            {
                // status is an int in the response and is cast to StatusCode for the comparison.
                case StatusCode.Success:
                // Sugorokuventory passes here, but AddRankingProgress later treats it differently
                // from Success when it shows the update time.
                case StatusCode.Sugorokuventory:
                    break;
                default:
                    // The dialog callback closes the window. The yield break that follows ends the
                    // coroutine at once, without waiting for the dialog.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)m_getDreamScoutInfoResponse.status, (s) => { Close(); });
                    yield break;
            }

            // The detail response is checked the same way. If it fails, the info response has
            // already been stored but is never shown, because Setup is not reached.
            m_getDreamScoutDetailResponse = serviceList.GetServiceResponse<GetDreamScoutDetail>() as GetDreamScoutDetail.Response;
            switch ((StatusCode)m_getDreamScoutDetailResponse.status)
            {
                case StatusCode.Success:
                case StatusCode.Sugorokuventory:
                    break;
                default:
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)m_getDreamScoutDetailResponse.status, (s) => { Close(); });
                    yield break;
            }

            // The ranking response is checked last. It feeds the progress rows and the rank
            // highlight on both ranking tabs.
            m_getDreamScoutRankingResponse = serviceList.GetServiceResponse<GetDreamScoutRanking>() as GetDreamScoutRanking.Response;
            switch ((StatusCode)m_getDreamScoutRankingResponse.status)
            {
                case StatusCode.Success:
                case StatusCode.Sugorokuventory:
                    break;
                default:
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)m_getDreamScoutRankingResponse.status, (s) => { Close(); });
                    yield break;
            }

            // Setup runs only after all three responses have passed their status checks, so it and
            // every tab builder can read all three response fields without null checks.
            Setup();
        }

        /// <summary>
        /// UIの初期化
        /// </summary>
        void InitializeUI()
        {
            // GameObject取得
            m_titleLabel = GetLabel("Panel_InfoEventDreamScout/ListBg/SceneBG/Label_Title");
            // GetLabel is given the full path from Panel_InfoEventDreamScout for each header
            // label.
            m_eventLimitTimeLabel = GetLabel("Panel_InfoEventDreamScout/EventLimit/Label_Text_Time");
            m_eventLimitTitleLabel = GetLabel("Panel_InfoEventDreamScout/EventLimit/Label_Text_Title");
            // The reward period labels are filled later by Setup from the detail response's
            // close_at.
            m_eventRewardLimitTimeLabel = GetLabel("Panel_InfoEventDreamScout/RewardLimit/Label_Text_Time");
            m_eventRewardLimitTitleLabel = GetLabel("Panel_InfoEventDreamScout/RewardLimit/Label_Text_Title");
            // The close button is optional: the handler is attached only when GetButton finds it.
            m_closeButton = GetButton("Panel_InfoEventDreamScout/Button_Close");
            if (m_closeButton != null)
            {
                // OnClickClose ignores its arguments and closes the window.
                m_closeButton.onClick += OnClickClose;
            }

            GameObject eventGameObject;
            // イベント概要表示
            if ((eventGameObject = UnityExtention.FindChildPath(this.PanelRoot, "Tab_set/Tab_Overview")) != null)
            {
                // The tab toggles are found under Tab_set. Each onChange delegate fires on every
                // value change, on or off, which is why each handler checks value before drawing.
                m_overviewToggle = eventGameObject.GetComponent<UIToggle>();
                EventDelegate.Add(m_overviewToggle.onChange, OnChangeOverview);
            }

            // 中間ランキング表示
            if ((eventGameObject = UnityExtention.FindChildPath(this.PanelRoot, "Tab_set/Tab_Ranking")) != null)
            {
                // The interim ranking tab's toggle. Its label is also kept in a field so that
                // Setup can recolor it.
                m_middleRankingToggle = eventGameObject.GetComponent<UIToggle>();
                EventDelegate.Add(m_middleRankingToggle.onChange, OnChangeMiddleRanking);

                // eventGameObject is reused, so it now points at the tab's Label child, not at the
                // tab itself.
                if ((eventGameObject = UnityExtention.FindChildPath(eventGameObject, "Label")) != null)
                {
                    if ((m_middleRankingTabLabel = eventGameObject.GetComponent<UILabel>()) != null)
                    {
                        // The tab text comes from the text table by TextId, then NoLocalize is
                        // called on the label. Every label this window writes uses the same
                        // pairing.
                        m_middleRankingTabLabel.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_INTERIM_RANKING_TAB);
                        m_middleRankingTabLabel.NoLocalize();
                    }
                }
            }

            // 最終ランキング
            if ((eventGameObject = UnityExtention.FindChildPath(this.PanelRoot, "Tab_set/Tab_Ranking2")) != null)
            {
                // The final ranking tab. Its label is set only here and kept in a local, because
                // nothing recolors it later.
                m_lastRankingToggle = eventGameObject.GetComponent<UIToggle>();
                EventDelegate.Add(m_lastRankingToggle.onChange, OnChangeLastRanking);

                if ((eventGameObject = UnityExtention.FindChildPath(eventGameObject, "Label")) != null)
                {
                    UILabel tabLabel;
                    if ((tabLabel = eventGameObject.GetComponent<UILabel>()) != null)
                    {
                        tabLabel.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_TAB);
                        tabLabel.NoLocalize();
                    }
                }
            }

            // チーム別勝利数
            if ((eventGameObject = UnityExtention.FindChildPath(this.PanelRoot, "Tab_set/Tab_WinCount")) != null)
            {
                // The win count tab toggle, wired to OnChangeWinCount.
                m_winCountToggle = eventGameObject.GetComponent<UIToggle>();
                EventDelegate.Add(m_winCountToggle.onChange, OnChangeWinCount);
            }

            // Toggle初期化
            m_overviewToggle.value = false;
            // All four toggles are cleared first, so exactly one of them is true after the switch
            // below. The toggle fields are used directly here, so all four tabs must exist under
            // Tab_set.
            m_middleRankingToggle.value = false;
            m_lastRankingToggle.value = false;
            m_winCountToggle.value = false;

            // activeInfoの内容に従い初めのタブを開く
            switch (m_activeInfoTab)
            {
                // Setting value here triggers onChange, but the handlers draw nothing yet because
                // m_isOpened is false. OnOpen draws the tab later.
                case ActiveInfoTab.Overview:
                case ActiveInfoTab.Overview_ComboBonus:
                    m_overviewToggle.value = true;
                    break;
                case ActiveInfoTab.MiddleRanking:
                    m_middleRankingToggle.value = true;
                    break;
                case ActiveInfoTab.LastRanking:
                    m_lastRankingToggle.value = true;
                    break;
                case ActiveInfoTab.Achieved:
                    m_winCountToggle.value = true;
                    break;
                // A value outside the five enum members leaves every tab off, and OnOpen's switch
                // then draws nothing.
                default:
                    break;
            }

            // The scroll view controller is created only after the toggles are set. This order
            // works because the onChange calls above reach Setup* methods that return before they
            // touch m_scrollViewController.
            GameObject scrollView = UnityExtention.FindChildPath(PanelRoot, "Scroll View");
            GameObject scrollBar = UnityExtention.FindChildPath(PanelRoot, "Scroll Bar");
            // This one controller instance is kept for the life of the window and is cleared with
            // RemoveAll on each tab change.
            m_scrollViewController = new AppUIScrollViewController(scrollView, scrollBar, false);

            m_dicPlayerInfoMin = new Dictionary<int, PlayerInfo>();
            m_dicPlayerInfoMax = new Dictionary<int, PlayerInfo>();

            // ボタンの並び順入手
            m_teamList = ApplicationModel.Instance.GetNPBSortingOrder();
            // The first team in the NPB sorting order is the default selection for the win-count
            // tab.
            m_selectTeam = m_teamList[0];

            // OnOpen fires when the open animation ends. It is subscribed last so that all fields
            // above are ready.
            this.onOpen += OnOpen;
        }

        /// <summary>
        /// Called at the end of CoOpen once all three responses are stored. It writes the event
        /// name, event period and reward period into the fixed header labels and computes
        /// maxWinReward over every team. It greys out the interim tab when needed. Finally it calls
        /// Open() to show the window, which leads to OnOpen when the open animation ends.
        /// </summary>
        void Setup()
        {
            // タイトル表記
            Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
            { TextWildCard.EventName, m_getDreamScoutInfoResponse.eventName }
            };
            // The event name is put into the title text through the EventName wildcard.
            m_titleLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_WEB_TITLE, wildCardDic);

            // イベント期間
            m_eventLimitTitleLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_WEB_PERIOD_TEXT);
            // Clear empties the title dictionary, and the variable is then pointed at a new
            // dictionary. The cleared object is not reused.
            wildCardDic.Clear();
            // startAt is shown whole, but endAt loses its last three characters before
            // substitution. endAt must therefore be at least three characters long, or
            // string.Remove throws ArgumentOutOfRangeException.
            wildCardDic = new Dictionary<TextWildCard, string>() {
            { TextWildCard.EventStart, m_getDreamScoutInfoResponse.startAt },
            { TextWildCard.EventEnd, m_getDreamScoutInfoResponse.endAt.Remove(m_getDreamScoutInfoResponse.endAt.Length - 3) }
            };
            m_eventLimitTimeLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_WEB_PERIOD, wildCardDic);

            // イベント報酬受け取り
            m_eventRewardLimitTitleLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_WEB_PRESENT_PERIOD_TEXT);
            wildCardDic.Clear();
            // The reward period shows close_at from the detail response unchanged, with nothing
            // trimmed.
            wildCardDic = new Dictionary<TextWildCard, string>() {
            { TextWildCard.CloseAt, m_getDreamScoutDetailResponse.close_at }
            };
            m_eventRewardLimitTimeLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_RECEIVE_PERIOD, wildCardDic);

            // maxWinReward becomes the largest per-team reward count. It is used so that one set
            // of table rows can hold any team's list, and the rows a team does not need are hidden
            // in ChangeWinRewardTab. With teams having 3, 5 and 4 rewards, 5 rows are built.
            foreach (var team in m_teamList)
            {
                TeamNo number = team;
                // Each team's rewards are counted by filtering winRewardInfoList on team_no.
                // Rewards for teams that are not in m_teamList are not counted.
                List<DreamScoutWinRewardInfo> result = m_getDreamScoutDetailResponse.winRewardInfoList.FindAll(item => item.team_no == (int)number);
                // maxWinReward starts at 0 and only grows, so a response with no win rewards
                // leaves it at 0 and gives the win count tab no reward rows. Setup runs once per
                // CoOpen, and the value is not reset between calls.
                if (maxWinReward < result.Count)
                {
                    maxWinReward = result.Count;
                }
            }

            m_middleRankingTabLabel.color = Color.white;
            // When the interim deadline equals the end of the event there is no separate interim
            // ranking. The interim tab is then disabled and its label is greyed. The label is
            // reset to white first so that the grey appears only in this case.
            if (m_getDreamScoutInfoResponse.middleAt == m_getDreamScoutInfoResponse.endAt)
            {
                // The button component is looked up on the toggle's GameObject. Only when it
                // exists is the tab disabled and greyed; otherwise the tab stays clickable and
                // white.
                UIButtonCustom button = this.m_middleRankingToggle.gameObject.GetComponent<UIButtonCustom>();
                if (button != null)
                {
                    button.isEnabled = false;
                    // The grey is an opaque Color32 with RGB 73, 73, 73.
                    m_middleRankingTabLabel.color = new Color32(73, 73, 73, 255);
                }
            }

            // 画面を開く
            Open();
        }

        /// <summary>
        /// Handler for the overview toggle's onChange, also called directly by OnOpen. The tab is
        /// rebuilt only when the toggle turned on. Once isSetuped is true, the confirm sound plays
        /// on every change, including when this toggle turns off because another tab was picked.
        /// </summary>
        void OnChangeOverview()
        {
            if (m_overviewToggle.value)
            {
                SetupOverview();
            }

            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }

        /// <summary>
        /// Interim ranking counterpart of OnChangeOverview. It rebuilds the list through
        /// SetupMiddleRanking only when its toggle became active.
        /// </summary>
        void OnChangeMiddleRanking()
        {
            if (m_middleRankingToggle.value)
            {
                SetupMiddleRanking();
            }

            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        
        /// <summary>
        /// Final ranking counterpart. SetupLastRanking replaces whatever list was shown before.
        /// </summary>
        void OnChangeLastRanking()
        {
            if (m_lastRankingToggle.value)
            {
                SetupLastRanking();
            }

            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        
        /// <summary>
        /// Win count counterpart. Unlike the others, it also resets the selected team before
        /// rebuilding.
        /// </summary>
        void OnChangeWinCount()
        {
            if (m_winCountToggle.value)
            {
                // Each entry into the win-count tab starts again from the first team, because
                // SetPickupWinCount rebuilds the team buttons and the rows from scratch.
                m_selectTeam = m_teamList[0];
                SetupWinCount();
            }

            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }

        /// <summary>
        /// イベント概要(キャンペーン情報)表示
        /// </summary>
        void SetupOverview()
        {
            // 初回殺し
            if (m_isOpened == false)
            {
                // Returning here also skips RemoveAll, so toggle changes made before OnOpen leave
                // the list as it is.
                return;
            }

            // All tabs share one scroll list, so the previous tab's items are removed before the
            // new ones are appended.
            m_scrollViewController.RemoveAll();

            // SetOverview also records m_bonusCoutionIndex, which the scroll below relies on, so
            // the order of these calls matters.
            SetOverview();

            // Open(true) runs after all items exist, and the scroll offset is applied after it.
            m_scrollViewController.Open(true);

            // Overview_ComboBonus is honoured only once. It scrolls to the combo bonus title and
            // then falls back to Overview, so later visits to the overview tab open at the top.
            if (m_activeInfoTab == ActiveInfoTab.Overview_ComboBonus)
            {
                // The offset is an item index, not a pixel distance: it is the position of the
                // combo bonus title in ItemList.
                m_scrollViewController.SetScrollOffset(m_bonusCoutionIndex);
                m_activeInfoTab = ActiveInfoTab.Overview;
            }
        }

        /// <summary>
        /// 中間ランキング表示
        /// </summary>
        void SetupMiddleRanking()
        {
            // 初回殺し
            if (m_isOpened == false)
            {
                // Same guard as SetupOverview: nothing is drawn before the window has finished
                // opening.
                return;
            }

            // Clears the previous tab before SetPickupMiddleRanking appends its items.
            m_scrollViewController.RemoveAll();

            SetPickupMiddleRanking();

            m_scrollViewController.Open(true);
        }

        /// <summary>
        /// 最終ランキング表示
        /// </summary>
        void SetupLastRanking()
        {
            // 初回殺し
            if (m_isOpened == false)
            {
                return;
            }

            m_scrollViewController.RemoveAll();

            SetPickupLastRanking();

            // Shows the rebuilt final ranking list once all of its items are appended.
            m_scrollViewController.Open(true);
        }

        /// <summary>
        /// チーム別報酬プロジェクト
        /// </summary>
        void SetupWinCount()
        {
            // 初回殺し
            if (m_isOpened == false)
            {
                return;
            }

            // After RemoveAll, the rows still referenced by m_winRewardTableList no longer belong
            // to the list. SetPickupWinCount clears that list before building new rows.
            m_scrollViewController.RemoveAll();

            SetPickupWinCount();

            m_scrollViewController.Open(true);
        }

        /// <summary>
        /// 閉じるを押したとき
        /// </summary>
        void OnClickClose(object sender, object args)
        {
            // ウィンドウを閉じる
            Close();
        }

        /// <summary>
        /// イベント概要をセット
        /// </summary>
        void SetOverview()
        {
            // イベント概要のタイトル
            Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                { TextWildCard.EventName, m_getDreamScoutInfoResponse.eventName }
            };
            // Sections are appended top to bottom: title and description, the how-to button, the
            // AP boost table, the table for defeating opposing teams, the emission table, the
            // combo bonus text, and then the general caution.
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_1, wildCardDic));

            // イベント概要の説明文
            m_informationUtil.AddText(m_getDreamScoutInfoResponse.eventDetail, true);
            // Blank rows from the helper give spacing: one after the description and two after the
            // button.
            m_informationUtil.AddBlank();
            // The how-to button opens a web view through OpenHowto when tapped.
            AddHowtoButton();
            m_informationUtil.AddBlank();
            m_informationUtil.AddBlank();

            // AP使用量とチームトータル勝利数に応じた報酬倍率
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2));
            m_informationUtil.AddBlank();
            // The rows come from the detail response's apBoostInfoList, one per entry.
            AddAPBoostTable();
            m_informationUtil.AddBlank();
            m_informationUtil.AddBlank();

            // 敵チーム倒し情報
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_3));
            m_informationUtil.AddBlank();
            // The rows come from hlWinRewardInfoList, one per entry.
            AddHLWinRewardTable();
            m_informationUtil.AddBlank();
            m_informationUtil.AddBlank();

            // 排出情報
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_4));
            m_informationUtil.AddBlank();
            // The rows come from emissionInfoList, with each rate scaled by 0.01 for display.
            AddEmissionTable();
            m_informationUtil.AddBlank();

            // コンボボーナス説明文
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_COMBO_BONUS));
            // The title was just added, so Count - 1 is its index in the list. For example, with
            // 30 items after AddTitle the index is 29. This is the offset SetupOverview scrolls to
            // for Overview_ComboBonus.
            m_bonusCoutionIndex = m_scrollViewController.ItemList.Count - 1;
            // Both caution texts come from the detail response and are added as text through
            // AddCaution.
            AddCaution(m_getDreamScoutDetailResponse.comboBonusCaution);
            m_informationUtil.AddBlank();

            // イベント概要の注意文
            AddCaution(m_getDreamScoutDetailResponse.detailCaution);
        }

        /// <summary>
        /// 中間ランキング報酬表示
        /// </summary>
        void SetPickupMiddleRanking()
        {
            // ランキング報酬
            AddRankingAt(GetText(TextId.EVENT_DREAMSCOUT_WEB_INTERIM_RANKING_LIMIT),
                m_getDreamScoutInfoResponse.startAt,
                m_getDreamScoutInfoResponse.middleAt.Remove(m_getDreamScoutInfoResponse.middleAt.Length - 3));

            // The period row above shows startAt and middleAt, with middleAt trimmed by three
            // characters just as Setup trims endAt.
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_INTERIM_RANKING_TITLE));

            // とれるかもリスト プレイヤー
            m_getDreamScoutDetailResponse.pickupMiddleRanking.miniPlayerInfoList.Sort((a, b) => a.order - b.order);
            // Sort works in place on the response's own list, ascending by order, so the list
            // stays sorted for later visits to this tab.
            m_informationUtil.AddDetailPlayer(m_getDreamScoutDetailResponse.pickupMiddleRanking.miniPlayerInfoList);

            //特殊演技指定ユニットが含まれているか
            GachaMiniPlayerInfo sPPlayer = m_getDreamScoutDetailResponse.pickupMiddleRanking.miniPlayerInfoList.Find(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
            // Find stops at the first player whose pointEventPower or parameterEventPower is above
            // zero. The explanation text is added once, however many such players there are.
            if (sPPlayer != null)
            {
                m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
            }

            // とれるかもリスト マネージャー
            m_getDreamScoutDetailResponse.pickupMiddleRanking.managerCardInfoList.Sort((a, b) => a.order - b.order);
            // Managers and items are sorted by order in the same way before the helper adds them.
            m_informationUtil.AddDetailManager(m_getDreamScoutDetailResponse.pickupMiddleRanking.managerCardInfoList);

            // とれるかもリストの説明文 アイテム
            m_getDreamScoutDetailResponse.pickupMiddleRanking.itemInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailItem(m_getDreamScoutDetailResponse.pickupMiddleRanking.itemInfoList);
            m_informationUtil.AddBlank();

            // The second section holds the player's own progress and the reward table for the
            // interim ranking.
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_INTERIM_RANKING_TITLE_2));
            // ランキング報酬詳細
            m_informationUtil.AddBlank();
            // middleRankingInfo already has the DreamScoutRankingInfo shape, so it is passed as
            // is. The final tab has to build one.
            AddRankingProgress(m_getDreamScoutRankingResponse.middleRankingInfo);
            m_informationUtil.AddBlank();
            // The same middleRankingInfo decides which reward row is highlighted: the one whose
            // rank range holds the player's rank.
            AddRankingRewardTable(m_getDreamScoutDetailResponse.middleRankRewardInfoList, m_getDreamScoutRankingResponse.middleRankingInfo);
            m_informationUtil.AddBlank();
            // The ranking caution text is shared by both ranking tabs.
            AddCaution(m_getDreamScoutDetailResponse.rankingCaution);
            // AdjustScrollPosition is called once per build, after every item has been appended.
            m_scrollViewController.AdjustScrollPosition();
        }

        /// <summary>
        /// 最終ランキング報酬表示
        /// </summary>
        void SetPickupLastRanking()
        {
            // Unlike the interim tab, no period row comes before the title.
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_FINAL_RANKING_TITLE));

            // とれるかもリスト プレイヤー
            m_getDreamScoutDetailResponse.pickupRanking.miniPlayerInfoList.Sort((a, b) => a.order - b.order);
            // The pickupRanking lists are sorted in place by order, as on the interim tab.
            m_informationUtil.AddDetailPlayer(m_getDreamScoutDetailResponse.pickupRanking.miniPlayerInfoList);

            //特殊演技指定ユニットが含まれているか
            GachaMiniPlayerInfo sPPlayer = m_getDreamScoutDetailResponse.pickupRanking.miniPlayerInfoList.Find(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
            if (sPPlayer != null)
            {
                m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
            }

            // とれるかもリスト マネージャー
            m_getDreamScoutDetailResponse.pickupRanking.managerCardInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailManager(m_getDreamScoutDetailResponse.pickupRanking.managerCardInfoList);

            // とれるかもリストの説明文 アイテム
            m_getDreamScoutDetailResponse.pickupRanking.itemInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailItem(m_getDreamScoutDetailResponse.pickupRanking.itemInfoList);
            m_informationUtil.AddBlank();

            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_TITLE_2));
            m_informationUtil.AddBlank();
            // The final ranking fields come straight from the top level of the ranking response.
            // They are packed into the same shape as middleRankingInfo so that one progress and
            // reward-table routine serves both tabs.
            DreamScoutRankingInfo rankingInfo = new DreamScoutRankingInfo()
            {
                rank = m_getDreamScoutRankingResponse.rank,
                lastUpdateAt = m_getDreamScoutRankingResponse.lastUpdateAt,
                totalPoint = m_getDreamScoutRankingResponse.totalPoint,

                nextRank = m_getDreamScoutRankingResponse.nextRank,
                nextRankPoint = m_getDreamScoutRankingResponse.nextRankPoint,

                rewardList = m_getDreamScoutRankingResponse.rewardList,
                rankReward = m_getDreamScoutRankingResponse.rankReward
            };
            // rankingInfo is a new object built on each visit to this tab, and nothing else holds
            // it.
            AddRankingProgress(rankingInfo);
            m_informationUtil.AddBlank();
            // rankedRewardInfoList is the final-ranking counterpart of middleRankRewardInfoList.
            AddRankingRewardTable(m_getDreamScoutDetailResponse.rankedRewardInfoList, rankingInfo);
            m_informationUtil.AddBlank();
            AddCaution(m_getDreamScoutDetailResponse.rankingCaution);
            m_scrollViewController.AdjustScrollPosition();
        }

        /// <summary>
        /// 勝利数ランキング報酬表示
        /// </summary>
        void SetPickupWinCount()
        {
            // 念のため削除
            m_winRewardTableList.Clear();
            // ChangeWinRewardTab checks this field for null, so resetting it keeps label updates
            // away from a row left over from the previous build.
            m_winRewardProgress = null;

            // The title and pickup lists use the pickupAchievement block of the detail response.
            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_TITLE_1));

            // とれるかもリスト プレイヤー
            m_getDreamScoutDetailResponse.pickupAchievement.miniPlayerInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailPlayer(m_getDreamScoutDetailResponse.pickupAchievement.miniPlayerInfoList);

            //特殊演技指定ユニットが含まれているか
            GachaMiniPlayerInfo sPPlayer = m_getDreamScoutDetailResponse.pickupAchievement.miniPlayerInfoList.Find(obj => obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0);
            if (sPPlayer != null)
            {
                m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
            }

            // とれるかもリスト マネージャー
            m_getDreamScoutDetailResponse.pickupAchievement.managerCardInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailManager(m_getDreamScoutDetailResponse.pickupAchievement.managerCardInfoList);

            // とれるかもリストの説明文 アイテム
            m_getDreamScoutDetailResponse.pickupAchievement.itemInfoList.Sort((a, b) => a.order - b.order);
            m_informationUtil.AddDetailItem(m_getDreamScoutDetailResponse.pickupAchievement.itemInfoList);
            m_informationUtil.AddBlank();

            AddTitle(GetText(TextId.EVENT_DREAMSCOUT_WEB_ACHIEVED_TITLE_2));
            // The team buttons come before the progress row. Their handlers call
            // ChangeWinRewardTab, which can only fill rows once the rows below exist.
            AddTeamButton();
            m_informationUtil.AddBlank();
            // AddWinCountProgress must run before AddWinRewardTable, because AddWinRewardTable
            // ends with ChangeWinRewardTab, which rewrites the labels of m_winRewardProgress.
            AddWinCountProgress();
            AddWinRewardTable();
            m_informationUtil.AddBlank();
            // totalWinCaution is the win count tab's own caution text.
            AddCaution(m_getDreamScoutDetailResponse.totalWinCaution);
            m_scrollViewController.AdjustScrollPosition();
        }

        /// <summary>
        /// ランキング報酬　開催期間
        /// </summary>
        /// <param name="title"></param>
        /// <param name="startAt"></param>
        /// <param name="endAt"></param>
        void AddRankingAt(string title, string startAt, string endAt)
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_eventlimit");
            // AddItemWithUIDragScrollView appends an instance of the prefab to the list. The null
            // check below skips filling it if nothing came back.
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);

            if (instance != null)
            {
                // Items are activated explicitly once they are added, as in every helper here.
                instance.SetActive(true);
                // タイトル
                GameObject titleLabel;
                if ((titleLabel = UnityExtention.FindChildPath(instance, "Label_Text_Title")) != null)
                {
                    UILabel uiLabel;
                    if ((uiLabel = titleLabel.GetComponent<UILabel>()) != null)
                    {
                        // title is shown as given.
                        uiLabel.text = title;
                        uiLabel.NoLocalize();
                    }
                }

                // 期間
                GameObject limitLabel;
                if ((limitLabel = UnityExtention.FindChildPath(instance, "Label_Text_Time")) != null)
                {
                    UILabel uiLabel;
                    if ((uiLabel = limitLabel.GetComponent<UILabel>()) != null)
                    {
                        // startAt and endAt fill the ProgrammeTime wildcards as passed in, because
                        // any trimming is done by the caller.
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.ProgrammeTime_Start, startAt },
                            { TextWildCard.ProgrammeTime_End, endAt }
                        };

                        uiLabel.text = GetText(TextId.EVENT_FIGHTING_WEB_PERIOD, wildCardDic);
                        uiLabel.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// Appends one listitem_rank row with the rank, the last update time, the total points and
        /// the gap to the next rank. Both ranking tabs use it. info.rank selects among three cases:
        /// 0 for unranked, 1 for first place, and any other value for a normal rank.
        /// </summary>
        void AddRankingProgress(DreamScoutRankingInfo info)
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_rank");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);


            instance.SetActive(true);
            // SpriteAdjust clears the row's background sprite name.
            SpriteAdjust(instance);

            GameObject gameObject;
            UILabel label;
            // 順位
            if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_Rank")) != null)
            {
                if ((label = gameObject.GetComponent<UILabel>()) != null)
                {
                    string rank;
                    // A rank of 0 means the player is unranked. Both the rank and the point total
                    // then show "-".
                    if(info.rank == 0)
                    {
                        rank = "-";
                    }
                    else
                    {
                        rank = info.rank.ToString();
                    }
                    // The suffix 位 is appended to whatever rank holds, so rank 12 shows as 12位 and
                    // an unranked player gets the dash followed by the suffix.
                    Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.Rank, rank + '位' }
                    };

                    label.text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_RANKING, wildCardDic);
                    label.NoLocalize();
                }
            }

            // 現在時刻
            if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_RankTime")) != null)
            {
                if ((label = gameObject.GetComponent<UILabel>()) != null)
                {
                    // The update time is shown only on a plain Success status of the info
                    // response. A Sugorokuventory status leaves the label empty.
                    if (m_getDreamScoutInfoResponse.status == (int)StatusCode.Success)
                    {
                        // CurrnetDate receives lastUpdateAt as the server sent it, with nothing
                        // trimmed.
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.CurrnetDate, info.lastUpdateAt },
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_NOW_TIME, wildCardDic);
                        label.NoLocalize();
                    }
                    else
                    {
                        label.text = string.Empty;
                        label.NoLocalize();
                    }
                }
            }

            // 現在ポイント
            if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_Point")) != null)
            {
                if ((label = gameObject.GetComponent<UILabel>()) != null)
                {
                    string point;
                    // Points follow the same unranked rule as the rank, so rank 0 hides totalPoint
                    // even if it is not zero.
                    if (info.rank == 0)
                    {
                        point = "-";
                    }
                    else
                    {
                        point = info.totalPoint.ToString();
                    }
                    Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.Point, point },
                        };

                    label.text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_NOW_POINT, wildCardDic);
                    label.NoLocalize();
                }
            }

            // 次の順位のポイント
            if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_NextRank")) != null)
            {
                if ((label = gameObject.GetComponent<UILabel>()) != null)
                {
                    // First place has no higher rank to aim for, so "-" replaces the next-rank
                    // text.
                    if (info.rank == 1)
                    {
                        // Only rank 1 takes this branch. An unranked player (rank 0) still gets
                        // next-rank text built from nextRank and nextRankPoint.
                        label.text = "-";
                        label.NoLocalize();
                    }
                    else
                    {
                        // For example, nextRank 4 and nextRankPoint 1200 put 4位 into NextRank and
                        // 1200 into NextRankPoint.
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.NextRank, info.nextRank.ToString() + '位'},
                            { TextWildCard.NextRankPoint, info.nextRankPoint.ToString() }
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_RANKING_NEXT_POINT, wildCardDic);
                        label.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// Appends the header row and maxWinReward empty reward rows for the win count tab, keeps
        /// the rows in m_winRewardTableList, and then fills them for m_selectTeam. The rows are
        /// built once per visit to the tab; a team change only refills them.
        /// </summary>
        void AddWinRewardTable()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_table_reward_totalwin_title");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
            SpriteAdjust(instance);

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);

                // 種別
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // The header reuses the condition and reward column texts of the overview
                        // tables.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_CONDITION);
                        label.NoLocalize();
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_REWARD);
                        label.NoLocalize();
                    }
                }
            }

            // リストをセットする
            prefab = parentScene.GetPrefabObject("listitem_table_reward_totalwin");

            // maxWinReward rows are created empty here. ChangeWinRewardTab fills them for the
            // selected team and hides the rest.
            for (int item = 0; item < maxWinReward; item++)
            {
                instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
                instance.SetActive(true);
                // Row order in m_winRewardTableList matches the scroll list order, and
                // ChangeWinRewardTab fills the rows by position.
                m_winRewardTableList.Add(instance);
                SpriteAdjust(instance);
            }

            // The first fill uses whichever team m_selectTeam holds, which OnChangeWinCount has
            // just set to the first team.
            ChangeWinRewardTab();
        }

        /// <summary>
        /// 注意分を行頭に*を付けて表示する
        /// </summary>
        /// <param name="text"></param>
        void AddCaution(string text)
        {
            // The text goes to the helper's AddText with the flag true, the same call used for the
            // event description. No characters are added here.
            m_informationUtil.AddText(text, true);
        }

        /// <summary>
        /// テーブルタイトルを表示
        /// </summary>
        /// <param name="text"></param>
        void AddTitle(string text)
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_title");
            // Each title is a new listitem_title instance appended at the end of the list.
            // SetOverview counts on this to find the combo bonus title's index.
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);

            instance.SetActive(true);
            SpriteAdjust(instance);

            // The prefab's button and three icons are always hidden. The FindChildPath results are
            // used directly, so the prefab must contain all four children.
            UnityExtention.FindChildPath(instance, "Button_Changeview").SetActive(false);
            UnityExtention.FindChildPath(instance, "Icon_Select").SetActive(false);
            UnityExtention.FindChildPath(instance, "Icon_Bonus").SetActive(false);
            UnityExtention.FindChildPath(instance, "Icon_Stepup").SetActive(false);

            GameObject labelGameObject;
            UILabel label;
            if ((labelGameObject = UnityExtention.FindChildPath(instance, "Label_Title")) != null)
            {
                if ((label = labelGameObject.GetComponent<UILabel>()) != null)
                {
                    // text is shown as given.
                    label.text = text;
                    label.NoLocalize();
                }
            }
        }

        /// <summary>
        /// Appends the row that shows the selected team's win count and the wins still needed for
        /// its next reward, and stores the row in m_winRewardProgress. ChangeWinRewardTab writes
        /// the same labels again, with the same values, right after.
        /// </summary>
        void AddWinCountProgress()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_totalwin");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
            // This reference is kept so that ChangeWinRewardTab can rewrite the win count and
            // next-reward labels when another team is picked.
            m_winRewardProgress = instance;

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);
                SpriteAdjust(instance);

                // テーブルを消す
                GameObject tableGameObject;
                // The table parts of this prefab are hidden, so only the title text row with its
                // two labels stays visible.
                if ((tableGameObject = UnityExtention.FindChildPath(instance, "TableText_set")) != null)
                {
                    tableGameObject.SetActive(false);
                }

                if ((tableGameObject = UnityExtention.FindChildPath(instance, "TableBg_set")) != null)
                {
                    tableGameObject.SetActive(false);
                }

                // 勝利数
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // npbResults is indexed by the TeamNo value cast to int, so it needs an
                        // entry at that index for every team in m_teamList.
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.WinNumWithTeam, m_getDreamScoutInfoResponse.npbResults[((int)m_selectTeam)].winNum.ToString() },
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_DIALOG_WIN_COUNT, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 次の報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // GetNextWinRewardCount returns 0 when every reward has been reached, and
                        // that 0 is shown as it is.
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.NextRewardWinNum, GetNextWinRewardCount().ToString() },
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_DIALOG_NEXT_REWARD, wildCardDic);
                        label.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// This returns the number of wins still needed to reach the first reward whose criterion
        /// is above the current win count. It relies on the team's rewards being listed in
        /// ascending criteria order. For example, with 7 wins and criteria 5, 10 and 20 it returns
        /// 3. It returns 0 once every reward has been reached, or when the team has no rewards.
        /// </summary>
        int GetNextWinRewardCount()
        {
            // The team's current win total comes from the info response, indexed by the team
            // number.
            int winCount = m_getDreamScoutInfoResponse.npbResults[(int)m_selectTeam].winNum;
            int rewardWinCount = 0;
            // FindAll keeps the response order, and that order is the one that must ascend by
            // criteria.
            foreach (DreamScoutWinRewardInfo winRewardInfos in m_getDreamScoutDetailResponse.winRewardInfoList.FindAll(item => item.team_no == (int)m_selectTeam))
            {
                // A criterion equal to winCount does not match, because that reward is already
                // reached. For example, 10 wins with criteria 10 and 15 gives 5.
                if (winCount < winRewardInfos.criteria_value)
                {
                    rewardWinCount = winRewardInfos.criteria_value - winCount;
                    break;
                }
            }
            return rewardWinCount;
        }

        /// <summary>
        /// Appends a header and then one row per entry of rewardList. Each row picks a size variant
        /// (S, M or L) from its number of rewards, shows the rank condition and the reward names,
        /// and grows to fit. A row is highlighted when rankInfo.rank falls in its range. Both
        /// ranking tabs use it, each with its own reward list and ranking info.
        /// </summary>
        void AddRankingRewardTable(List<DreamScoutRankedRewardInfo> rewardList, DreamScoutRankingInfo rankInfo)
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_table_reward_rank_title");
            // This header prefab is also used by AddEmissionTable, with other column texts.
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
            GameObject gameObject;
            UILabel label;

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);

                SpriteAdjust(instance);


                // 種別
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_CONDITION);
                        label.NoLocalize();
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_REWARD);
                        label.NoLocalize();
                    }
                }
            }

            // リストをセットする
            prefab = parentScene.GetPrefabObject("listitem_table_reward_rank");

            // rewardList order is kept, so the rows appear in the order the server sent them.
            foreach (var reward in rewardList)
            {
                instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
                instance.SetActive(true);
                SpriteAdjust(instance);

                // Both size variants start hidden. Only the one chosen below is shown, and it is
                // moved to the item origin.
                UnityExtention.FindChild(instance, "TableText_set_S", true).SetActive(false);
                // S is hidden before the size is chosen, so an empty reward list shows S again
                // below.
                UnityExtention.FindChild(instance, "TableBg_set_S", true).SetActive(false);

                string size;
                // Because m_tableS is 0, size S is used only for an empty reward list. M is used
                // for 1 to 5 rewards and L for 6 or more.
                if (reward.reward_list.Count <= m_tableS)
                {
                    // For example, 0 rewards gives S, 3 or 5 gives M, and 7 gives L.
                    size = "S";
                }
                else if (reward.reward_list.Count <= m_tableM)
                {
                    size = "M";
                }
                else
                {
                    size = "L";
                }

                // The child is found by a composed name, so the prefab must provide
                // TableText_set_M and TableText_set_L as well as S. The same holds for the
                // background sets.
                var TextData = UnityExtention.FindChild(instance, "TableText_set_" + size, true);
                TextData.SetActive(true);
                // Moving the chosen set to the origin lines it up with the row, wherever that
                // variant sits in the prefab.
                TextData.transform.localPosition = Vector3.zero;

                var tableData = UnityExtention.FindChild(instance, "TableBg_set_" + size, true);
                tableData.SetActive(true);
                tableData.transform.localPosition = Vector3.zero;

                // The item height is measured after the chosen variant is shown, so that the
                // scroll layout and the collider both grow with the reward text. Both add the same
                // 2 units of padding.
                var bounds = NGUIMath.CalculateRelativeWidgetBounds(instance.transform, instance.transform);
                // For example, a measured height of 118 sets both the item size and the collider
                // height to 120.
                m_scrollViewController.AdjustItemSize(instance, bounds.size.y + 2);
                BoxCollider collider = instance.GetComponent<BoxCollider>();
                if (collider != null)
                {
                    // Only the collider's height changes; its width and depth keep the prefab's
                    // values.
                    collider.size = new Vector3(collider.size.x, bounds.size.y + 2, collider.size.z);
                }

                
                // The row whose inclusive range contains the player's rank is highlighted. An
                // unranked player (rank 0) matches no row unless a range begins at 0.
                if(reward.rank_begin <= rankInfo.rank && rankInfo.rank <= reward.rank_end)
                {
                    // The plain backgrounds of the chosen size are swapped for the active ones.
                    // The other sizes stay hidden in any case.
                    UnityExtention.FindChildPath(instance, "TableBg_set_" + size + "/TableBg_1").SetActive(false);
                    UnityExtention.FindChildPath(instance, "TableBg_set_" + size + "/TableBg_2").SetActive(false);
                    UnityExtention.FindChildPath(instance, "TableBg_set_" + size + "/TableBg_1_active").SetActive(true);
                    UnityExtention.FindChildPath(instance, "TableBg_set_" + size + "/TableBg_2_active").SetActive(true);
                }

                // 条件
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_" + size + "/Label_TableText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // A single-rank row shows one rank. A range shows both its ends.
                        if (reward.rank_begin == reward.rank_end)
                        {
                            Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                                { TextWildCard.RankBegin, reward.rank_begin.ToString() }
                            };

                            label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_CONDITION, wildCardDic);
                            label.NoLocalize();
                        }
                        else
                        {
                            Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                                { TextWildCard.RankBegin, reward.rank_begin.ToString() },
                                { TextWildCard.RankEnd, reward.rank_end.ToString() }
                            };

                            label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_RANKING_CONDITION_RANGE, wildCardDic);
                            label.NoLocalize();
                        }
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_" + size + "/Label_TableText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // The text is rebuilt from empty for each row, with one name appended per
                        // reward entry.
                        label.text = string.Empty;
                        for (int itemNum = 0; itemNum < reward.reward_list.Count; itemNum++)
                        {
                            // Each name comes from TextManager, using the reward's type, id and
                            // num.
                            label.text += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((Zentenix.Define.CommonDefine.PresentType)reward.reward_list[itemNum].type
                                                                                                                                   ,reward.reward_list[itemNum].id, reward.reward_list[itemNum].num);
                            // NoLocalize is called after each append, inside the loop.
                            label.NoLocalize();
                            // A line break goes between reward names but not after the last one.
                            if (itemNum != reward.reward_list.Count - 1)
                            {
                                label.text += Environment.NewLine;
                            }
                        }
                    }
                }
            }
            // One blank row follows the whole table, after its last row.
            m_informationUtil.AddBlank();
        }
        /// <summary>
        /// Appends the how-to-play button and wires its UIButton onClick to OpenHowto. GetComponent
        /// is used directly, so the prefab must carry a UIButton.
        /// </summary>
        void AddHowtoButton()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("buttonhowtoplay");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
            instance.SetActive(true);

            EventDelegate.Add(instance.GetComponent<UIButton>().onClick, OpenHowto);
        }
        /// <summary>
        /// Opens the web view for the DreamScoutHowToPlay entry of the unified URL list, with null
        /// as the second argument.
        /// </summary>
        void OpenHowto()
        {
            WebViewHelper.Open(Define.UnifiedUrl.Id.DreamScoutHowToPlay, null);
        }

        /// <summary>
        /// This fills the prebuilt reward rows for m_selectTeam and updates the progress labels.
        /// The SetTeam* handlers call it again on each team change without rebuilding the list.
        /// </summary>
        void ChangeWinRewardTab()
        {
            // count is both the number of rows filled so far and the index of the next row to
            // fill.
            int count = 0;
            GameObject gameObject;
            UILabel label;
            // The progress labels are rewritten only when the progress row exists.
            if (m_winRewardProgress != null)
            {
                if ((gameObject = UnityExtention.FindChildPath(m_winRewardProgress, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.WinNumWithTeam, m_getDreamScoutInfoResponse.npbResults[((int)m_selectTeam)].winNum.ToString() },
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_DIALOG_WIN_COUNT, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 次の報酬
                if ((gameObject = UnityExtention.FindChildPath(m_winRewardProgress, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.NextRewardWinNum, GetNextWinRewardCount().ToString() },
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_DIALOG_NEXT_REWARD, wildCardDic);
                        label.NoLocalize();
                    }
                }
            }

            // Rows are filled in the response order of the selected team's rewards.
            foreach (DreamScoutWinRewardInfo item in m_getDreamScoutDetailResponse.winRewardInfoList.FindAll(item => item.team_no == (int)m_selectTeam))
            {
                if (m_winRewardTableList.Count < count)
                {
                    break;
                }
                // Each used row is shown again, because a team with fewer rewards may have hidden
                // it earlier.
                m_winRewardTableList[count].SetActive(true);
                // A row counts as cleared once the team's wins reach the criterion, equal
                // included. The clear icon and clear backgrounds then replace the normal ones.
                bool isWin = m_getDreamScoutInfoResponse.npbResults[((int)m_selectTeam)].winNum >= item.criteria_value;
                // For example, with 12 wins a row with criterion 10 shows the clear icon and clear
                // backgrounds, while a row with criterion 15 shows the normal ones.
                UnityExtention.FindChildPath(m_winRewardTableList[count], "TableBg_set/Icon_Clear").SetActive(isWin);
                UnityExtention.FindChildPath(m_winRewardTableList[count], "TableBg_set/TableBg_1").SetActive(!isWin);
                UnityExtention.FindChildPath(m_winRewardTableList[count], "TableBg_set/TableBg_2").SetActive(!isWin);
                UnityExtention.FindChildPath(m_winRewardTableList[count], "TableBg_set/TableBg_1_clear").SetActive(isWin);
                UnityExtention.FindChildPath(m_winRewardTableList[count], "TableBg_set/TableBg_2_clear").SetActive(isWin);


                // Player and manager card rewards use the player-style icon. Every other present
                // type uses the item icon. Each branch hides the icon the other branch uses, so
                // reused rows never show both.
                switch ((PresentType)item.reward.type)
                {
                    // Both card types share the Icon_Item_Player branch.
                    case PresentType.PLAYER:
                    case PresentType.MANAGER_CARD:
                        if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "Icon_Item")) != null)
                        {
                            gameObject.SetActive(false);
                        }
                        if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "Icon_Item_Player")) != null)
                        {
                            gameObject.SetActive(true);
                            UISprite uiSprite = gameObject.GetComponent<UISprite>();
                            if (uiSprite != null)
                            {
                                // The sprite name comes from
                                // ApplicationModel.GetAchievedItemIconName for the reward's type
                                // and id; both branches make the same call.
                                ItemImageUtility.SetSprite(uiSprite, ApplicationModel.GetAchievedItemIconName
                                                                            ((PresentType)item.reward.type, item.reward.id));
                            }
                        }
                        break;

                    default:
                        if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "Icon_Item_Player")) != null)
                        {
                            gameObject.SetActive(false);
                        }
                        if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "Icon_Item")) != null)
                        {
                            gameObject.SetActive(true);
                            UISprite uiSprite = gameObject.GetComponent<UISprite>();
                            if (uiSprite != null)
                            {
                                ItemImageUtility.SetSprite(uiSprite, ApplicationModel.GetAchievedItemIconName
                                                                            ((PresentType)item.reward.type, item.reward.id));
                            }
                        }
                        break;
                }

                // 条件
                if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "TableText_set/Label_TableText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.TotalWin_Num, item.criteria_value.ToString() },
                        };

                        // Each row's condition text is its criterion, passed through the
                        // TotalWin_Num wildcard.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_CONDITION, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(m_winRewardTableList[count], "TableText_set/Label_TableText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // The reward text is a single name from TextManager, because each win
                        // reward holds one reward, unlike the ranking rows that list several.
                        label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((PresentType)item.reward.type,
                                                                       item.reward.id, item.reward.num);
                        label.NoLocalize();
                    }
                }
                count++;
            }
            // Rows beyond the selected team's reward count are hidden, because the rows are sized
            // for the team with the most rewards.
            for (int item = count; item < maxWinReward; item++)
            {
                // For example, with maxWinReward 5 and a team that has 3 rewards, count ends at 3,
                // so rows 3 and 4 are hidden.
                m_winRewardTableList[item].SetActive(false);
            }
        }
        /// <summary>
        /// Appends the overview's three-column AP boost table: a header row, then one row per
        /// apBoostInfoList entry with its AP consumption, win_num_bonus and boost_rate.
        /// </summary>
        void AddAPBoostTable()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_table_ap_title");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);

                SpriteAdjust(instance);


                // 種別
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // The header columns are fixed texts for AP used, win count and points
                        // gained.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_1_USE_AP);
                        label.NoLocalize();
                    }
                }
                
                // 勝利数
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_1_WIN_COUNT);
                        label.NoLocalize();
                    }
                }

                // 獲得ポイント
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_3")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_1_GET_POINT);
                        label.NoLocalize();
                    }
                }
            }

            // リストをセットする
            prefab = parentScene.GetPrefabObject("listitem_table_ap");

            // Entries are shown in response order, and an empty list leaves only the header.
            foreach (var item in m_getDreamScoutDetailResponse.apBoostInfoList)
            {
                instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
                instance.SetActive(true);
                SpriteAdjust(instance);


                // 使用AP
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.AP, item.consumption.ToString() }
                        };

                        // consumption is shown through the AP wildcard.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_USE_AP, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 勝利数
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.WinNum, item.win_num_bonus.ToString() }
                        };

                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_WIN_COUNT, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 獲得ポイント
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_3")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.Rate, item.boost_rate.ToString() }
                        };

                        // boost_rate is formatted with the default ToString, with no rounding or
                        // scaling.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_GET_POINT_MUTIPLE, wildCardDic);
                        label.NoLocalize();
                    }
                }
            }
        }
        /// <summary>
        /// Appends the overview table for defeating opposing teams: a header, then one row per
        /// hlWinRewardInfoList entry, showing execute_num as the condition, the reward and
        /// reward_point.
        /// </summary>
        void AddHLWinRewardTable()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_table_reward_hlwin_title");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);

                SpriteAdjust(instance);


                // 条件
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_CONDITION);
                        label.NoLocalize();
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_REWARD);
                        label.NoLocalize();
                    }
                }

                // 獲得ポイント
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_3")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_2_GET_POINT);
                        label.NoLocalize();
                    }
                }
            }

            // リストをセットする
            prefab = parentScene.GetPrefabObject("listitem_table_ap");

            // The rows reuse the listitem_table_ap prefab, which has the three text columns this
            // table needs.
            foreach (var item in m_getDreamScoutDetailResponse.hlWinRewardInfoList)
            {
                instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
                instance.SetActive(true);
                SpriteAdjust(instance);


                // 条件
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.TotalWin_Num, item.execute_num.ToString() },
                        };

                        // The condition uses the same text id as the win count rows, filled here
                        // with execute_num.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_CONDITION, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 報酬
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // A reward amount of 0 shows "-" in place of an item name.
                        if (item.reward.num == 0)
                        {
                            label.text = "-";
                            label.NoLocalize();
                        }
                        else
                        {
                            label.text = MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName
                                (
                                    (PresentType)item.reward.type,
                                    item.reward.id, item.reward.num
                                );
                            label.NoLocalize();
                        }
                    }
                }

                // 獲得ポイント
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set/Label_TableText_3")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.RewardPoint, item.reward_point.ToString() },
                        };

                        // reward_point goes through the RewardPoint wildcard with default
                        // formatting.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_GET_POINT, wildCardDic);
                        label.NoLocalize();
                    }
                }
            }
        }
        /// <summary>
        /// Appends the emission table: a header with cost and probability columns, then one row per
        /// emissionInfoList entry. It reuses the ranking reward prefabs but writes only into their
        /// S variant labels. It chooses no size and does not resize the rows.
        /// </summary>
        void AddEmissionTable()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_table_reward_rank_title");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);

            // 検索結果の数だけ勝利数報酬のリストactive状態の操作用表　タイトル用
            if (instance != null)
            {
                instance.SetActive(true);

                SpriteAdjust(instance);


                // 種別
                GameObject gameObject;
                UILabel label;
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_3_COST);
                        label.NoLocalize();
                    }
                }

                // 確率
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableTitleText_set/Label_TableTitleText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_3_PROBABILITY);
                        label.NoLocalize();
                    }
                }
            }

            // リストをセットする
            prefab = parentScene.GetPrefabObject("listitem_table_reward_rank");

            foreach (var item in m_getDreamScoutDetailResponse.emissionInfoList)
            {
                instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
                instance.SetActive(true);
                SpriteAdjust(instance);


                // コスト
                GameObject gameObject;
                UILabel label;
                // Only TableText_set_S labels are written here. The M and L children keep their
                // prefab state.
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_1")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.Cost, item.cost.ToString() },
                        };

                        // cost is substituted as its default string form.
                        label.text = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_TITLE_3_COST_NUM, wildCardDic);
                        label.NoLocalize();
                    }
                }

                // 確率
                if ((gameObject = UnityExtention.FindChildPath(instance, "TableText_set_S/Label_TableText_2")) != null)
                {
                    if ((label = gameObject.GetComponent<UILabel>()) != null)
                    {
                        // rate is scaled down by 100 and shown with two decimals. For example,
                        // 1250 displays as "12.50".
                        Dictionary<TextWildCard, string> wildCardDic = new Dictionary<TextWildCard, string>() {
                            { TextWildCard.Probability, (item.rate*0.01f).ToString("0.00") },
                        };

                        string probability = GetText(TextId.EVENT_DREAMSCOUT_WEB_OVERVIEW_PROBABILITY, wildCardDic);
                        // The last character of the formatted text is removed before display.
                        probability = probability.Remove(probability.Length - 1);
                        label.text = probability;
                        label.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// Called on nearly every appended row. It does nothing for an item that has no UISprite on
        /// its root.
        /// </summary>
        void SpriteAdjust(GameObject item)
        {
            UISprite listitemSprite;
            if ((listitemSprite = item.GetComponent<UISprite>()) != null)
            {
                // enabled is forced on before the name is cleared.
                listitemSprite.enabled = true;
                // The sprite stays enabled but gets an empty name, so the list item draws no
                // background image.
                listitemSprite.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// Appends the twelve-button team selector. It sets each button's logo from m_teamList,
        /// puts the buttons into one toggle group, and binds each button to a SetTeam handler.
        /// </summary>
        void AddTeamButton()
        {
            InfoEventDreamScoutSceneManager parentScene = (InfoEventDreamScoutSceneManager)ParentScene;
            GameObject prefab = parentScene.GetPrefabObject("listitem_set_12teambutton");
            GameObject instance = m_scrollViewController.AddItemWithUIDragScrollView(prefab);
            instance.SetActive(true);

            // index drives the button names. The drag-scroll lookup below uses it before the
            // increment, so for the first team it looks up Button_12TeamLogos_0.
            int index = 0;
            foreach (TeamNo team in m_teamList)
            {
                UIDragScrollView dragScroll;
                GameObject gameObject;
                if ((gameObject = UnityExtention.FindChildPath(instance, "Button_12TeamLogos_" + index)) != null)
                {
                    if((dragScroll = gameObject.GetComponent<UIDragScrollView>()) == null)
                    {
                        // A UIDragScrollView is added only when the button lacks one, so dragging
                        // on the button still scrolls the list.
                        dragScroll = gameObject.AddComponent<UIDragScrollView>();
                        dragScroll.enabled = true;
                    }
                }

                // Logo buttons are named from 1. Here index is incremented before the logo lookup,
                // so team n in m_teamList gets button n+1 counting from 1.
                index++;
                gameObject = UnityExtention.FindChildPath(instance, "Button_12TeamLogos_" + index + "/12TeamLogos");

                UISprite uiSprite = gameObject.GetComponent<UISprite>();
                // The logo sprite name comes from TeamLogoManager for the team at that position.
                uiSprite.spriteName = TeamLogoManager.GetNpbSmallSpriteName(team);
            }

            // Buttons 1 to Count are put into the same toggle group, so that only one team in
            // the group can be selected at a time.
            for (int toggleCount = 1; toggleCount <= m_teamList.Count; toggleCount++)
            {
                UIToggle toggle;
                // toggleCount runs from 1 to m_teamList.Count, so only that many buttons get the
                // group.
                if ((toggle = UnityExtention.FindChildPath(instance, "Button_12TeamLogos_" + toggleCount).GetComponent<UIToggle>()) != null)
                {
                    // m_toggleGroup is 11, shared by every team button.
                    toggle.group = m_toggleGroup;
                }
            }

            // Each button is bound to a fixed position in m_teamList. m_teamList must therefore
            // hold at least twelve teams, or the SetTeam handlers will index past its end.
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_1").GetComponent<UIButtonCustom>().onClick, SetTeam1);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_2").GetComponent<UIButtonCustom>().onClick, SetTeam2);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_3").GetComponent<UIButtonCustom>().onClick, SetTeam3);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_4").GetComponent<UIButtonCustom>().onClick, SetTeam4);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_5").GetComponent<UIButtonCustom>().onClick, SetTeam5);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_6").GetComponent<UIButtonCustom>().onClick, SetTeam6);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_7").GetComponent<UIButtonCustom>().onClick, SetTeam7);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_8").GetComponent<UIButtonCustom>().onClick, SetTeam8);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_9").GetComponent<UIButtonCustom>().onClick, SetTeam9);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_10").GetComponent<UIButtonCustom>().onClick, SetTeam10);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_11").GetComponent<UIButtonCustom>().onClick, SetTeam11);
            EventDelegate.Add(UnityExtention.FindChildPath(instance, "Button_12TeamLogos_12").GetComponent<UIButtonCustom>().onClick, SetTeam12);
        }

        /// <summary>
        /// Selects the first team, the same team chosen by default on entering the tab. It refills
        /// the rows and progress labels without rebuilding the list.
        /// </summary>
        void SetTeam1()
        {
            m_selectTeam = m_teamList[0];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 2 selects index 1 of m_teamList and refills the rows in place.
        /// </summary>
        void SetTeam2()
        {
            m_selectTeam = m_teamList[1];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 3 selects index 2.
        /// </summary>
        void SetTeam3()
        {
            m_selectTeam = m_teamList[2];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 4 selects index 3.
        /// </summary>
        void SetTeam4()
        {
            m_selectTeam = m_teamList[3];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 5 selects index 4.
        /// </summary>
        void SetTeam5()
        {
            m_selectTeam = m_teamList[4];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 6 selects index 5.
        /// </summary>
        void SetTeam6()
        {
            m_selectTeam = m_teamList[5];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 7 selects index 6.
        /// </summary>
        void SetTeam7()
        {
            m_selectTeam = m_teamList[6];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 8 selects index 7.
        /// </summary>
        void SetTeam8()
        {
            m_selectTeam = m_teamList[7];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 9 selects index 8.
        /// </summary>
        void SetTeam9()
        {
            m_selectTeam = m_teamList[8];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 10 selects index 9.
        /// </summary>
        void SetTeam10()
        {
            m_selectTeam = m_teamList[9];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 11 selects index 10.
        /// </summary>
        void SetTeam11()
        {
            m_selectTeam = m_teamList[10];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
        /// <summary>
        /// Button 12 selects index 11, the last position the buttons cover.
        /// </summary>
        void SetTeam12()
        {
            m_selectTeam = m_teamList[11];
            ChangeWinRewardTab();
            if (isSetuped)
            {
                SeHandler.Instance.Play(SeHandler.SeIndex.SEID_CONFIRM_UI);
            }
        }
    }
}
