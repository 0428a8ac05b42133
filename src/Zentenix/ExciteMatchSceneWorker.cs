/*
 * Runs the excite-match scene, which covers order matches against other teams, NPB practice
 * matches, dream-match series and an event side scene. Start waits for application data,
 * subscribes to the ExciteMatch and GameResult cue streams, and requests common info; that
 * response fills the top window and may open team organization right away. UI actions arrive as
 * ExciteMatchCue ids, and a lazily built table routes each id to a handler. Handlers send protocol
 * requests whose callbacks update panels, static fields such as the selected BP, stone count and
 * max ticket, and the shared scoreboard caches, and they often post follow-up cues back into the
 * same stream. The event scene is added on demand and wired through delegate subscriptions so that
 * its match results appear in this worker's result panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Cue = Zentenix.Cue;
using ProtocolServiceBase = Zentenix.ProtocolService.ProtocolServiceBase;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using CommonDefine = Zentenix.Define.CommonDefine;

namespace Zentenix
{
    /**
     * お楽しみモードのset up
     */
    public class ExciteMatchSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<ExciteMatchCue>, ICueReceiver<GameResultCue>
    {
        /// <summary>
        /// BP amount sent as useBattlePoint when an order match starts. It goes back to 1 when a
        /// result window closes or when the user holds less BP than selected. GetSelectBp exposes
        /// it to other code.
        /// </summary>
        private int selectBp = 1;
        public static bool IS_DEBUG = true;
        /// <summary>
        /// Sub-workers and panels that the handlers delegate to. The NPB and order-match workers
        /// own their own panels, and ExcitePanel switches between the two modes through its
        /// OrderMatchMode flag.
        /// </summary>
        public NPBTeamMatchWorker NpbMatchScene;
        public OrderMatchWorker OrderMatchScene;
        public ExciteMatchScenePanel ExcitePanel;
        public ExciteMatchResultPanel ResultPanel;
        public GameObject OpenObject;
        /// <summary>
        /// Static ids set together only through SetTeamIds. They outlive any one instance of this
        /// worker.
        /// </summary>
        public static long HomeTeamId = 0;
        public static long VisitorTeamId = 0;
        /// <summary>
        /// Static stone count. Start resets it to 0. It is replaced by response.sc from
        /// GetExciteMatchInfo and RecoverBattlePoint, and by pointInfo.vm when a ReturnBuyStone cue
        /// arrives.
        /// </summary>
        public static int UserStoneCount = 0;
        /// <summary>
        /// Both counters are reset to -1 on every Start, so a new visit to the scene never carries
        /// over a value from an earlier one.
        /// </summary>
        public static int BpRecoverStone = -1;
        public static int UseSkillKeyStone = -1;
        /// <summary>
        /// Records which mode the user was last in. After a BP recovery succeeds, the response
        /// callback re-posts the matching open cue: OpenOrderMatch with true, or OpenNPBMatch.
        /// </summary>
        public enum BpAddScene
        {
            OrderMatch,
            NPBMatch
        }
        public static BpAddScene bpAddScene = BpAddScene.OrderMatch;

        public static TimeSpan BpRecover = new TimeSpan(0, 30, 0);

        /// <summary>
        /// Match id taken from the common-info response in SetTopWindow. It is sent with every
        /// StartExciteMatchGame request and passed as the organization id when team organization
        /// opens in order mode.
        /// </summary>
        public static int ExciteMatchId = 0;
        /// <summary>
        /// Both callback tables are built the first time a cue of their type arrives and are reused
        /// after that.
        /// </summary>
        private Cue.CallBackTable<ExciteMatchCue> CallBackTable;
        private Cue.CallBackTable<GameResultCue> grCallBackTable;
        /// <summary>
        /// NPC team ids that the server reports as cleared. Each common-info or practice-game
        /// response replaces the list as a whole. CheckWinning searches it, and NPB setup receives
        /// it.
        /// </summary>
        private List<int> ClearNBPList;
        /// <summary>
        /// Game whose scoreboard or scene was last opened or started. It is mirrored into
        /// ResultPanel.SelectedGameId by SelectGameId and used by OpenScoreBoardGameScene.
        /// </summary>
        private long SelectedGameId;
        /// <summary>
        /// UserTeamPower is the power shown for normal order lists. NPBTeamPower is the power
        /// without event bonus, used for NPB matches and NPB order lists.
        /// </summary>
        private int UserTeamPower;
        private int NPBTeamPower;
        /// <summary>
        /// Point value from the last practice-game scoreboard. ChangeYP plays it on the top bar
        /// once and then zeroes it, so a repeated call does nothing.
        /// </summary>
        public static int currentGameYP = 0;
        /// <summary>
        /// Static copy of the latest maxBattlePoint, refreshed by each common-info and
        /// excite-match-info response.
        /// </summary>
        public static int MaxTicket = 0;
        /// <summary>
        /// Set when the scene opens straight into team organization. CoAddScene_TeamOrganization
        /// then leaves order mode off, and OnCloseTeamOrganization passes the flag to
        /// ReturnTopWindow and clears it.
        /// </summary>
        private bool first;
        private TopBarSceneWorker topbarScene;
        /// <summary>
        /// Help page id currently shown. It is kept so that a reloaded top bar can be given the
        /// same id again in OnSceneLoaded.
        /// </summary>
        private Zentenix.Define.UnifiedUrl.Id currentId = Zentenix.Define.UnifiedUrl.Id.Help_Excite;
        /// <summary>
        /// Current-match data used by the static getters. The getters return null while no worker
        /// exists or the match id is 0.
        /// </summary>
        private ExciteMatchInfo currentMatchInfo;
        private List<ExciteMatchCondition> currentConditionList;
        private List<ExciteMatchRankedReward> currentRewardList = new List<ExciteMatchRankedReward>();
        /// <summary>
        /// True only while the event period covers the server time and the event opponent is not
        /// yet set (eventNpbTeamId &lt; 0). While it is true, the start handlers open the event BP
        /// panel instead of starting a match.
        /// </summary>
        private bool EventFlag = false;
        /// <summary>
        /// Remembers whether the last start request was single or bulk. Once the user picks BP in
        /// the selector, OnReceivedCue_SelectUseBp resumes the same path.
        /// </summary>
        private bool isBulkMode;
        private OrderMatchNormalBpSelectPanel normalBpSelectPanel;
        /// <summary>
        /// Latest GetExciteMatchInfo response. It is stored before the status check, so it holds
        /// error responses too. BP selection, opponent search and UpdateTeamButton read its event
        /// fields.
        /// </summary>
        private GetExciteMatchInfo.Response exciteMatchInfoResponse;
        /// <summary>
        /// Last BP used to start a match. Start loads it from the application model, each
        /// start-game response overwrites it, a change in event state zeroes it, and OnDestroy
        /// writes it back.
        /// </summary>
        private int beforeSelectBp;
        /// <summary>
        /// Last event match response. Each event callback clears it first, so EndCheckEventGame
        /// shows earned points only for a response that reached the result panel.
        /// </summary>
        private StartExciteMatchEventGame.Response gekitoResponse;
        /// <summary>
        /// Records that the order-match entry tween has already played. ReturnTop clears it, so the
        /// next OpenOrderMatch plays the tween again.
        /// </summary>
        private bool orderMatchMode;
        /// <summary>
        /// True once the user has confirmed a BP choice. The start handlers skip the selector while
        /// it is set and clear it before sending the request.
        /// </summary>
        private bool isSelectBp;
        private long selectedTeamId;
        private HitPlayerInfo playerInfo;
        /// <summary>
        /// Set before a skill-key request is sent. The next OpenOrderMatch passes it to
        /// SetOrderMatch and then clears it, and a failed request clears it as well.
        /// </summary>
        private bool SkillKeyFlag;
        /// <summary>
        /// Dream-match choice held back when the user lacked BP. The next OpenNPBMatch hands it to
        /// NpbMatchScene.SetUp and resets all three values to -1.
        /// </summary>
        private int useDreamMatchBp = -1;
        private int selectDreamMatchEventId = -1;
        private int selectDreamMatchStrong = -1;

        /// <summary>
        /// Event state used for order lists. LastGekitoNow is static, so a change from the previous
        /// scene visit can be detected and the team buttons reset.
        /// </summary>
        bool GekitoNow = false;

        private static bool LastGekitoNow = false;

        /// <summary>
        /// Startup coroutine. Every step waits on the one before it, and cue receivers are
        /// registered before the common-info request, so cues posted from its callback reach this
        /// worker.
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }

            // Only when this scene booted the application does it log in first and wait for the
            // login task to finish.
            if (SceneWorker.booter == this)
            {
                ProtocolManager.QuickLogin();
                while (QuickLoginTask.IsWorking) yield return null;
            }

            // Restores the BP used last time. OnDestroy writes the possibly updated value back.
            beforeSelectBp = MonoBehaviourSingleton<ApplicationModel>.Instance.exciteLastSelectBp;

            //ベット選択用パネルの初期化
            var belongTeam = UnityExtention.FindChild(this.Root.gameObject, "Panel_Set_Event_Exite_Match_BP_Use", true);
            // The normal BP selector wraps a child object found by name under Root and opens as a
            // pop-up. The start handlers open it when no BP has been chosen yet.
            normalBpSelectPanel =
            new OrderMatchNormalBpSelectPanel(null, belongTeam)
            {
                WindowType = AppUIWindow.Type.PopUp
            };

            yield return WaitForLoadAsset();

            // 妖精使用枚数を毎度リセット
            BpRecoverStone = -1;

            // スキルキー使用枚数を毎度リセット
            UseSkillKeyStone = -1;

            // ユーザーの魔晶石数を代入
            UserStoneCount = 0;

            // Subscribing here, before any request goes out, means cues posted from response
            // callbacks are delivered to this worker.
            AddCueReceiver(Cue.Stream.ExciteMatch, this);
            AddCueReceiver(Cue.Stream.GameResult, this);

            // Without a top bar one is added, and OnSceneLoaded later sets its help id. An
            // existing top bar gets the help id at once.
            topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topbarScene == null) // トップメニュー起動してないとき
            {
                SceneManager.AddScene(ScenePattern.TopBar);
            }
            else
            {
                topbarScene.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.Help_Excite);
            }

            // Paired with UndoTopBarDepth in OnDestroy.
            WindowManager.ChangeTopBarDepth();

            // Scene parameters hold index 0 as the order flag and index 1 as event mode. With a
            // single element, for example {true}, order is true and eventMode is false. With a
            // null or empty array both are false.
            var param = SceneManager.GetParameter(ScenePattern.ExciteMatch);
            var eventMode = !param.IsNullOrEmpty() && param.Length > 1 ? ((bool)param[1]) : false;
            var order = !param.IsNullOrEmpty() && ((bool)param[0]);

            // The callback runs only after a success status. In event mode it opens the panel, and
            // returnTop true sends the response through SetTopWindow.
            var request1 = RequestGetExciteMatchCommonInfo((response) => {
                if (eventMode)
                {
                    this.ExcitePanel.OpenMethod(true);
                }
            }, true, eventMode, order);

            ExcitePanel.VisibleCamera(false);

            // Blocks until common info has been received, so the town camera and root cues below
            // are posted after the top window has started building.
            yield return WaitTask(request1);


            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
            }
            if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
            }

            // Event mode hides the main window, adds the event scene and wires its delegates, and
            // then posts OpenFightingScene, which opens the event top.
            if (eventMode)
            {
                ExcitePanel.VisibleWindow(false);
                yield return CoAddEventWindow();
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenFightingScene));
            }
        }
        GetExciteMatchEventInfo.Response gekitoEventInfo;
        /// <summary>
        /// Pass-through property over gekitoEventInfo. This worker does not assign it itself.
        /// </summary>
        public GetExciteMatchEventInfo.Response EventInfo { get { return gekitoEventInfo; } set { gekitoEventInfo = value; } }

        /// <summary>
        /// Event-scene callback. args is an object[] of {response, teamNo, forceclose}. A null
        /// response or empty gameResults leaves gekitoResponse null and shows nothing. Otherwise
        /// the response is stamped with the team logo from teamNo and shown in the order-match
        /// result panel. forceclose collapses the results at once.
        /// </summary>
        void OnStartMatch(object sender, object args)
        {
            var datas = args as object[];
            gekitoResponse = null;
            var res = datas[0] as StartExciteMatchEventGame.Response;
            if (res == null || res.gameResults.IsNullOrEmpty())
            {
                return;
            }
            var teamNo = (Zentenix.Define.Player.TeamNo)datas[1];
            var forceclose = (bool)datas[2];
            ExcitePanel.VisibleWindow(false);

            {
                // サーバから番号が送られてこないので、ここで。。
                res.opponentTeam.teamLogo = (int)teamNo;
            }
            gekitoResponse = res;
            ExcitePanel.VisibleShareWindow(true);

            ExcitePanel.ExciteResult.SetEventResultPanel(res.opponentTeam, res.matchResult, res.gameResults, res.conditions, teamNo);
            ExcitePanel.ExciteResult.OpenResult(ExciteMatchResultPanel.ResultSceneType.OrderMatch);

            if (forceclose)
            {
                ExcitePanel.ExciteResult.CheckResultCollective();
            }
        }
        /// <summary>
        /// Same flow as OnStartMatch for a continued match, except that only a null response is
        /// rejected. An empty gameResults list is still passed to the result panel.
        /// </summary>
        void OnVictoryRoadContinueMatch(object sender, object args)
        {
            var datas = args as object[];
            gekitoResponse = null;
            var response = datas[0] as StartExciteMatchEventGame.Response;
            if (response == null)
            {
                return;
            }
            var teamNo = (Zentenix.Define.Player.TeamNo)datas[1];
            var forceclose = (bool)datas[2];
            ExcitePanel.VisibleWindow(false);

            {
                // サーバから番号が送られてこないので、ここで。。
                response.opponentTeam.teamLogo = (int)teamNo;
            }
            gekitoResponse = response;
            ExcitePanel.VisibleShareWindow(true);

            ExcitePanel.ExciteResult.SetEventResultPanel(response.opponentTeam, response.matchResult, response.gameResults, response.conditions, teamNo);
            ExcitePanel.ExciteResult.OpenResult(ExciteMatchResultPanel.ResultSceneType.OrderMatch);

            if (forceclose)
            {
                ExcitePanel.ExciteResult.CheckResultCollective();
            }
        }
        /// <summary>
        /// Called by the event scene to return here. It clears the game panel and shows the main
        /// window. If the panel was not in order mode, it switches to order mode and plays the
        /// OpenOrder tweens forward, and then OpenOrderMatch reloads the order-match data.
        /// </summary>
        void OnBackToExciteMatch(object sender, object args)
        {
            OrderMatchScene.OrderPanel.GamePanel.SetBlank();
            this.ExcitePanel.VisibleWindow(true);
            if (!ExcitePanel.OrderMatchMode)
            {
                ExcitePanel.OrderMatchMode = true;
                var uiplaytwn = ExcitePanel.Buttons.OpenOrder.GetComponents<UIPlayTween>();
                foreach (var u in uiplaytwn)
                {
                    u.Play(true);
                }

            }
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch));
        }

        /// <summary>
        /// Restores order mode the same way as OnBackToExciteMatch, but closes the result panel
        /// with its animation instead of reloading data.
        /// </summary>
        void OnCloseExciteMatchResultPanel(object sender, object args)
        {
            OrderMatchScene.OrderPanel.GamePanel.SetBlank();
            this.ExcitePanel.VisibleWindow(true);
            if (!ExcitePanel.OrderMatchMode)
            {
                ExcitePanel.OrderMatchMode = true;
                var uiplaytwn = ExcitePanel.Buttons.OpenOrder.GetComponents<UIPlayTween>();
                foreach (var u in uiplaytwn)
                {
                    u.Play(true);
                }

            }

            this.ExcitePanel.ExciteResult.CloseOrderMatchResult(false);
            this.ExcitePanel.ExciteResult.PlayCloseOrderMatchResultAnimaion();
        }


        void OnBackToMain(object sender, object args)
        {
            // Posted with no parameter, so CloseScene uses its default and moves to the top scene.
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
        }

        /// <summary>
        /// Adds the event scene and polls once per frame, first until its worker exists and then
        /// until it reports IsReady. Only then are this worker's handlers attached to its
        /// delegates. Callers wait on this coroutine before touching the worker.
        /// </summary>
        System.Collections.IEnumerator CoAddEventWindow()
        {
            SceneManager.AddScene(ScenePattern.GekitoJapan);
            EventGekitoJapanSceneWorker worker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            while (worker == null)
            {
                yield return null;
                worker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            }
            while (!worker.IsReady)
            {
                yield return null;
            }

            // ここでイベントのSceneWorker用のイベント登録
            worker.onStartMatch += OnStartMatch;
            // Each delegate maps an event-scene action to a method above: match results, returning
            // to the order match or to the main scene, quest links, and continued matches.
            worker.onBackToExciteMatch += OnBackToExciteMatch;
            worker.onCloseExciteMatchResultPanel += OnCloseExciteMatchResultPanel;
            worker.onBackToMain += OnBackToMain;
            worker.onGotoQuestLink += OnGotoQuestLink;
            worker.onVictoryRoadContinueMatch += OnVictoryRoadContinueMatch;
        }

        // イベントの終了処理
        void OnReceivedCue_EndCheckEventGame(Cue cue)
        {
            // Opens the earned-points window only when the event scene exists and the last event
            // match produced a response.
            EventGekitoJapanSceneWorker gws = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (gws != null && gekitoResponse != null)
            {
                gws.OpenEarnedGekitoPointWindow(gekitoResponse);
            }
        }

        /// <summary>
        /// The parameter is a long packed as decimal digits: the ones digit set to 1 gives p1, a
        /// tens digit of 1 gives p10, and the rest divided by 100 gives the team. For example, 1211
        /// gives right=1 (p1 true), pm=11-1=10 (p10 true) and teamVal=(1211-10-1)/100=12.
        /// </summary>
        void OnReceived_AppearEventTeam(Cue cue) {
            long points = (long)cue.parameter;
            long right = points % 10;
            bool p1 = right == 1;
            long pm = points % 100 - right;
            bool p10 = pm == 10;
            long teamVal = (points - pm - right) / 100;

            EventGekitoJapanSceneWorker egjs = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (egjs != null)
            {
                egjs.OpenRivalAppearEffect((CommonDefine.BaseballTeamType)teamVal, p10, p1);
                // Posting -1 has UpdateTeamButton pass -1 to ChangeButtons, so the buttons switch
                // to the event-team state after the rival appears.
                PostCueNR(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.UpdateTeamButton).With(-1));
            }
        }
        /// <summary>
        /// Public entry used for event scouting. It clears both static order-panel flags and opens
        /// the order list with eventFlag true, so the given teamPower and event id are used instead
        /// of UserTeamPower.
        /// </summary>
        public void OpenEventOrderList(long opponentTeamId, int teamPower, Zentenix.Define.Player.TeamNo teamNo, int eventId)
        {
            ExciteMatchOrderPanel.NPBTeamFlag = false;
            ExciteMatchOrderPanel.DreamMatchFlag = false;
            StartCoroutine(OnReceivedCue_OpenOrderList(opponentTeamId, teamPower, true, teamNo, eventId));
        }
        void OnGotoQuestLink(object sender, object args)
        {
            StartCoroutine(CoGotoQuestLink(sender, args));
        }
        /// <summary>
        /// args must be a QuestLink. This runs only while the event scene exists. It adds the Top
        /// scene if needed, waits for the worker to appear and finish init, and closes this scene
        /// with movetop false because Top is already loaded. The event worker then performs the
        /// link.
        /// </summary>
        System.Collections.IEnumerator CoGotoQuestLink(object sender, object args)
        {

            var link = (Zentenix.Define.CommonDefine.QuestLink)args;

            var gjap = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (gjap != null)
            {

                var top = SceneManager.FindWorker<TopSceneWorker>();
                if (top == null)
                {
                    SceneManager.AddScene(ScenePattern.Top, false);
                }
                while (top == null)
                {
                    top = SceneManager.FindWorker<TopSceneWorker>();
                    yield return null;
                }

                while (!top.GetInitComplete())
                {
                    yield return null;
                }

                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene).With(false));

                gjap.GotoQuestLinkScene(link);
            }
        }


        public override void Awake()
        {
            base.Awake();
        }


        private void Update()
        {
        }

        /// <summary>
        /// Teardown order: clear the help id, save the BP choice, stop the playback engine and the
        /// scene helpers, clear the scoreboard cache, and restore top-bar depth. It then
        /// unsubscribes from cues and terminates the event scene before base cleanup.
        /// </summary>
        public override void OnDestroy()
        {

            var top = SceneManager.FindWorker<TopBarSceneWorker>();
            if (top != null && top.HelpButton != null)
            {
                top.HelpButton.ClearSceneId();
            }
            if (MonoBehaviourSingleton<ApplicationModel>.Instance != null)
            {
                MonoBehaviourSingleton<ApplicationModel>.Instance.exciteLastSelectBp = beforeSelectBp;
            }

            if (BaseballPlaybackEngine.Instance != null)
            {
                BaseballPlaybackEngine.Instance.Exit();
            }

            UIBaseballHelper.ClearScneInfo();
            UIBaseballHelper.onFinishGameScene = null;
            ScoreBoardWorker.cacheCollection.ClearCache();

            WindowManager.UndoTopBarDepth();

            RemoveCueReceiver(this);

            EventGekitoJapanSceneWorker egs = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (egs != null)
            {
                egs.TerminateScene();
            }

            base.OnDestroy();
        }

        /// <summary>
        /// A BigCard scene added after a PlayerBigCardInfo cue gets the stored player's diff
        /// parameters once it has loaded. An owner-information scene restores top-bar depth so it
        /// is drawn normally.
        /// </summary>
        public override void OnAddedWorker(SceneWorker addedWorker)
        {
            base.OnAddedWorker(addedWorker);

            if (addedWorker is BigCardSceneWorker && playerInfo != null)
            {
                var bigcard = (BigCardSceneWorker)addedWorker;
                StartCoroutine(CoSetDiffParameter(bigcard));
            }
            else if (addedWorker is TeamOrganizationSceneWorker)
            {
            }
            else if (addedWorker is OwnerInformationSceneWorker)
            {
                WindowManager.UndoTopBarDepth();
            }
        }


        /// <summary>
        /// When the top bar loads again, its depth is undone and reapplied, and the remembered help
        /// id is set on its button.
        /// </summary>
        void OnSceneLoaded(ScenePattern pattern)
        {
            if (pattern == ScenePattern.TeamOrganization)
            { }
            else if (pattern == ScenePattern.TopBar)
            {
                WindowManager.UndoTopBarDepth();
                WindowManager.ChangeTopBarDepth();
                topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topbarScene != null)
                {
                    topbarScene.HelpButton.SetSceneId(currentId);
                }
            }
        }

        /// <summary>
        /// Runs when team organization finishes. It shows the top-bar area again, then posts
        /// OpenOrderMatch with false in order mode; a false bool skips the panel shift. Otherwise
        /// it posts ReturnTopWindow, with first, or with true when TopOrganization is set. Both
        /// TopOrganization and first are cleared afterwards.
        /// </summary>
        void OnCloseTeamOrganization(object sender, object args)
        {
            var tosw = (TeamOrganizationSceneWorker)sender;
            if (sender != null)
            {
                tosw.onTerminateStart -= OnCloseTeamOrganization;
                var watchwork = SceneManager.FindWorker<TopBarSceneWorker>();
                if (watchwork != null)
                {
                    watchwork.TopBarArea.SetActive(true);
                }

                if (ExcitePanel.OrderMatchMode)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(false));
                }
                else if (!ExcitePanel.TopOrganization)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnTopWindow).With(first));
                }
                else
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnTopWindow).With(true));
                }
                ExcitePanel.TopOrganization = false;
                first = false;

            }

        }



        #region 試合終了後処理
        /// <summary>
        /// Static lookup used after an NPB game. It shows the share window and reports whether the
        /// team number is in the cleared list. It returns false with no worker.
        /// </summary>
        public static bool CheckWinning(int TeamNumber)
        {
            ExciteMatchSceneWorker work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return false;
            }
            work.ExcitePanel.VisibleShareWindow(true);
            return work.ClearNBPList.Contains(TeamNumber);
        }

        public static void SetTeamIds(long hometeamId, long visitorTeamId)
        {
            HomeTeamId = hometeamId;
            VisitorTeamId = visitorTeamId;
        }

        /// <summary>
        /// ゲーム予告の獲得ポイントアニメーションを再生
        /// </summary>
        public void ChangeYP()
        {
            // A zero value means nothing is pending. The value is zeroed after the top-bar
            // animation is started, so the animation plays once for each practice game.
            if (currentGameYP == 0)
            {
                return;
            }

            var work = SceneManager.FindWorker<TopBarSceneWorker>();
            if (work != null)
            {
                work.ChangeYPAnimation(currentGameYP);
            }
            currentGameYP = 0;
        }

        /// <summary>
        /// スコアボードに予告ポイントの情報を送信
        /// </summary>
        public static void EndScoreBoard()
        {
            // Static bridge for scoreboard code. It does nothing when this worker is not present.
            ExciteMatchSceneWorker work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return;
            }
            work.ChangeYP();
        }

        /// <summary>
        /// Hides the main window before the event top opens. In order mode the Versus button tweens
        /// are played forward.
        /// </summary>
        public void OnOpenEventWindow()
        {
            this.ExcitePanel.VisibleWindow(false);

            // おもむきを調整
            if (ExcitePanel.OrderMatchMode)
            {
                var uiplaytwn = ExcitePanel.Buttons.Versus.GetComponents<UIPlayTween>();
                foreach (var u in uiplaytwn)
                {
                    u.Play(true);
                }
            }

        }
        public void GekitoTopOpen(bool isOrderClose)
        {
            // The bool tells OpenFightingScene whether to close the order-match result first.
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenFightingScene).With(isOrderClose));
        }

        #endregion

        #region Cue Receiver

        /// <summary>
        /// Entry point for ExciteMatchCue. Each handler casts cue.parameter to the type it expects,
        /// so posters must box exactly that type. For example, OpenOrderList needs a long, and
        /// DreamMatchSelectUseBp needs a List&lt;int&gt; of {bp, eventId, strongType}.
        /// </summary>
        public void OnReceivedCue(ExciteMatchCue cue)
        {
            if (CallBackTable == null)
            {
                CallBackTable = new Cue.CallBackTable<ExciteMatchCue>() {
                    {ExciteMatchCue.Id.CloseScene, c=>StartCoroutine(OnReceivedCue_CloseScene(c))},
                    {ExciteMatchCue.Id.OpenOrderMatch, c=>StartCoroutine(OnReceivedCue_OpenOrderMatch(c))},
                    {ExciteMatchCue.Id.OpenNPBMatch, OnReceivedCue_OpenNPBMatch},
                    {ExciteMatchCue.Id.OpenNPBResult, c=>StartCoroutine(OnReceivedCue_OpenNpbResult((int)c.parameter))},
                    {ExciteMatchCue.Id.OpenOrderList, c=>StartCoroutine(OnReceivedCue_OpenOrderList((long)c.parameter))},
                    {ExciteMatchCue.Id.OpenNpbOrderList, c=>StartCoroutine(OnReceivedCue_OpenNpbOrderList((long)c.parameter))},
                    {ExciteMatchCue.Id.SelectUseBp, OnReceivedCue_SelectUseBp},
                    {ExciteMatchCue.Id.SetUseBp, OnReceivedCue_SetUseBp},
                    {ExciteMatchCue.Id.StartExciteMatch, c=>OnReceivedCue_OpenOrderMatchResult((long)c.parameter)},
                    {ExciteMatchCue.Id.StartBulkExciteMatch, c=>OnReceivedCue_OpenBulkOrderMatchResult((long)c.parameter)},
                    {ExciteMatchCue.Id.SelectGameId, c=>OnReceivedCue_SelectGameId((long)c.parameter)},
                    {ExciteMatchCue.Id.EndCheckGame, OnReceivedCue_EndGameChecked},
                    {ExciteMatchCue.Id.EndCheckEventGame, OnReceivedCue_EndCheckEventGame},
                    {ExciteMatchCue.Id.ReturnNPB, OnReceivedcue_ReturnNPBMatch},
                    {ExciteMatchCue.Id.ReturnTopWindow, OnReceivedCue_ReturnTop},
                    {ExciteMatchCue.Id.SearchPlayer, c=>StartCoroutine(OnReceivedCue_SearchOpponentTeam())},
                    {ExciteMatchCue.Id.OpenGameScene, c=>{
                        // Game and digest cues carry a List<long> of {gameId, visitorTeamId,
                        // homeTeamId}.
                        List<long> res=((List<long>)c.parameter);
                        OnReceivedCue_OpenGameScene(res[0], res[1], res[2]);
                    }},
                    {ExciteMatchCue.Id.OpenDigestScene, c=>
                     {
                             List<long> res=((List<long>)c.parameter);
                        OnReceivedCue_OpenDigestScene(res[0], res[1], res[2]);
                     }},
                    {ExciteMatchCue.Id.OpenNpbGameScene, c=>OnReceivedCue_OpenNpbMatchGameScene((NPBTeamMatchResult.NPBGameSceneReceiver)c.parameter)},
                    {ExciteMatchCue.Id.PlayerBigCardInfo, OnReceivedCue_OpenBigPlayerCard},
                    {ExciteMatchCue.Id.OpenTeamOrganization, OnReceivedCue_TeamOrganization},
                    {ExciteMatchCue.Id.OpenSkillKeyDrumRoll, OnReceivedCue_OpenSkillKeyDrum},
                    {ExciteMatchCue.Id.DecideSkillKey, OnReceivedCue_DecideSkillKey},
                    {ExciteMatchCue.Id.DecideSkillKeyStone, OnReceivedCue_DecideSkillKeyStone},
                    {ExciteMatchCue.Id.UseBpTicket, OnReceivedCue_UseBpTicket},
                    {ExciteMatchCue.Id.UseStone, OnReceivedCue_UseStone},
                    {ExciteMatchCue.Id.BuyStone, OnReceivedCue_BuyStone},
                    {ExciteMatchCue.Id.ReturnBuyStone, OnReceivedCue_ReturnBuyStone},
                    {ExciteMatchCue.Id.BpRecover, OnReceived_BpRecover},
                    {ExciteMatchCue.Id.LeaveOrderMatch, OnReceivedCue_LeaveOrderMatch},
                    {ExciteMatchCue.Id.OpenFightingScene, OnReceivedCue_OpenFightingScene},
                    {ExciteMatchCue.Id.ChangeHelpButton, OnReceivedCue_ChangeHelpButton},
                    {ExciteMatchCue.Id.CloseNPBTeamMatchResultWindow, OnReceivedCue_CloseNPBTeamMatchResultWindow},
                    {ExciteMatchCue.Id.CloseOrderMatchResultWindow, c=>OnReceivedCue_CloseOrderMatchResultWindow((bool)c.parameter)},
                    {ExciteMatchCue.Id.CloseOrderList, OnReceivedCue_CloseOrderList},
                    {ExciteMatchCue.Id.SkipResult, OnReceivedCue_SkipResult},
                    {ExciteMatchCue.Id.AppearEventTeam, OnReceived_AppearEventTeam},
                    {ExciteMatchCue.Id.StartPlayerEffect, OnReceived_StartPlayerEffect},
                    {ExciteMatchCue.Id.EndPlayerEffect, OnReceived_EndPlayerEffect},
                    {ExciteMatchCue.Id.OpenTicketFreeCaption, OnReceivedCue_OpenTicketFreeCaption},
                    {ExciteMatchCue.Id.CancelBpSelect, OnReceivedCue_CancelBpSelect},
                    {ExciteMatchCue.Id.CallShopScene, OnReceivedCue_CallShopScene},
                    {ExciteMatchCue.Id.UseTwiceTicket, OnReceivedCue_UseTwiceTicket},
                    {ExciteMatchCue.Id.TerminateScene, OnReceivedCue_TerminateScene},
                    {ExciteMatchCue.Id.UpdateTeamButton, OnReceivedCue_UpdateTeamButton},
                    {ExciteMatchCue.Id.SelectTeamForUseBp, OnReceivedCue_SelectTeamForUseBp},
                    //新ドリームマッチ
                    {ExciteMatchCue.Id.EndCheckDreamMatchGame, OnReceivedCue_EndGameCheckedDreamMatch},
                    {ExciteMatchCue.Id.CloseDreamMatchResultWindow, OnReceivedCue_CloseDreamMatchResultWindow},
                    {ExciteMatchCue.Id.SkipDreamMatchResult, OnReceivedCue_SkipDreamMatchResult},
                    {ExciteMatchCue.Id.DreamMatchSelectUseBp, c=>{ var res = ((List<int>)c.parameter); OnReceivedCue_DreamMatchSelectUseBp(res[0], res[1], res[2]);}},
                    {ExciteMatchCue.Id.StartBulkDreamMatch, c=>{ var res = ((List<int>)c.parameter); OnReceivedCue_OpenBulkDreamMatchResult(res[0], res[1], res[2]);}},
                    {ExciteMatchCue.Id.OpenDreamMatchGameScene, c=>{
                        // Dream-match scene cues carry a List<long> of {eventId, gameId,
                        // visitorTeamId, homeTeamId}. The event id is narrowed to int.
                        var res=((List<long>)c.parameter);
                        OnReceivedCue_OpenDreamMatchGameScene((int)res[0], res[1], res[2], res[3]);
                    }},
                    {ExciteMatchCue.Id.OpenDreamMatchDigestScene, c=>{
                        var res=((List<long>)c.parameter);
                        OnReceivedCue_OpenDreamMatchDigestScene((int)res[0], res[1], res[2], res[3]);
                    }}
                };
            }

            CallBackTable.Execute(cue);
        }

        /// <summary>
        /// Terminates this worker first. movetop defaults to true, and a bool parameter overrides
        /// it. The Top scene change is skipped while a training-camp worker exists.
        /// </summary>
        IEnumerator OnReceivedCue_CloseScene(Cue cue)
        {
            TerminateSceneWorker();
            var movetop = true;
            if (cue.parameter != null && cue.parameter is bool)
            {
                movetop = (bool)cue.parameter;
            }
            if (SceneManager.FindWorker<EventTrainingCampSceneWorker>() == null)
            {
                SceneManager.ChangeScene(ScenePattern.Top, movetop);
            }
            yield break;
        }
        public void CloseExciteMatchScene()
        {
            TerminateSceneWorker();
        }

        /// <summary>
        /// Ignored in order mode. It refreshes point info, marks NPB as the mode for BP recovery,
        /// and sets up the NPB panel with the pending recover flag and dream-match choice. It then
        /// resets those values so they apply only once.
        /// </summary>
        void OnReceivedCue_OpenNPBMatch(Cue cue)
        {
            if (this.ExcitePanel.OrderMatchMode)
            {
                return;
            }
            if (IS_DEBUG)
            {
            }

            var res = GetPointInfo((response) => { });

            bpAddScene = BpAddScene.NPBMatch;
            NpbMatchScene.SetUp(ClearNBPList, NPBTeamPower,recoverFlag,useDreamMatchBp, selectDreamMatchEventId, selectDreamMatchStrong);
            recoverFlag = false;
            useDreamMatchBp = -1;
            selectDreamMatchEventId = -1;
            selectDreamMatchStrong = -1;
        }

        /// <summary>
        /// Starts a practice game against the numbered NPC team. The callback refreshes the cleared
        /// list, stores the scoreboard unless the game id is already present, and hands the
        /// response to the result view.
        /// </summary>
        IEnumerator OnReceivedCue_OpenNpbResult(int TeamNumber)
        {
            if (IS_DEBUG)
            {
            }
            var res = RequestStartPracticeGame(TeamNumber, (response) => {
                ClearNBPList = new List<int>(response.clearNpcTeamIds);

                if (!ResultPanel.ScoreBoardDictionary.ContainsKey(response.gameId))
                {
                    ResultPanel.ScoreBoardDictionary.Add(response.gameId, response.scoreboard);
                }

                ExcitePanel.ExciteResult.SetNPBScoreBoard(response);
            });

            yield return WaitTask(res);
        }

        /// <summary>
        /// A receiver with a known game id opens from cache: SceneType 0 opens the game scene and 1
        /// opens the digest. Otherwise a new practice game is started, its scoreboard is recorded,
        /// its scene data is fetched, and the scene opens with the receiver's SceneType cast to the
        /// helper's enum.
        /// </summary>
        void OnReceivedCue_OpenNpbMatchGameScene(NPBTeamMatchResult.NPBGameSceneReceiver receiver)
        {
            // cacheにあったらそれで展開
            if (receiver.GameId > 0 && receiver.SceneType == 0)
            {
                OnReceivedCue_OpenGameScene(receiver.GameId, 0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
                return;
            }
            if (receiver.GameId > 0 && receiver.SceneType == 1)
            {
                OnReceivedCue_OpenDigestScene(receiver.GameId, 0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
                return;
            }
            else
            {
                RequestStartPracticeGame(receiver.TeamNumber, (response) => {
                    ClearNBPList = new List<int>(response.clearNpcTeamIds);

                    ResultPanel.ScoreBoardDictionary.Add(response.gameId, response.scoreboard);
                    ResultPanel.SelectedGameId = response.gameId;

                    ResultPanel.CloseNPBIcon();
                    ResultPanel.SetNPBSideBar();

                    RequestExciteMatchSceneData(response.gameId, 0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, (res) => {
                        if (res.sceneData != null)
                        {
                            UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(res), ScoreBoardReceiver, (UIBaseballHelper.SceneType)receiver.SceneType, 0, null, true));
                        }
                        else
                        {
                            MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                        }
                    });
                });
            }
        }

        void OnReceivedcue_ReturnNPBMatch(Cue cue)
        {
            if (IS_DEBUG)
            {
            }
            // Refreshes the NPB panel with the current cleared list and team power without another
            // request.
            NpbMatchScene.UpdateNPBMatch(ClearNBPList, NPBTeamPower);
        }

        /// <summary>
        /// Loads and shows the order match. With no bool parameter, or with true, the panel shifts
        /// to order mode. Any bool parameter marks a return from a game, which clears unconfirmed
        /// results, and true also refreshes points. Server time is fetched first because the
        /// event-period check below needs it.
        /// </summary>
        IEnumerator OnReceivedCue_OpenOrderMatch(Cue cue)
        {
            if (!ExcitePanel.OrderMatchMode)
            {
                yield break;
            }
            if (IS_DEBUG)
            {
            }

            if (cue.parameter == null || !(cue.parameter is bool) || ((bool)cue.parameter))
            {
                ExcitePanel.ShiftOrderMatch();
                ExcitePanel.SetDefaultButtonColor();
            }

            var requestTime = ProtocolCommon.RequestGetGameDateTime((timeRes) =>
           {
               OrderMatchScene.OrderPanel.SetDefaultCountDown();
               return;
           });

            // requestTime.response.gameDateTime is read further down, so this wait has to complete
            // before the event check.
            yield return WaitTask(requestTime);

            var ErrorCheck = true;
            if (cue.parameter != null && cue.parameter is bool)
            {
                ErrorCheck = false;
            }

            // Marks order match as the mode for BP recovery responses.
            bpAddScene = BpAddScene.OrderMatch;

            // スキルキー申請をかけておく(表示するアニメーションの都合)
            var requestGetItemInfo = RequestGetItemInfo();
            // The item info request sets SkillKeyCount, which SetOrderMatchPanel reads below, so
            // it must finish first.
            yield return WaitTask(requestGetItemInfo);

            var isFinish = false;
            var res = RequestGetExciteMatchInfo((response) =>
            {
                // Incomplete-order and order-condition statuses count as success in
                // RequestGetExciteMatchInfo. Here they are only turned into static flags on the
                // order-match worker.
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderIncomplete)
                {
                    OrderMatchWorker.TeamOrderLack = true;
                }
                else
                {
                    OrderMatchWorker.TeamOrderLack = false;
                }

                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderCondition)
                {
                    OrderMatchWorker.TeamOrderError = true;
                }
                else
                {
                    OrderMatchWorker.TeamOrderError = false;
                }

                PostCueNR(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeMedalEdit).With(response.medalNum));

                if (!ErrorCheck)
                {
                    response.unconfirmMatchResult.Clear();
                    if ((bool)cue.parameter)
                    {
                        // ゲーム中止時は獲得ポイントを再取得
                        var res2 = GetPointInfo((response2) => { });
                    }
                }
                isFinish = true;
            });
            yield return WaitTask(res);

            // Waits for the callback, and not only the task, so that every flag set inside it is
            // in place before the response is used.
            while (!isFinish)
            {
                yield return null;

            }
            GetExciteMatchInfo.Response info = res.response;

            // Switches the help page to the event page and lays out the event button from the
            // event id, event team, bonus time and victory-road flag.
            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.Help_EventExcite));
            ExcitePanel.SetEventButton(info.eventId, info.eventNpbTeamId, info.eventBonusTimeRemainingSec, info.isVictoryRoad == 1);
            OrderMatchScene.OrderPanel.GamePanel.ShiftStandByMode();

            #region event関連
            var gekito = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            // With an event running and no event scene, the scene is added and wired before its
            // EventId is set.
            if (info.eventId != 0 && gekito == null)
            {
                yield return StartCoroutine(CoAddEventWindow());
                gekito = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            }
            if (info.eventId != 0)
            {
                EventFlag = true;

                gekito.EventId = info.eventId;
                if (!info.eventEndAt.IsNullOrEmpty())
                {
                    var sTime = DateTimeUtility.ToDateTime(info.eventStartAt, DateTimeUtility.Style.yyyyMMddHHmmss_diagonal);
                    var eTime = DateTimeUtility.ToDateTime(info.eventEndAt, DateTimeUtility.Style.yyyyMMddHHmmss_diagonal);
                    var nTime = DateTimeUtility.ToDateTime(requestTime.response.gameDateTime, DateTimeUtility.Style.yyyyMMddHHmmss_hyphen);
                    // The event counts as active only when server time is strictly after the start
                    // and before the end. Without an end time, a nonzero eventId alone keeps it
                    // active.
                    EventFlag = (nTime.CompareTo(eTime) < 0 && nTime.CompareTo(sTime) > 0);
                }

                // True when the active state changed since the last check, in either direction.
                // For example, last false and now true zeroes beforeSelectBp and posts
                // UpdateTeamButton with 0 to reset the buttons.
                if ((LastGekitoNow && !EventFlag) || (!LastGekitoNow && EventFlag))
                {
                    beforeSelectBp = 0;
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With(0));
                }

                GekitoNow = EventFlag;
                LastGekitoNow = GekitoNow;
                //EventFlagが立った状態でイベント対戦準備OKになるとfalseになる
                //=ここではイベントチームなのにtrueになるのはイベント対戦準備未完了
                if (EventFlag)
                {
                    // While active, the flag stays true only if the event opponent is not yet set
                    // (id below 0). The start handlers then open the event BP panel.
                    EventFlag = info.eventNpbTeamId < 0;
                }
            }
            else
            {
                EventFlag = false;
                GekitoNow = false;

                // With no event, a state left over from an active event resets the buttons once
                // and clears the static memory.
                if (LastGekitoNow)
                {
                    beforeSelectBp = 0;
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With(0));
                    LastGekitoNow = false;
                }
            }
            #endregion
            #region cue詰め
            // The panel is filled and awaited before SetOrderMatch uses the same info. The
            // skill-key and recover flags are passed once and then cleared.
            yield return OrderMatchScene.OrderPanel.SetOrderMatchPanel(info, OrderMatchScene.SkillKeyCount);

            OrderMatchScene.SetOrderMatch(info, SkillKeyFlag, recoverFlag);
            #endregion


            SkillKeyFlag = false;
            recoverFlag = false;
            #region 通常動作への接続

            // The entry tweens below play only on the first load since the last ReturnTop.
            if (orderMatchMode)
            {
                yield break;
            }

            var uiplaytwn = ExcitePanel.Buttons.OpenOrder.GetComponents<UIPlayTween>();
            // Only tweens in group 1 are played, and only if any exist.
            var targets = Array.FindAll(uiplaytwn, x => x.tweenGroup == 1);
            if (!targets.IsNullOrEmpty())
            {
                foreach (var u in targets)
                {
                    u.Play(true);
                }

            }

            orderMatchMode = true;
            #endregion
        }

        void OnReceivedCue_LeaveOrderMatch(Cue cue)
        {
            OrderMatchScene.OrderPanel.GamePanel.SetBlank();
        }

        /// <summary>
        /// Fetches opponents and fills the game panel. When an event team is set, the buttons
        /// switch to the event state through UpdateTeamButton -1. This reads
        /// exciteMatchInfoResponse, so OpenOrderMatch must have run first.
        /// </summary>
        IEnumerator OnReceivedCue_SearchOpponentTeam()
        {
            var res = RequestExciteMatchOpponentTeam();

            yield return WaitTask(res);

            OrderMatchScene.OrderPanel.GamePanel.SetOpponentTeam(res.response.opponentTeams);
            if (exciteMatchInfoResponse.eventNpbTeamId > 0)
            {
                PostCueNR(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.UpdateTeamButton).With(-1));
            }
        }

        /// <summary>
        /// Keeps the selected game id on both this worker and the result panel.
        /// </summary>
        void OnReceivedCue_SelectGameId(long gameId)
        {
            SelectedGameId = gameId;
            ResultPanel.SelectedGameId = gameId;
        }

        /// <summary>
        /// Stores the team chosen before BP selection. OnReceivedCue_SelectUseBp needs a nonzero id
        /// here.
        /// </summary>
        void OnReceivedCue_SelectTeamForUseBp(Cue cue)
        {
            selectedTeamId = (long)cue.parameter;
        }

        /// <summary>
        /// Selector result. It is ignored until a team is chosen. A BP of 5 is accepted only while
        /// event bonus time remains. For example, 5 with no bonus time leaves selectBp and
        /// isSelectBp unchanged, so the start handler opens the selector again. It then resumes the
        /// single or bulk start.
        /// </summary>
        void OnReceivedCue_SelectUseBp(Cue cue)
        {
            if (selectedTeamId == 0)
            {
                return;
            }

            var newBp = (int)cue.parameter;
            if (newBp != 5 || exciteMatchInfoResponse.eventBonusTimeRemainingSec > 0)
            {
                selectBp = newBp;
                isSelectBp = true;
            }

            if (!isBulkMode)
            {
                OnReceivedCue_OpenOrderMatchResult(selectedTeamId);
            }
            else
            {
                OnReceivedCue_OpenBulkOrderMatchResult(selectedTeamId);
            }
        }

        /// <summary>
        /// Sets BP directly. Zero also clears the confirmed flag, so the next start shows the
        /// selector.
        /// </summary>
        void OnReceivedCue_SetUseBp(Cue cue)
        {
            selectBp = (int)cue.parameter;
            if (selectBp == 0)
            {
                isSelectBp = false;
            }
        }
        void OnReceivedCue_DreamMatchSelectUseBp(int bp, int teamId, int strong)
        {
            OnReceivedCue_OpenBulkDreamMatchResult(bp, teamId, strong);
        }

        /// <summary>
        /// Static accessor. It returns 1 when this worker is not present.
        /// </summary>
        public static int GetSelectBp()
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return 1;
            }
            return work.selectBp;
        }

        /// <summary>
        /// Single order-match start. When the user holds less BP than selected, an error mode is
        /// shown and the selection resets. If no BP is confirmed yet, the team is stored and a
        /// selector opens: the event panel when the event team is pending, or the normal panel when
        /// no event team is set. The selector's cue returns here with isSelectBp true.
        /// </summary>
        void OnReceivedCue_OpenOrderMatchResult(long teamId)
        {
            isBulkMode = false;

            if (OrderMatchScene.UserBp < selectBp)
            {
                OrderMatchScene.OrderPanel.GamePanel.SetErrorMode(2204);
                selectBp = 1;
                isSelectBp = false;
                return;
            }

            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(0);
            }

            if (!isSelectBp)
            {
                selectedTeamId = teamId;
                if (!ExcitePanel.EventFlag && EventFlag)
                {
                    OrderMatchScene.OrderPanel.SetBpSelectPanel();
                    return;
                }

                if (normalBpSelectPanel != null && exciteMatchInfoResponse.eventNpbTeamId <= 0)
                {
                    // Selector data comes from both cached responses, so common info and
                    // excite-match info must have arrived before any start.
                    var datas = new ExciteMatchScenePanel.ExciteTopReceiver();
                    datas.Campaign = !exciteMatchCommonInfoResponse.campaigns.IsNullOrEmpty();
                    datas.CampaignInfo = exciteMatchCommonInfoResponse.campaigns == null ? new List<SpecialMedalCampaign>() : new List<SpecialMedalCampaign>(exciteMatchCommonInfoResponse.campaigns);
                    datas.Platinum = exciteMatchCommonInfoResponse.isPlatinumUpBattlePoint > 0;
                    datas.qualification = exciteMatchCommonInfoResponse.currentMatch.name;
                    datas.timeLimit = exciteMatchCommonInfoResponse.currentMatch.endAt;
                    datas.userTicket = exciteMatchInfoResponse.battlePoint;
                    datas.maxTicket = exciteMatchInfoResponse.maxBattlePoint;
                    datas.bpTime = exciteMatchInfoResponse.battlePointRecovaryRemainingTime;
                    normalBpSelectPanel.Open(datas);
                    return;
                }
            }
            isSelectBp = false;

            if (IS_DEBUG)
            {
            }

            // The request sends the current selectBp. SetErrorMode returns true for statuses that
            // still have a result to show, and only then are the share window, timers, ticket
            // count and result panel updated.
            var res = RequestStartExciteMatchGame(ExciteMatchId, teamId, (response) =>
            {
                if (OrderMatchScene.OrderPanel.GamePanel.SetErrorMode(response.status))
                {

                    ExcitePanel.VisibleShareWindow(true);
                    OrderMatchScene.OrderPanel.GamePanel.SetBlank();

                    OrderMatchScene.OrderPanel.SkillTimeLabel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                    });
                    // When either BP countdown finishes, the ticket count is refreshed with -1.
                    OrderMatchScene.OrderPanel.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                        OrderMatchScene.SetTicketCount(-1);
                    });
                    OrderMatchScene.OrderPanel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                        OrderMatchScene.SetTicketCount(-1);
                    });

                    OrderMatchScene.SetTicketCount(selectBp);
                    ResultPanel.OrderResult.EventMode = false;
                    ResultPanel.SetOrderResult(response, false, true);
                }
            });
        }

        /// <summary>
        /// Bulk version of the single start, with the same BP check and selector flow. The one
        /// difference is that the normal selector opens even when an event team is set.
        /// </summary>
        void OnReceivedCue_OpenBulkOrderMatchResult(long teamId)
        {
            isBulkMode = true;

            if (OrderMatchScene.UserBp < selectBp)
            {
                OrderMatchScene.OrderPanel.GamePanel.SetErrorMode(2204);
                selectBp = 1;
                isSelectBp = false;
                return;
            }

            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(0);
            }

            if (!isSelectBp)
            {
                selectedTeamId = teamId;
                if (!ExcitePanel.EventFlag && EventFlag)
                {
                    OrderMatchScene.OrderPanel.SetBpSelectPanel();
                    return;
                }

                if (normalBpSelectPanel != null)
                {
                    var datas = new ExciteMatchScenePanel.ExciteTopReceiver();
                    datas.Campaign = !exciteMatchCommonInfoResponse.campaigns.IsNullOrEmpty();
                    datas.CampaignInfo = exciteMatchCommonInfoResponse.campaigns == null ? new List<SpecialMedalCampaign>() : new List<SpecialMedalCampaign>(exciteMatchCommonInfoResponse.campaigns);
                    datas.Platinum = exciteMatchCommonInfoResponse.isPlatinumUpBattlePoint > 0;
                    datas.qualification = exciteMatchCommonInfoResponse.currentMatch.name;
                    datas.timeLimit = exciteMatchCommonInfoResponse.currentMatch.endAt;
                    datas.userTicket = exciteMatchInfoResponse.battlePoint;
                    datas.maxTicket = exciteMatchInfoResponse.maxBattlePoint;
                    datas.bpTime = exciteMatchInfoResponse.battlePointRecovaryRemainingTime;
                    normalBpSelectPanel.Open(datas);
                    return;
                }
            }

            isSelectBp = false;

            if (IS_DEBUG)
            {
            }

            var res = RequestStartExciteMatchGame(ExciteMatchId, teamId, (response) =>
            {
                if (OrderMatchScene.OrderPanel.GamePanel.SetErrorMode(response.status))
                {

                    ExcitePanel.VisibleShareWindow(true);
                    OrderMatchScene.OrderPanel.GamePanel.SetBlank();

                    OrderMatchScene.OrderPanel.SkillTimeLabel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                    });
                    OrderMatchScene.OrderPanel.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                        OrderMatchScene.SetTicketCount(-1);
                    });
                    OrderMatchScene.OrderPanel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                        OrderMatchScene.SetTicketCount(-1);
                    });

                    OrderMatchScene.SetTicketCount(selectBp);
                    ResultPanel.OrderResult.EventMode = false;
                    ResultPanel.SetOrderResult(response, false, true);
                }
            });
        }

        void OnReceivedCue_EndGameChecked(Cue cue)
        {
            // Shows the result caption after the order-match game check finishes. The dream-match
            // handler below does the same with its own caption.
            ResultPanel.ResultCaption.AppearResult();
        }

        void OnReceivedCue_EndGameCheckedDreamMatch(Cue cue)
        {
            ResultPanel.DreamMatchResultCaption.AppearResult();
        }
        public void OpenScoreBoardGameScene()
        {
            // Opens the scoreboard for the last selected game.
            ResultPanel.OpenScoreBoardMethod(SelectedGameId);
        }

        void OnReceivedCue_SkipResult(Cue cue)
        {
            ExcitePanel.ExciteResult.CloseOrderMatchResult(true);
        }

        void OnReceivedCue_SkipDreamMatchResult(Cue cue)
        {
            ExcitePanel.ExciteResult.CloseDreamMatchResult();
        }

        /// <summary>
        /// Loads the user's order and then the opponent's, in sequence. The event path uses the
        /// given team power, the scouting list type and the event id. The normal path uses
        /// UserTeamPower with eventId -1.
        /// </summary>
        IEnumerator OnReceivedCue_OpenOrderList(long teamId, int teamPower = 0, bool eventFlag = false, Zentenix.Define.Player.TeamNo teamNo = Zentenix.Define.Player.TeamNo.None, int eventId = -1)
        {
            if (teamNo != Zentenix.Define.Player.TeamNo.None)
            {
                ExcitePanel.OrderPanel.SetTeamNo(teamNo);
            }
            var ownOrder = RequestGetOwnOrder();
            yield return WaitTask(ownOrder);

            var power = eventFlag ? teamPower : UserTeamPower;

            var opponentOrder = RequestGetOpponentTeamOrder(teamId, eventId);
            yield return WaitTask(opponentOrder);
            OrderOpenCommon(power, ownOrder.response, opponentOrder.response, eventFlag ? ExciteMatchOrderPanel.OrderListType.EventScout : ExciteMatchOrderPanel.OrderListType.Normal, GekitoNow);

        }

        /// <summary>
        /// NPB order list. It uses the NPB power and the normal list type.
        /// </summary>
        IEnumerator OnReceivedCue_OpenNpbOrderList(long teamId)
        {
            var ownOrder = RequestGetOwnOrder();
            yield return WaitTask(ownOrder);

            var opponentOrder = RequestGetOpponentTeamOrder(teamId, -1);
            yield return WaitTask(opponentOrder);
            OrderOpenCommon(NPBTeamPower, ownOrder.response, opponentOrder.response);
        }

        /// <summary>
        /// Collects original player ids from starters, bench and pitchers, skipping ids of 0 or
        /// less. teamIdlist is filled in step, so index i pairs idlist[i] with its team. The
        /// opponent's ids are appended unless this is a dream match. Player info is fetched before
        /// the lists are shown, and the fetch is skipped when no ids were found.
        /// </summary>
        public void OrderOpenCommon(int selfTeamPower, Zentenix.ProtocolService.GetExciteMatchOwnOrder.Response ownRes, Zentenix.ProtocolService.GetExciteMatchOpponentTeamOrder.Response enemyRes,
                                    ExciteMatchOrderPanel.OrderListType type = ExciteMatchOrderPanel.OrderListType.Normal, bool gekitoNow = false, bool isDreamMatch = false)
        {
            ExcitePanel.OrderPanel.SetEventFlag(type, gekitoNow);

            var idlist = new List<long>();
            var teamIdlist = new List<long>();

            var hometdlist = new List<long>();

            idlist.AddRange(ownRes.order.starters.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());
            idlist.AddRange(ownRes.order.benchFielders.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());
            idlist.AddRange(ownRes.order.pitchers.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());

            for (int i = 0; i < idlist.Count; i++)
            {
                // The user's side is tagged with the team id from userInfo, once for each
                // collected id.
                teamIdlist.Add(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId);
            }

            if (!isDreamMatch)
            {
                hometdlist.AddRange(enemyRes.order.starters.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());
                hometdlist.AddRange(enemyRes.order.benchFielders.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());
                hometdlist.AddRange(enemyRes.order.pitchers.Where(x => x.originalPlayerId > 0).Select(x => x.originalPlayerId).ToList());

                for (int j = 0; j < hometdlist.Count; j++)
                {
                    idlist.Add(hometdlist[j]);
                    teamIdlist.Add(enemyRes.team.opponentTeamId);
                }
            }

            if (idlist.Count > 0)
            {
                var req = ProtocolCommon.GetOriginalPlayerInfo(idlist, teamIdlist, res =>
                {
                    ExcitePanel.OrderPanel.SetVisitorOrderList(ownRes, selfTeamPower);
                    ExcitePanel.OrderPanel.SetHomeOrderList(enemyRes);
                    ExcitePanel.VisibleShareWindow(true);
                    ExcitePanel.OrderPanel.SetOrderList(true);
                });
            }
            else
            {
                this.ExcitePanel.OrderPanel.SetVisitorOrderList(ownRes, selfTeamPower);
                this.ExcitePanel.OrderPanel.SetHomeOrderList(enemyRes);
                ExcitePanel.VisibleShareWindow(true);
                ExcitePanel.OrderPanel.SetOrderList(true);
            }
        }

        /// <summary>
        /// Opens the full game scene. A cached entry is used as is: one with null sceneData shows
        /// the load error with no refetch. An uncached game is requested, which also fills the
        /// cache.
        /// </summary>
        void OnReceivedCue_OpenGameScene(long gameId, long visitorTeamId, long homeTeamId)
        {
            SelectedGameId = gameId;
            if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
            {
                if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId].sceneData != null)
                {
                    UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId]), ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                }
            }
            else
            {
                RequestExciteMatchSceneData(gameId, visitorTeamId, homeTeamId, (res) =>
                {
                    if (res.sceneData != null)
                    {
                        UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(res), ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
                    }
                    else
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                    }
                });
            }
        }

        /// <summary>
        /// Same as OpenGameScene but in digest mode.
        /// </summary>
        void OnReceivedCue_OpenDigestScene(long gameId, long visitorTeamId, long homeTeamId)
        {
            SelectedGameId = gameId;
            if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
            {
                if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId].sceneData != null)
                {
                    UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId]), ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                }
            }
            else
            {
                RequestExciteMatchSceneData(gameId, visitorTeamId, homeTeamId, (res) =>
                {
                    if (res.sceneData != null)
                    {
                        UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(res), ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
                    }
                    else
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                    }
                });
            }
        }

        /// <summary>
        /// Dream-match game scene. It reads the same cache as normal games but fetches through the
        /// series request, which needs the event id.
        /// </summary>
        void OnReceivedCue_OpenDreamMatchGameScene(int eventId, long gameId, long visitorTeamId, long homeTeamId)
        {
            SelectedGameId = gameId;
            if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
            {
                if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId].sceneData != null)
                {
                    UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId]), ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                }
            }
            else
            {
                RequestDreamMatchSceneData(gameId, eventId, visitorTeamId, homeTeamId, (res) =>
                 {
                     if (res.sceneData != null)
                     {
                         UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(res), ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
                     }
                     else
                     {
                         MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                     }
                 });
            }
        }

        /// <summary>
        /// Dream-match digest. It has the same cache and fetch flow as the game scene above, in
        /// digest mode.
        /// </summary>
        void OnReceivedCue_OpenDreamMatchDigestScene(int eventId, long gameId, long visitorTeamId, long homeTeamId)
        {
            SelectedGameId = gameId;
            if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
            {
                if (ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId].sceneData != null)
                {
                    UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache[gameId]), ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                }
            }
            else
            {
                RequestDreamMatchSceneData(gameId, eventId, visitorTeamId, homeTeamId, (res) =>
                {
                    if (res.sceneData != null)
                    {
                        UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(ConvertSceneData(res), ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
                    }
                    else
                    {
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
                    }
                });
            }
        }


        /// <summary>
        /// A null parameter or true refreshes common info and rebuilds the top window. False
        /// refreshes without returnTop, which runs NPB setup, and also updates the NPB team power.
        /// A parameter that is not a bool fails the cast. Clearing orderMatchMode lets the next
        /// order match replay its entry tween.
        /// </summary>
        void OnReceivedCue_ReturnTop(Cue cue)
        {
            if (cue.parameter == null || (bool)cue.parameter)
            {
                RequestGetExciteMatchCommonInfo((response) =>
                {
                    MaxTicket = response.maxBattlePoint;
                    NPBTeamPower = response.teamPowerWithoutEventPower;
                });
            }
            else
            {
                RequestGetExciteMatchCommonInfo((response) =>
                {
                    MaxTicket = response.maxBattlePoint;
                    NPBTeamPower = response.teamPowerWithoutEventPower;
                    NpbMatchScene.UpdateTeamPower(response.teamPowerWithoutEventPower);
                }, false);
            }

            orderMatchMode = false;

        }
        /// <summary>
        /// The player is stored so that OnAddedWorker can apply diff parameters once the BigCard
        /// scene appears.
        /// </summary>
        void OnReceivedCue_OpenBigPlayerCard(ExciteMatchCue cue)
        {
            playerInfo = (HitPlayerInfo)cue.parameter;
            SceneManager.AddScene(ScenePattern.BigCard, playerInfo.evolutionPlayer);
        }
        /// <summary>
        /// Polls each frame until the big card has loaded its player.
        /// </summary>
        System.Collections.IEnumerator CoSetDiffParameter(BigCardSceneWorker bigCard)
        {
            while (!bigCard.playerInfoLoadCard)
            {
                yield return null;
            }

            bigCard.SetDiffParameter(playerInfo);
        }

        /// <summary>
        /// Defaults to NPB organization with id -1. Order mode, or a true bool parameter, switches
        /// to order organization with the match id. The true parameter also resets the top panel.
        /// </summary>
        void OnReceivedCue_TeamOrganization(Cue cue)
        {
            var mode = -1;
            var organizationMode = TeamOrganizationSceneWorker.ExciteMatchMode.NPBMatch;
            if (ExcitePanel.OrderMatchMode)
            {
                OrderMatchScene.OrderPanel.GamePanel.SetBlank();
                mode = ExciteMatchId;
                organizationMode = TeamOrganizationSceneWorker.ExciteMatchMode.OrderMatch;
            }

            if (cue.parameter != null && cue.parameter is bool && ((bool)cue.parameter))
            {
                mode = ExciteMatchId;
                organizationMode = TeamOrganizationSceneWorker.ExciteMatchMode.OrderMatch;
                ExcitePanel.ResetTop();
            }

            StartCoroutine(CoAddScene_TeamOrganization(mode, organizationMode));
        }

        /// <summary>
        /// In the first-time flow, order mode is turned off before team organization is added. The
        /// coroutine then polls until the worker exists and subscribes the close handler to its
        /// onTerminateEnd.
        /// </summary>
        IEnumerator CoAddScene_TeamOrganization(int id, TeamOrganizationSceneWorker.ExciteMatchMode mode)
        {
            if (first)
            {
                ExcitePanel.OrderMatchMode = false;
            }

            yield return SceneManager.AddScene(ScenePattern.TeamOrganization, Define.CommonDefine.GameBattleType.ExciteOrderMatch, id, mode);

            TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            while (worker == null)
            {
                yield return null;
                worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            }

            if (worker != null)
            {
                worker.onTerminateEnd += OnCloseTeamOrganization;
            }
        }

        void OnReceivedCue_OpenSkillKeyDrum(Cue cue)
        {
            OrderMatchScene.SetDrumroll();
        }
        /// <summary>
        /// スキルキーに枚数
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_DecideSkillKey(Cue cue)
        {
            // The parameter must be a boxed long. It is sent with pay type 0, and success reopens
            // the order match with true so the new key count is shown.
            var skillKeyCount = (long)cue.parameter;
            SkillKeyFlag = true;
            // スキルキー使用するよ〜！の申請
            RequestUseSkillMaterialKey(0, (int)skillKeyCount, (res) =>
            {
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));

            });
        }
        /// <summary>
        /// 魔晶石に枚数
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_DecideSkillKeyStone(Cue cue)
        {
            // Same as the handler above, but the parameter must be a boxed int and the pay type is
            // 1.
            int skillKeyCount = (int)cue.parameter;
            SkillKeyFlag = true;
            // スキルキー使用するよだ！の申請
            RequestUseSkillMaterialKey(1, skillKeyCount, (res) =>
            {
                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));
            });
        }


        /// <summary>
        /// A true bool first closes the order-match result. This worker's window is then hidden
        /// and, when the event scene exists, its top opens.
        /// </summary>
        void OnReceivedCue_OpenFightingScene(Cue cue)
        {
            var worker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();

            if (cue.parameter != null && cue.parameter is bool && ((bool)cue.parameter))
            {
                ExcitePanel.ExciteResult.CloseOrderMatchResult(true);
            }

            // こっち側TOPの処理を終わらせる。。
            OnOpenEventWindow();

            if (worker != null)
            {
                worker.OpenTop();
            }

        }

        /// <summary>
        /// Splits an int parameter into val/10 and whether its last digit is 1. For example, 121
        /// gives logonum 12 and exciteflag true.
        /// </summary>
        void OnReceivedCue_AppearEventTeam(Cue cue)
        {
            if (cue.parameter == null || !(cue.parameter is int))
            {
                return;
            }

            var val = (int)cue.parameter;

            var logonum = val / 10;

            var exciteflag = val - logonum * 10 == 1;
        }
        /// <summary>
        /// Ignores a missing or non-id parameter and a missing top bar. Otherwise it remembers the
        /// id for a later top-bar reload and sets it on the help button.
        /// </summary>
        void OnReceivedCue_ChangeHelpButton(Cue cue)
        {
            if (cue.parameter == null || !(cue.parameter is Zentenix.Define.UnifiedUrl.Id))
            {
                return;
            }
            if (topbarScene == null)
            {
                topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();
            }
            if (topbarScene == null)
            {
                return;
            }
            var val = (Zentenix.Define.UnifiedUrl.Id)cue.parameter;
            currentId = val;
            topbarScene.HelpButton.SetSceneId(val);
            return;
        }
        void OnReceivedCue_CloseNPBTeamMatchResultWindow(Cue cue)
        {
            ExcitePanel.VisibleShareWindow(false);
        }
        /// <summary>
        /// Opens the event top only when the result came from an event, the event scene exists, and
        /// the caller asked for it. It always resets the BP selection to 1 and unconfirmed.
        /// </summary>
        void OnReceivedCue_CloseOrderMatchResultWindow(bool openEventTop)
        {
            var worker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (ExcitePanel.ExciteResult.EventFlag && worker != null && openEventTop)
            {
                worker.OpenTop();
            }
            ExcitePanel.VisibleShareWindow(false);
            OrderMatchScene.OrderPanel.GamePanel.SetBlank();
            isSelectBp = false;
            selectBp = 1;
        }
        /// <summary>
        /// Also resets the BP selection, so the next dream or order start asks again.
        /// </summary>
        void OnReceivedCue_CloseDreamMatchResultWindow(Cue cue)
        {
            ExcitePanel.VisibleShareWindow(false);
            isSelectBp = false;
            selectBp = 1;
        }
        void OnReceivedCue_CloseOrderList(Cue cue)
        {
            ExcitePanel.VisibleShareWindow(false);
        }
        /// <summary>
        /// Player effects need the panel camera only while they play.
        /// </summary>
        void OnReceived_StartPlayerEffect(Cue cue)
        {
            ExcitePanel.VisibleCamera(true);
        }
        void OnReceived_EndPlayerEffect(Cue cue)
        {
            ExcitePanel.VisibleCamera(false);
        }

        void OnReceivedCue_OpenTicketFreeCaption(Cue cue)
        {
            OrderMatchScene.OrderPanel.GamePanel.BpCaptionPanel.SetTicketFreeCaption();
        }

        void OnReceivedCue_CancelBpSelect(Cue cue)
        {
            OrderMatchScene.OrderPanel.GamePanel.ButtonReset();
        }
        void OnReceivedCue_CallShopScene(Cue cue)
        {
            // Uses a Transition parameter when one is given, and otherwise the excite-inventory
            // transition. The scene change is requested before this worker terminates.
            var transition = cue.parameter is CommonDefine.Transition ? (CommonDefine.Transition)cue.parameter : CommonDefine.Transition.TransitionExciteInventory;
            SceneManager.ChangeScene(ScenePattern.Shop, transition);
            this.TerminateSceneWorker();
        }

        /// <summary>
        /// 妖精、ガラスの靴使用開始リクエスト
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_UseTwiceTicket(Cue cue)
        {
            // The parameter is a List<int> of {ticketType, payType}, and fewer than two entries
            // are ignored. If OpenTwiceResultWindow returns false, the order match is reopened
            // with true.
            var requestParam = (List<int>)cue.parameter;
            if (requestParam.IsNullOrEmpty() || requestParam.Count < 2)
            {
                return;
            }

            RequestUseExciteMatchBoostTicket(requestParam[0], requestParam[1], res =>
            {
                if (!OrderMatchScene.OrderPanel.GamePanel.OpenTwiceResultWindow(TimeSpan.FromSeconds(res.remaingBoostSec), requestParam[0], requestParam[1], res.itemNum))
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));
                }
            });
        }

        void OnReceivedCue_TerminateScene(Cue cue)
        {
            TerminateSceneWorker();
        }

        /// <summary>
        /// Chooses the button state. A null parameter clears the event bonus time and uses
        /// beforeSelectBp, or -1 when an event team is set. -2 restores beforeSelectBp; for
        /// example, with beforeSelectBp 3 it gives ChangeButtons(3). 0 also zeroes beforeSelectBp.
        /// Other values pass through unchanged.
        /// </summary>
        void OnReceivedCue_UpdateTeamButton(Cue cue)
        {
            var bpNumber = cue.parameter != null ? (int)cue.parameter : beforeSelectBp;

            if (cue.parameter == null)
            {
                exciteMatchInfoResponse.eventBonusTimeRemainingSec = 0;
                if (exciteMatchInfoResponse.eventNpbTeamId > 0)
                {
                    bpNumber = -1;
                }
            }
            else if (bpNumber == -2)
            {
                bpNumber = beforeSelectBp;
            }
            else if (bpNumber == 0)
            {
                beforeSelectBp = 0;
            }

            OrderMatchScene.OrderPanel.GamePanel.ChangeButtons(bpNumber);
        }
        /// <summary>
        /// Set by BP recovery before its request is sent. The next order or NPB setup passes it on
        /// and clears it, and a failed recovery clears it too.
        /// </summary>
        bool recoverFlag = false;
        /// <summary>
        /// BP recovery with an item, request type 0. An int parameter gives the item type. A
        /// List&lt;int&gt; gives {type, count}. On success, the mode recorded in bpAddScene is
        /// reopened.
        /// </summary>
        void OnReceivedCue_UseBpTicket(Cue cue)
        {
            recoverFlag = true;
            var type = 1;
            var recoverNum = 1;
            if (cue.parameter != null && cue.parameter is int)
            {
                type = (int)cue.parameter;
            }
            else if (cue.parameter != null && cue.parameter is List<int>)
            {
                var tmp = cue.parameter as List<int>;
                type = tmp[0];
                recoverNum = tmp[1];
            }
            RequestRecoverBattlePoint(0, type, recoverNum, (response) =>
            {
                if (bpAddScene == BpAddScene.OrderMatch)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));
                }
                else if (bpAddScene == BpAddScene.NPBMatch)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
                }
            });
        }
        /// <summary>
        /// BP recovery with stones, request type 1 and item 0. An int parameter gives the count. On
        /// success the same mode is reopened as with tickets.
        /// </summary>
        void OnReceivedCue_UseStone(Cue cue)
        {
            recoverFlag = true;
            var recoverNum = 1;
            if (cue.parameter != null && cue.parameter is int)
            {
                recoverNum = (int)cue.parameter;
            }
            RequestRecoverBattlePoint(1, 0, recoverNum, (response) =>
            {
                if (bpAddScene == BpAddScene.OrderMatch)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch).With(true));
                }
                else if (bpAddScene == BpAddScene.NPBMatch)
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
                }
            });
        }
        void OnReceivedCue_BuyStone(Cue cue)
        {
        }
        void OnReceivedCue_ReturnBuyStone(Cue cue)
        {
            // Copies the stone count from the application model after a purchase.
            UserStoneCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
        }
        /// <summary>
        /// 妖精枚数の重複をなくすよう
        /// </summary>
        /// <param name="cue"></param>
        void OnReceived_BpRecover(Cue cue)
        {
            // Refreshes the ticket display with -1.
            var recoverNum = 1;
            if (cue.parameter != null && cue.parameter is int)
            {
                recoverNum = (int)cue.parameter;
            }
            OrderMatchScene.SetTicketCount(-1);
        }


        /// <summary>
        /// Starts a dream-match series. When the NPB panel holds less BP than needed, the ticket
        /// caption and an error sound play, and the choice is saved for OpenNPBMatch to pass on
        /// after recovery. Otherwise the series request is sent, and a success response fills the
        /// binary cache, updates the BP caption and opens the dream-match result.
        /// </summary>
        void OnReceivedCue_OpenBulkDreamMatchResult(int bp, int eventId, int strongType)
        {
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(0);
            }
            if (NpbMatchScene.NPBpanel.BPData.bp < bp)
            {
                NpbMatchScene.NPBpanel.bpCaption.SetTicketCaption(bp);
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(2);
                }
                useDreamMatchBp = bp; selectDreamMatchEventId = eventId; selectDreamMatchStrong = strongType;
                return;
            }

            var service = new StartExciteMatchSeriesGame();

            service.request.eventId = eventId;
            service.request.strongType = strongType;


            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += s =>
            {
                if (IsDestroied())
                {
                    return;
                }
                var response = service.response;
                if (response.status == 0)
                {
                    // キャッシュ以外で吐いたバイナリは上書きする
                    var gameIdList = response.gameResults.Select(x => x.gameId).ToList();

                    if (!response.sceneDatalist.IsNullOrEmpty())
                    {
                        var idx = 0;
                        foreach (var scenedata in response.sceneDatalist)
                        {
                            // sceneDatalist[i] belongs to gameResults[i]. Extra entries are
                            // ignored, and an id that is already cached keeps its earlier binary.
                            if (idx >= gameIdList.Count)
                            {
                                break;
                            }
                            if (!ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameIdList[idx]))
                            {
                                ScoreBoardWorker.cacheCollection.ExciteSceneBinary.Add(gameIdList[idx], scenedata);
                            }
                            idx++;
                        }
                    }
                    // The caption shows the BP left after this series. For example, 5 held with 2
                    // used shows 3.
                    NpbMatchScene.NPBpanel.SetBpCaption(NpbMatchScene.NPBpanel.BPData.bp - bp);
                    ExcitePanel.VisibleShareWindow(true);
                    NpbMatchScene.NPBpanel.GetComponent<CountDownTimer>().SetFinishCallback(() =>
                    {
                    });
                    
                    ResultPanel.DreamMatchResultCaption.SetNowRewardCondition = response.nowGetRewarConditionList;
                    ResultPanel.SetDreamMatchResult(response, eventId, strongType);
                    ResultPanel.OpenResult(ExciteMatchResultPanel.ResultSceneType.DreamMatch);
                }
                else
                {
                    // A daily-processing status closes the scene once the dialog is dismissed.
                    // Other errors only show the dialog.
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, b =>
                    {
                        if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDailyProcessing)
                        {
                            PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                        }
                    });
                }
            };
        }

        /// <summary>
        /// Entry point for GameResultCue. It handles only the inning-scene and next-scoreboard ids.
        /// </summary>
        public void OnReceivedCue(GameResultCue cue)
        {
            if (grCallBackTable == null)
            {
                grCallBackTable = new Cue.CallBackTable<GameResultCue>()
                {
                    { GameResultCue.Id.OpenInningScene, OnReceived_OpenInningScene },
                    { GameResultCue.Id.NextScoreboard, OnReceived_NextScoreBoard }                   
                };
            }
            grCallBackTable.Execute(cue);
        }

        void OnReceived_OpenInningScene(GameResultCue cue)
        {
            // Keeps this worker, and the event scene's object if present, alive across the scene
            // load that shows the inning.
            this.DontDestroySceneWorker(this);

            var work = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
            if (work != null)
            {
                DontDestroyOnLoad(work.gameObject);
            }

        }

        void OnReceived_NextScoreBoard(GameResultCue cue)
        {
            // Closes the scoreboard and sets the static NextScore flag.
            UIBaseballHelper.CloseScoreBoard();
            ScoreBoardWorker.NextScore = true;
        }

        #endregion

        #region Set-Up
        /// <summary>
        /// Builds the top window from common info. It sets the NPB lack-order flag from the status
        /// and copies BP, match id and powers into the workers and fields. It waits until the
        /// ranking event has finished, pauses half a second, and then shows any unconfirmed ranking
        /// caption and waits for that as well.
        /// </summary>
        IEnumerator SetTopWindow(GetExciteMatchCommonInfo.Response response, bool eventMode, bool order)
        {
            // 編成漏れ状態の場合は、遷移したよフラグ立てるぞ！
            if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderIncomplete)
            {
                NPBTeamMatchWorker.LackTeamOrder = true;
            }
            else
            {
                NPBTeamMatchWorker.LackTeamOrder = false;
            }

            if (!eventMode)
            {
                var requestTime = ProtocolCommon.RequestGetGameDateTime();
                yield return WaitTask(requestTime);
            }

            var panelReceiver = new ExciteMatchScenePanel.ExciteTopReceiver();

            ClearNBPList = new List<int>(response.clearNpcTeamIds);

            OrderMatchScene.UserBp = response.battlePoint;

            OrderMatchScene.MaxBp = response.maxBattlePoint;

            ExciteMatchId = response.exciteMatchId;

            UserTeamPower = response.teamPower;

            panelReceiver.bpTime = response.battlePointRecovaryRemainingTime;

            // A current match with a nonzero id fills the qualification and time limit. The order
            // side is masked only when there is no current match and the overall match id is 0.
            if (response.currentMatch != null && response.currentMatch.exciteMatchId != 0)
            {
                panelReceiver.qualification = response.currentMatch.name;
                panelReceiver.timeLimit = response.currentMatch.endAt;
            }
            else if (response.exciteMatchId == 0)
            {
                panelReceiver.MaskOrder = true;

            }

            // A practiceStatus of 0 masks the NPB side.
            if (response.practiceStatus == 0)
            {
                panelReceiver.MaskNPB = true;
            }

            if (!response.campaigns.IsNullOrEmpty())
            {
                panelReceiver.Campaign = true;
                panelReceiver.CampaignInfo = new List<SpecialMedalCampaign>(response.campaigns);
            }

            panelReceiver.Platinum = response.isPlatinumUpBattlePoint == 1;
            MaxTicket = response.maxBattlePoint;
            NPBTeamPower = response.teamPowerWithoutEventPower;

            #region イベント関連のチーム情報を入れる
            panelReceiver.userTicket = response.battlePoint;
            panelReceiver.maxTicket = MaxTicket;
            // A series event id of 0 leaves the dream-match area empty.
            if (response.seriesInfo.eventId != 0)
            {
                panelReceiver.DreamMatchInfo = response.seriesInfo;
            }
            else
            {
                panelReceiver.DreamMatchInfo = null;
            }
            #endregion


            ExcitePanel.SetTopWindow(panelReceiver, null, order);

            while (!ExcitePanel.RankingEventFinished)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.5f);
            // シーズン終了イベント
            if (!response.unconfirmRankinMatch.IsNullOrEmpty())
            {
                StartCoroutine(ExcitePanel.StartRankingCaption(response.unconfirmRankinMatch));
                ExcitePanel.RankingEventFinished = false;
                while (!ExcitePanel.RankingEventFinished)
                {
                    yield return null;
                }
            }
        }
        #endregion

        #region ScoreBoard

        /// <summary>
        /// Builds a scoreboard receiver with Season and GameSeries fixed at -1. The game count is
        /// stored as text.
        /// </summary>
        public static ScoreBoardWorker.ScoreBoardReceiver CreateReceiver(long gameId, long homeTeamId, int homeTeamLogo,
            long visitorTeamId, int visitorTeamLogo, int ownerLevel = 0, int gameCount = 0)
        {
            return new ScoreBoardWorker.ScoreBoardReceiver()
            {
                GameId = gameId,
                Season = -1,
                GameSeries = -1,
                HomeTeamId = homeTeamId,
                VisitorTeamId = visitorTeamId,
                HomeTeamLogo = homeTeamLogo,
                VisitorTeamLogo = visitorTeamLogo,
                OwnerLevel = ownerLevel,
                GameCount = gameCount.ToString()
            };
        }

        /// <summary>
        /// スコアボードに予告ポイントの情報を送信
        /// </summary>
        public static ScoreBoardWorker.ScoreBoardReceiver ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver();

        #endregion

        #region 参照先

        /// <summary>
        /// Returns null with no worker, or when the current match id is 0. Otherwise it returns
        /// currentMatchInfo, which may itself be null.
        /// </summary>
        public static ExciteMatchInfo GetCurrentExciteMatch()
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return null;
            }

            if (work.currentMatchInfo != null
                && work.currentMatchInfo.exciteMatchId == 0)
            {
                return null;
            }

            return work.currentMatchInfo;
        }

        /// <summary>
        /// Returns null unless the reward list is non-empty and a current match with a nonzero id
        /// exists.
        /// </summary>
        public static List<ExciteMatchRankedReward> GetCurrentRankedReward()
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return null;
            }
            if (work.currentRewardList.IsNullOrEmpty()
                || work.currentMatchInfo == null
                || work.currentMatchInfo.exciteMatchId == 0)
            {
                return null;
            }

            return work.currentRewardList;
        }

        /// <summary>
        /// Same null rules as GetCurrentExciteMatch, applied to the condition list.
        /// </summary>
        public static List<ExciteMatchCondition> GetCurrentCoponditionList()
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return null;
            }

            if (work.currentMatchInfo != null
                && work.currentMatchInfo.exciteMatchId == 0)
            {
                return null;
            }

            return work.currentConditionList;
        }

        /// <summary>
        /// Returns OrderMode.None when this worker is not present.
        /// </summary>
        public static ExciteMatchScenePanel.OrderMode GetOrderMode()
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work == null)
            {
                return ExciteMatchScenePanel.OrderMode.None;
            }

            return work.ExcitePanel.mode;
        }

        /// <summary>
        /// Lets the event scene set GekitoNow, which the next normal order list passes to the order
        /// panel.
        /// </summary>
        public static void SetWhileGekito(bool isWhileGekito)
        {
            var work = SceneManager.FindWorker<ExciteMatchSceneWorker>();
            if (work != null)
            {
                work.GekitoNow = isWhileGekito;
            }
        }

        #endregion

        #region Protocols

        GetExciteMatchCommonInfo.Response exciteMatchCommonInfoResponse;
        /// <summary>
        /// The response is stored before the status check. Status 0 and incomplete-order count as
        /// success. returnTop chooses between rebuilding the top window and setting up NPB
        /// directly. Outside event mode, a first visit or the order flag sets first and opens team
        /// organization. onAction runs last.
        /// </summary>
        public ProtocolService.GetExciteMatchCommonInfo RequestGetExciteMatchCommonInfo(System.Action<ProtocolService.GetExciteMatchCommonInfo.Response> onAction = null, bool returnTop = true, bool eventMode = false, bool order = false)
        {
            var service = new ProtocolService.GetExciteMatchCommonInfo();
            ProtocolManager.Request(service);
            service.onReceiveResponse += (s) =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                exciteMatchCommonInfoResponse = response;

                if (response.status == 0 ||
                    response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderIncomplete)
                {
                    MaxTicket = response.maxBattlePoint;
                    UserTeamPower = response.teamPower;
                    currentMatchInfo = response.currentMatch;
                    if (response.conditions != null)
                    {
                        currentConditionList = new List<ExciteMatchCondition>(response.conditions);
                    }
                    if (returnTop)
                    {
                        StartCoroutine(SetTopWindow(response, eventMode, order));
                    }
                    else
                    {
                        if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderIncomplete)
                        {
                            NPBTeamMatchWorker.LackTeamOrder = true;
                        }
                        else
                        {
                            NPBTeamMatchWorker.LackTeamOrder = false;
                        }
                        
                        NpbMatchScene.SetUp(response.clearNpcTeamIds, response.teamPowerWithoutEventPower,false,-1,-1,-1);
                    }

                    // まずはNPBらくてんどを見る機会を優先する
                    if (!eventMode && FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.EXCITE_MATCH))
                    {
                        // The first-time description takes priority over the order flag. Both
                        // branches do the same thing, so only one cue is posted.
                        first = true;
                        ExcitePanel.OrderMatchMode = true;
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenTeamOrganization));
                    }
                    else if (!eventMode && order)
                    {
                        first = true;
                        ExcitePanel.OrderMatchMode = true;
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenTeamOrganization));
                    }


                    if (onAction != null)
                    {
                        onAction.Call(response);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, b =>
                   {
                       if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDailyProcessing)
                       {
                           PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                       }
                   });
                }
            };
            return service;
        }



        /// <summary>
        /// Starts a practice game against an NPC team. On success it records the game id, caches
        /// the scene binary if the id is new, and builds the static scoreboard receiver. It stores
        /// the scoreboard and its point and replaces the cleared list before calling onAction.
        /// </summary>
        public ProtocolService.StartExciteMatchPracticeGame RequestStartPracticeGame(int teamNumber, System.Action<ProtocolService.StartExciteMatchPracticeGame.Response> onAction = null)
        {
            var service = new ProtocolService.StartExciteMatchPracticeGame();
            service.request.npcTeamId = teamNumber;


            ProtocolManager.RequestUsual(service, s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                if (response.status == 0)
                {
                    SelectedGameId = response.gameId;
                    if (!response.sceneData.IsNullOrEmpty() && !ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(response.gameId))
                    {
                        ScoreBoardWorker.cacheCollection.ExciteSceneBinary.Add(response.gameId, response.sceneData);

                    }

                    var firstId = response.scoreboard.firstTeam.teamId;
                    var firstLogo = response.scoreboard.firstTeam.logo;
                    // A positive first-team id and logo are negated before being used for the
                    // receiver. For example, id 42 becomes -42, while values of 0 or less are
                    // unchanged. The stored scoreboard's first-team id is negated the same way.
                    if (firstId > 0)
                    {
                        firstId *= -1;
                    }
                    if (firstLogo > 0)
                    {
                        firstLogo *= -1;
                    }
                    ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(CreateReceiver(response.gameId,
                    response.scoreboard.secondTeam.teamId, response.scoreboard.secondTeam.logo,
                    firstId, firstLogo));

                    ResultPanel.ScoreBoardInfo = new ScoreboardInfo();
                    ResultPanel.ScoreBoardInfo = response.scoreboard;
                    currentGameYP = response.scoreboard.point;
                    if (ResultPanel.ScoreBoardInfo.firstTeam.teamId > 0)
                    {
                        ResultPanel.ScoreBoardInfo.firstTeam.teamId *= -1;
                    }

                    ClearNBPList = new List<int>(response.clearNpcTeamIds);
                    if (onAction != null)
                    {
                        onAction.Call(response);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, b =>
                   {
                       if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDailyProcessing)
                       {
                           PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                       }
                   });
                }
            });
            return service;
        }

        /// <summary>
        /// Status 0, order-condition and incomplete-order all count as success. Success resets the
        /// BP local notification to the recovery time and refreshes stones, max ticket, power,
        /// match info, rewards and conditions before onAction. On other errors outside order mode,
        /// the dialog returns the panel to the top window.
        /// </summary>
        public ProtocolService.GetExciteMatchInfo RequestGetExciteMatchInfo(System.Action<ProtocolService.GetExciteMatchInfo.Response> onAction = null)
        {
            var service = new ProtocolService.GetExciteMatchInfo();
            ProtocolManager.Request(service);
            service.onReceiveResponse += (s) =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                exciteMatchInfoResponse = response;
                if (response.status == 0
                    || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderCondition
                    || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderIncomplete)
                {
                    // リセットをかける
                    MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(LocalNotificationHelper.NotifyKey.BP, response.battlePointRecovaryRemainingTime, GetText(TextId.OPTION_NOTICE_BP_RECOVERY));

                    UserStoneCount = response.sc;
                    MaxTicket = response.maxBattlePoint;
                    UserTeamPower = response.teamPower;
                    currentMatchInfo = response.currentMatch;
                    currentRewardList = response.rankedRewards.IsNullOrEmpty() ? new List<ExciteMatchRankedReward>() :
                                                            new List<ExciteMatchRankedReward>(response.rankedRewards);
                    if (response.conditions != null)
                    {
                        currentConditionList = new List<ExciteMatchCondition>(response.conditions);
                    }

                    if (onAction != null)
                    {
                        onAction.Call(response);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, b =>
                   {
                       if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDailyProcessing)
                       {
                           PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                       }
                       else if (!this.orderMatchMode)
                       {
                           //イベントバナーから楽しみモードへ遷移した際、
                           //最初の一覧に戻るのを防ぐ
                           this.ExcitePanel.OrderMatchMode = false;
                           PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ReturnTopWindow).With(true));
                       }
                   });
                }
            };
            return service;
        }

        /// <summary>
        /// Fetches opponent teams and passes the response to onAction once received, unless this
        /// worker is destroyed.
        /// </summary>
        public ProtocolService.GetExciteMatchOpponentTeam RequestExciteMatchOpponentTeam(System.Action<ProtocolService.GetExciteMatchOpponentTeam.Response> onAction = null)
        {
            var service = new ProtocolService.GetExciteMatchOpponentTeam();

            ProtocolManager.RequestUsual(service, s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;

                if (onAction != null)
                {
                    onAction.Call(response);
                }
            });
            return service;
        }

        /// <summary>
        /// The request sends selectBp. Every response, errors included, updates beforeSelectBp and
        /// posts UpdateTeamButton: -1 when an event team is set, or the BP used. Success and three
        /// recoverable statuses cache the scene binaries and call onAction. Other statuses show an
        /// error dialog.
        /// </summary>
        public ProtocolService.StartExciteMatchGame RequestStartExciteMatchGame(int matchId, long teamId, System.Action<ProtocolService.StartExciteMatchGame.Response> onAction = null)
        {
            var service = new ProtocolService.StartExciteMatchGame();
            service.request.exciteMatchId = matchId;
            service.request.opponentTeamId = teamId;
            service.request.useBattlePoint = selectBp;


            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                beforeSelectBp = selectBp;
                var _eventBp = exciteMatchInfoResponse.eventNpbTeamId > 0 ? -1 : selectBp;
                PostCueNR(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.UpdateTeamButton).With(_eventBp));
                if (response.status == 0
                    || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EBattlePointLack
                    || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOpponentOrderChange
                    || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EExciteMatchOrderConditionChange)
                {
                    // キャッシュ以外で吐いたバイナリは上書きする
                    var gameIdList = response.gameResults.Select(x => x.gameId).ToList();

                    if (!response.sceneDatalist.IsNullOrEmpty())
                    {
                        var idx = 0;
                        foreach (var scenedata in response.sceneDatalist)
                        {
                            if (idx >= gameIdList.Count)
                            {
                                break;
                            }

                            // Binaries are matched to games by index. An id already present in the
                            // cache is left unchanged.
                            if (!ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameIdList[idx]))
                            {
                                ScoreBoardWorker.cacheCollection.ExciteSceneBinary.Add(gameIdList[idx], scenedata);
                            }
                            idx++;
                        }
                    }

                    if (onAction != null)
                    {
                        onAction.Call(response);
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, b =>
                   {
                       if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDailyProcessing)
                       {
                           PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseScene));
                       }
                   });
                }
            };
            return service;
        }

        /// <summary>
        /// Requests an opponent's order. The event id is sent as gekitoEventId, with -1 for
        /// non-event lists. The response goes to onAction once received.
        /// </summary>
        public ProtocolService.GetExciteMatchOpponentTeamOrder RequestGetOpponentTeamOrder(long teamId, int eventId, System.Action<ProtocolService.GetExciteMatchOpponentTeamOrder.Response> onAction = null)
        {
            ProtocolService.GetExciteMatchOpponentTeamOrder service = new ProtocolService.GetExciteMatchOpponentTeamOrder();
            service.request.opponentTeamId = teamId;
            service.request.gekitoEventId = eventId;

            ProtocolManager.RequestUsual(service, s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                var idlist = new List<long>();

                if (idlist.Count > 0)
                {
                    ProtocolCommon.GetOriginalPlayerInfo(idlist, teamId, (res) =>
                    {
                        if (onAction != null)
                        {
                            onAction.Invoke(response);
                        }
                    });
                }
                else
                {
                    if (onAction != null)
                    {
                        onAction.Invoke(response);
                    }
                }
            });
            return service;
        }


        /// <summary>
        /// Requests the user's own order and passes the response to onAction once received, unless
        /// this worker is destroyed.
        /// </summary>
        public ProtocolService.GetExciteMatchOwnOrder RequestGetOwnOrder(System.Action<ProtocolService.GetExciteMatchOwnOrder.Response> onAction = null)
        {
            ProtocolService.GetExciteMatchOwnOrder service = new ProtocolService.GetExciteMatchOwnOrder();

            ProtocolManager.RequestUsual(service, s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;

                var idlist = new List<long>();

                if (idlist.Count > 0)
                {
                    ProtocolCommon.GetOriginalPlayerInfo(idlist, (res) =>
                    {
                        if (onAction != null)
                        {
                            onAction.Invoke(response);
                        }
                    });
                }
                else
                {
                    if (onAction != null)
                    {
                        onAction.Invoke(response);
                    }
                }
            });
            return service;
        }


        /// <summary>
        /// Fetches a game's scene data. On success, the second team is treated as home and the
        /// first as visitor, with team ids paired to player ids by index. A binary cached from a
        /// start response replaces the server's sceneData. Both cache forms are stored once per
        /// game id, and this worker is kept alive for the scene change. Player info is fetched
        /// before onAction when any ids exist.
        /// </summary>
        public ProtocolService.GetExciteMatchSceneData RequestExciteMatchSceneData(long gameId, long visitorTeamId, long homeTeamId, System.Action<ProtocolService.GetExciteMatchSceneData.Response> onAction = null)
        {
            var service = new ProtocolService.GetExciteMatchSceneData();
            service.request.gameId = gameId;

            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (s) =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;

                if (response.status == 0)
                {
                    var hometeam = response.secondTeam.players.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
                    var visitteam = response.firstTeam.players.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();

                    var idlist = new List<long>();
                    var teamIdlist = new List<long>();

                    idlist.AddRange(hometeam);
                    idlist.AddRange(visitteam);


                    for (int i = 0; i < hometeam.Count; i++)
                    {
                        teamIdlist.Add(homeTeamId);
                    }

                    for (int i = 0; i < visitteam.Count; i++)
                    {
                        teamIdlist.Add(visitorTeamId);
                    }

                    if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameId))
                    {
                        // The cached bytes are copied into a new array, so later changes to the
                        // response do not touch the cache.
                        response.sceneData = new byte[ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length];
                        Array.Copy(ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId], response.sceneData, ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length);

                    }

                    if (!ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
                    {
                        ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.Add(gameId, response);
                    }

                    if (!ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
                    {
                        ScoreBoardWorker.cacheCollection.BaseballSceneCache.Add(gameId, ConvertSceneData(response));
                    }
                    this.DontDestroySceneWorker(this);

                    var work = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
                    if (work != null)
                    {
                        DontDestroyOnLoad(work.gameObject);
                    }

                    if (!idlist.IsNullOrEmpty())
                    {
                        ProtocolCommon.GetOriginalPlayerInfo(idlist, teamIdlist, (res) =>
                        {
                            onAction.Call(response);
                        });

                    }
                    else
                    {
                        if (onAction != null)
                        {
                            onAction.Call(response);
                        }
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }
            };
            return service;
        }

        /// <summary>
        /// Fetches dream-match scene data and copies it into the normal scene-data response type,
        /// so the shared caches and ConvertSceneData can use it. Only the user's side is fetched
        /// for player info: home players when homeTeamId is the user's team, otherwise visitor
        /// players.
        /// </summary>
        public ProtocolService.GetExciteMatchSeriesSceneData RequestDreamMatchSceneData(long gameId, int eventId, long visitorTeamId, long homeTeamId, System.Action<ProtocolService.GetExciteMatchSceneData.Response> onAction = null)
        {
            var service = new ProtocolService.GetExciteMatchSeriesSceneData();
            service.request.gameId = gameId;
            service.request.eventId = eventId;

            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += (s) =>
            {
                if (IsDestroied())
                {
                    return;
                }
                var primaryResponse = service.response;
                if (primaryResponse.status == 0)
                {
                    var response = new ProtocolService.GetExciteMatchSceneData.Response();
                    response.status = primaryResponse.status;
                    response.stadiumLevel = primaryResponse.stadiumLevel;
                    response.spectator = primaryResponse.spectator;
                    response.firstTeam = primaryResponse.firstTeam;
                    response.secondTeam = primaryResponse.secondTeam;
                    response.sceneData = primaryResponse.sceneData;
                    response.homeOwnerLevel = primaryResponse.homeOwnerLevel;
                    response.visitorUniform = primaryResponse.visitorUniform;
                    response.homeUniform = primaryResponse.homeUniform;
                    response.visitorNpb = primaryResponse.visitorNpb;
                    response.homeNpb = primaryResponse.homeNpb;
                    var idlist = new List<long>();

                    var hometeam = response.secondTeam.players.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
                    var visitteam = response.firstTeam.players.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();

                    var teamIdlist = new List<long>();
                    if (homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
                    {
                        for (int i = 0; i < hometeam.Count; i++)
                        {
                            teamIdlist.Add(homeTeamId);
                        }
                        idlist.AddRange(hometeam);
                    }
                    else
                    {
                        for (int i = 0; i < visitteam.Count; i++)
                        {
                            teamIdlist.Add(visitorTeamId);
                        }
                        idlist.AddRange(visitteam);
                    }

                    if (ScoreBoardWorker.cacheCollection.ExciteSceneBinary.ContainsKey(gameId))
                    {
                        response.sceneData = new byte[ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length];
                        Array.Copy(ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId], response.sceneData, ScoreBoardWorker.cacheCollection.ExciteSceneBinary[gameId].Length);

                    }

                    if (!ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.ContainsKey(gameId))
                    {
                        ScoreBoardWorker.cacheCollection.ExciteMatchSceneDataCache.Add(gameId, response);
                    }

                    if (!ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
                    {
                        ScoreBoardWorker.cacheCollection.BaseballSceneCache.Add(gameId, ConvertSceneData(response));
                    }
                    this.DontDestroySceneWorker(this);

                    // Each original player from the response is stored in the application model
                    // with pitchesVarieties set to ten zeros.
                    foreach (var item in primaryResponse.originalPlayerList)
                    {
                        item.pitchesVarieties = Enumerable.Repeat(0, 10).ToList();
                        MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo(item);
                    }
                    if (!idlist.IsNullOrEmpty())
                    {
                        ProtocolCommon.GetOriginalPlayerInfo(idlist, teamIdlist, (res) =>
                        {
                            onAction.Call(response);
                        });

                    }
                    else
                    {
                        if (onAction != null)
                        {
                            onAction.Call(response);
                        }
                    }
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(primaryResponse.status);
                }
            };
            return service;
        }
        /// <summary>
        /// Static point refresh with no destroyed check. It swaps the model's point info and
        /// animates the top bar from the old ap and vm values to the new ones.
        /// </summary>
        public static ProtocolService.GetPointInfo GetPointInfo(System.Action<ProtocolService.GetPointInfo.Response> onAction = null)
        {
            var service = new ProtocolService.GetPointInfo();
            ProtocolManager.RequestUsual(service, s =>
            {

                var prevPointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = service.response.pointInfo;

                // BPは一先ず無視して突っ込もう
                var topbar = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topbar != null)
                {
                    topbar.ChangeYPAnimation(prevPointInfo.ap, service.response.pointInfo.ap);
                    topbar.ChangeYCAnimation(prevPointInfo.vm, service.response.pointInfo.vm);
                }
                if (onAction != null)
                {
                    onAction.Call(service.response);
                }
            });
            return service;
        }

        /// <summary>
        /// Maps the excite response into the baseball scene format, with the first team as visitor
        /// and the second as home. sceneData and the lists are copied into new containers, so the
        /// result shares no array with the cached response.
        /// </summary>
        public static ProtocolService.GetBaseballSceneInfo.Response ConvertSceneData(ProtocolService.GetExciteMatchSceneData.Response response)
        {
            var recv = new ProtocolService.GetBaseballSceneInfo.Response();
            recv.status = response.status;
            recv.staduimType = response.stadiumLevel;
            recv.spectator = response.spectator;
            if (response.sceneData != null)
            {
                recv.sceneData = new byte[response.sceneData.Length];
                Array.Copy(response.sceneData, recv.sceneData, response.sceneData.Length);
            }
            else
            {
                recv.sceneData = null;
            }
            recv.visitorManagerId = response.firstTeam.managerCardId;
            recv.visitorPlayerList = new List<ViewMatchPlayer>(response.firstTeam.players);
            recv.visitorTeamColor = new List<int>(response.firstTeam.teamcolorNos);
            recv.visitorTeamName = response.firstTeam.teamName;
            recv.visitorTraining = new List<int>(response.firstTeam.trainingIds);
            recv.homeManagerId = response.secondTeam.managerCardId;
            recv.homePlayerList = new List<ViewMatchPlayer>(response.secondTeam.players);
            recv.homeTeamColor = new List<int>(response.secondTeam.teamcolorNos);
            recv.homeTeamName = response.secondTeam.teamName;
            recv.homeTraining = new List<int>(response.secondTeam.trainingIds);
            recv.homeOwnerLevel = response.homeOwnerLevel;
            recv.homeUniform = response.homeUniform;
            recv.homeNpb = response.homeNpb;
            recv.visitorUniform = response.visitorUniform;
            recv.visitorNpb = response.visitorNpb;
            return recv;
        }

        /// <summary>
        /// Loads item info of type 16 into the skill-key list. SkillKeyCount is the sum of every
        /// item's num, so items with num 2 and 3 give 5.
        /// </summary>
        ProtocolService.GetItemInfo RequestGetItemInfo(System.Action<ProtocolService.GetItemInfo.Response> onAction = null)
        {
            var service = new ProtocolService.GetItemInfo();
            service.request.type = 16;

            ProtocolManager.RequestUsual(service, s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = service.response;
                OrderMatchScene.SkillKeyList = new List<ProtocolService.Param.ItemInfo>(response.itemInfoList);
                OrderMatchScene.SkillKeyCount = 0;
                foreach (var item in response.itemInfoList)
                {
                    OrderMatchScene.SkillKeyCount += item.num;
                }
                if (onAction != null)
                {
                    onAction.Invoke(response);
                }

            });
            return service;
        }

        /// <summary>
        /// Sends a skill-key use with the given pay type. onAction runs only on status 0. A failure
        /// clears SkillKeyFlag and shows the server error.
        /// </summary>
        public ProtocolService.UseSkillMaterialKey RequestUseSkillMaterialKey(int payType, int skillMaterialTypeGroupId, System.Action<ProtocolService.UseSkillMaterialKey.Response> onAction)
        {
            var service = new ProtocolService.UseSkillMaterialKey();

            service.request.pay_type = payType;
            service.request.skillMaterialTypeGroupId = skillMaterialTypeGroupId;

            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = (ProtocolService.UseSkillMaterialKey.Response)s.responseObject;

                if (response.status == 0)
                {
                    if (onAction != null)
                    {
                        onAction.Invoke(response);
                    }
                }
                else
                {
                    SkillKeyFlag = false;
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);

                }

            };
            return service;
        }
        /// <summary>
        /// Sends a BP recovery. Success stores the returned stone count and calls onAction. A
        /// failure clears recoverFlag so the next setup does not treat it as a recovery.
        /// </summary>
        public ProtocolService.RecoverBattlePoint RequestRecoverBattlePoint(int recoverType, int itemId, int use, System.Action<ProtocolService.RecoverBattlePoint.Response> onAction = null)
        {
            var service = new ProtocolService.RecoverBattlePoint();
            service.request.type = recoverType;
            service.request.itemId = itemId;
            service.request.useNum = use;

            ProtocolManager.Request(service, -1f);

            service.onReceiveResponse += s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = (ProtocolService.RecoverBattlePoint.Response)s.responseObject;

                if (response.status == 0)
                {
                    UserStoneCount = response.sc;
                    if (onAction != null)
                    {
                        onAction.Invoke(response);
                    }
                }
                else
                {
                    recoverFlag = false;
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
                }

            };
            return service;
        }

        /// <summary>
        /// The response handler is attached before the request is sent. Status 0 posts the new
        /// point info to the top bar and then calls onAction. Other statuses notify neither.
        /// </summary>
        ProtocolService.UseExciteMatchBoostTicket RequestUseExciteMatchBoostTicket(int ticketType, int payType, System.Action<ProtocolService.UseExciteMatchBoostTicket.Response> onAction = null)
        {
            var service = new ProtocolService.UseExciteMatchBoostTicket();

            service.request.ticketType = ticketType;
            service.request.payType = payType;

            service.onReceiveResponse += s =>
            {
                if (IsDestroied())
                {
                    return;
                }

                var response = (ProtocolService.UseExciteMatchBoostTicket.Response)s.responseObject;

                if (response.status == 0)
                {
                    PostCueNR(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));

                    if (onAction != null)
                    {
                        onAction.Invoke(response);
                    }
                }
            };
            ProtocolManager.Request(service, -1f);
            return service;
        }

        #endregion

    }
}
