/*
 * Shows a ranking window for an event with three side panels: the current standing of the player's
 * team or guild, a top ranking list for teams or guilds, and a friend ranking of teams. Open takes
 * the event id and event info from the parent scene manager and its top window, clears the ten
 * cached responses and resets the panels, and the OnOpen handler then starts a coroutine that
 * loads the current team standing. Each RequestGet* method calls the server only when its response
 * field is null; otherwise it passes the cached response straight to its callback, so a panel
 * visited again within one opening is drawn without network traffic. ChangeMode switches panels by
 * playing the close tween of the old mode and the open tween of the new one, and keeps the side
 * toggles in step. m_nowMode records which current-ranking tab last finished loading, so the
 * reward button can open the matching info tab.
 */
using System.Collections.Generic;
using UnityEngine;
using Message = Zentenix.ProtocolService;
using CommonDefine = Zentenix.Define.CommonDefine;

namespace Zentenix
{
    /// <summary>
    /// The constructor builds the window once and wires all handlers. Open may then be called many
    /// times, and each Open discards the server data fetched during the previous opening.
    /// </summary>
    public class EventAllStarsRankingWindow : AppUIWindow
    {
        #region UI contents

        /// <summary>
        /// The side controls (now, top, friend, close, reward) are AppUIButton and are wired with
        /// onClick +=. The tabs inside the now and top panels are NGUI UIButton components wired
        /// through EventDelegate.
        /// </summary>
        private AppUIButton m_nowButton;
        private UIButton m_personalButton;
        private UIButton m_guildButton;
        private AppUIButton m_topButton;
        private UIButton m_topPersonalButton;
        private UIButton m_topGuildButton;
        private AppUIButton m_friendButton;
        private AppUIButton m_closeButton;
        private AppUIButton m_rewardButton;

        /// <summary>
        /// Must carry a UITexture, because Open reads one from it and assigns to it without a null
        /// check.
        /// </summary>
        private GameObject m_bannerObject;
        /// <summary>
        /// Within each panel the personal and guild objects are shown one at a time: the tab
        /// handlers activate one and deactivate the other.
        /// </summary>
        private GameObject m_personalObject;
        private GameObject m_guildObject;
        private GameObject m_topPersonalObject;
        private GameObject m_topGuildObject;

        /// <summary>
        /// Each list is rebuilt in full whenever it is shown. Callers run RemoveAll, then AddItem
        /// once per entry, then ResetScrollPosition.
        /// </summary>
        private AppUIScrollViewController m_personalRewardScrollView;
        private AppUIScrollViewController m_guildRewardScrollView;
        private AppUIScrollViewController m_topPersonalRewardScrollView;
        private AppUIScrollViewController m_topGuildRewardScrollView;
        private AppUIScrollViewController m_topRankScrollView;
        private AppUIScrollViewController m_friendRankScrollView;

        #endregion

        #region Data

        /// <summary>
        /// Filled in Open from the top window, not by a request of its own. Its eventStatus,
        /// isDetailOpenPeriod and isMiddleRankingTime decide what the panels and the reward button
        /// show.
        /// </summary>
        private Message.GetGvgEventInfo.Response m_getGvgEventInfoResponse;
        /// <summary>
        /// Response cache: each field is null until its request completes, is set by the matching
        /// RequestGet* method, and is cleared again by Open. The two ranking responses are shared
        /// between the current panel and the top panel.
        /// </summary>
        private Message.GetGvgTeamScore.Response m_getGvgTeamScoreResponse;
        private Message.GetGvgTeamRankingRewardInfo.Response m_getGvgTeamRankingRewardInfoResponse;
        private Message.GetGvgTargetTeamRankingRewardInfo.Response m_getGvgTargetTeamRankingRewardInfoResponse;
        private Message.GetGvgTeamRanking.Response m_getTeamRankingResponse;
        private Message.GetGvgTeamFriendRanking.Response m_getFriendRankingResponse;
        private Message.GetGvgGuildScore.Response m_getGvgGuildScoreResponse;
        private Message.GetGvgGuildRankingRewardInfo.Response m_getGvgGuildRankingRewardInfoResponse;
        private Message.GetGvgTargetGuildRankingRewardInfo.Response m_getGvgTargetGuildRankingRewardInfoResponse;
        private Message.GetGvgGuildRanking.Response m_getGuildRankingResponse;

        #endregion

        #region 演出用

        /// <summary>
        /// These controls are used only to call PlayAnimation with the OnClick trigger. They run
        /// the open and close tweens of the window and of each panel, and take no input.
        /// </summary>
        private AppUIButton m_rankingWindowOpenTweenController;
        private AppUIButton m_rankingWindowCloseTweenController;
        private AppUIButton m_rankingNowOpenTweenController;
        private AppUIButton m_rankingTopOpenTweenController;
        private AppUIButton m_rankingFriendOpenTweenController;

        private AppUIButton m_rankingNowCloseTweenController;
        private AppUIButton m_rankingTopCloseTweenController;
        private AppUIButton m_rankingFriendCloseTweenController;

        /// <summary>
        /// Set at the end of CoSetNowRankingWindow. It therefore names the current-ranking tab
        /// whose data last finished loading, not the tab last clicked. OnClickReward reads it to
        /// choose an info tab.
        /// </summary>
        private NowMode m_nowMode;

        #endregion

        /// <summary>
        /// Read from the parent scene manager in Open and sent as eventId in every request this
        /// window makes.
        /// </summary>
        private int currentEventId;

        /// <summary>
        /// None means no panel is shown. ChangeMode plays no tween for it, so a switch to or from
        /// None animates only the other side.
        /// </summary>
        private enum Mode
        {
            None = 0,
            Now,
            Top,
            Friends
        }

        /// <summary>
        /// Also chooses team or guild data for the top panel and for SetRankingList, not only for
        /// the current panel.
        /// </summary>
        private enum NowMode
        {
            Team = 0,
            Guild
        }

        /// <summary>
        /// Starts at Now, so the ChangeMode(Mode.Now) in the first Open returns at once and plays
        /// no tween. After CloseWindow has set None, the next Open does play the now open tween.
        /// </summary>
        private Mode m_mode = Mode.Now;

        public EventAllStarsRankingWindow(AppUIControl parent, GameObject go)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        /// <summary>
        /// Looks up every control by its path under the window and attaches its handler. A button
        /// whose object is not found is skipped here, but Open, the tab handlers and ChangeMode
        /// later use these objects directly, so the paths must exist in the prefab.
        /// </summary>
        public void InitializeUI()
        {
            // 控件
            {
                m_personalObject = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Personal");
                m_guildObject = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Guild");
                m_topPersonalObject = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Personal");
                m_topGuildObject = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Guild");

                // The side toggles call their handler directly and play no sound here, unlike the
                // tab buttons below.
                m_nowButton = GetButton("Panel_Ranking/Side/Toggle_Now");
                if (m_nowButton != null)
                {
                    m_nowButton.onClick += OnClickNow;
                }
                GameObject obj = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Tab/Tab_1");
                if (obj != null)
                {
                    m_personalButton = obj.GetComponent<UIButton>();
                    // A tab click plays the switch sound first, then runs the same handler a
                    // toggle would, passing the tab button as sender and null args.
                    EventDelegate.Add(m_personalButton.onClick, delegate ()
                    {
                        SeHandler.Play(SystemSE.Index.Window_Switch);
                        OnClickPersonal(m_personalButton, null);
                    });
                }
                obj = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Tab/Tab_2");
                if (obj != null)
                {
                    m_guildButton = obj.GetComponent<UIButton>();
                    EventDelegate.Add(m_guildButton.onClick, delegate ()
                    {
                        SeHandler.Play(SystemSE.Index.Window_Switch);
                        OnClickGuild(m_guildButton, null);
                    });
                }
                m_topButton = GetButton("Panel_Ranking/Side/Toggle_Top100");
                if (m_topButton != null)
                {
                    m_topButton.onClick += OnClickTop;
                }
                obj = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Tab/Tab_1");
                if (obj != null)
                {
                    m_topPersonalButton = obj.GetComponent<UIButton>();
                    EventDelegate.Add(m_topPersonalButton.onClick, delegate ()
                    {
                        SeHandler.Play(SystemSE.Index.Window_Switch);
                        OnClickTopPersonal(m_topPersonalButton, null);
                    });
                }
                obj = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Tab/Tab_2");
                if (obj != null)
                {
                    m_topGuildButton = obj.GetComponent<UIButton>();
                    EventDelegate.Add(m_topGuildButton.onClick, delegate ()
                    {
                        SeHandler.Play(SystemSE.Index.Window_Switch);
                        OnClickTopGuild(m_topGuildButton, null);
                    });
                }
                m_friendButton = GetButton("Panel_Ranking/Side/Toggle_Friend");
                if (m_friendButton != null)
                {
                    m_friendButton.onClick += OnClickFriend;
                }
                m_closeButton = GetButton("Panel_Ranking/Side/Button_Close");
                if (m_closeButton != null)
                {
                    m_closeButton.onClick += OnClickClose;
                }
                m_rewardButton = GetButton("Panel_Ranking/Ranking_Now/Button_Reward");
                if (m_rewardButton != null)
                {
                    m_rewardButton.onClick += OnClickReward;
                }

                // Each scroll view pairs the 'Scroll View' object with the 'Scroll Bar' object
                // beside it under the same panel. All five lists are created with false as the
                // third argument.
                GameObject scrollView = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Personal/Scroll View");
                GameObject scrollBar = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Personal/Scroll Bar");
                m_personalRewardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

                scrollView = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Guild/Scroll View");
                scrollBar = GetGameObjectFromPath("Panel_Ranking/Ranking_Now/Ranking_Guild/Scroll Bar");
                m_guildRewardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

                scrollView = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Personal/Scroll View");
                scrollBar = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Personal/Scroll Bar");
                m_topPersonalRewardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

                scrollView = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Guild/Scroll View");
                scrollBar = GetGameObjectFromPath("Panel_Ranking/Ranking_Top100/Ranking_Guild/Scroll Bar");
                m_topGuildRewardScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

                scrollView = GetGameObjectFromPath("Panel_Ranking/Ranking_Friend/Scroll View");
                scrollBar = GetGameObjectFromPath("Panel_Ranking/Ranking_Friend/Scroll Bar");
                // The friend list lives directly under Ranking_Friend and has no team or guild
                // tabs.
                m_friendRankScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

                // バナー
                m_bannerObject = GetGameObjectFromPath("Panel_Ranking/Banner");

                // 演出
                m_rankingNowOpenTweenController = GetAnimationControlButton("Button_Ranking_Now_Open");
                // The tween controls are found by control name rather than by path, one open and
                // one close control for each of the three panels.
                m_rankingTopOpenTweenController = GetAnimationControlButton("Button_Ranking_Top100_Open");
                m_rankingFriendOpenTweenController = GetAnimationControlButton("Button_Ranking_Friend_Open");

                m_rankingNowCloseTweenController = GetAnimationControlButton("Button_Ranking_Now_Close");
                m_rankingTopCloseTweenController = GetAnimationControlButton("Button_Ranking_Top100_Close");
                m_rankingFriendCloseTweenController = GetAnimationControlButton("Button_Ranking_Friend_Close");

                // Window-level tweens; CloseWindow plays the close one before the panel tween.
                m_rankingWindowOpenTweenController = GetAnimationControlButton("Button_Open");
                m_rankingWindowCloseTweenController = GetAnimationControlButton("Button_Close");
            }

            // OnOpen is attached once, so every opening starts exactly one load of the current
            // team standing.
            onOpen += OnOpen;
        }

        /// <summary>
        /// Resets the mode to None, so the next ChangeMode call plays the open tween of whatever
        /// mode it is given.
        /// </summary>
        private void Start()
        {
            m_mode = Mode.None;
        }

        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);


        }

        /// <summary>
        /// Each listed controller is disposed and its field set to null, so a repeated Dispose
        /// skips it. base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            if (m_personalRewardScrollView != null)
            {
                m_personalRewardScrollView.Dispose();
                m_personalRewardScrollView = null;
            }

            if (m_topRankScrollView != null)
            {
                m_topRankScrollView.Dispose();
                m_topRankScrollView = null;
            }

            if (m_friendRankScrollView != null)
            {
                m_friendRankScrollView.Dispose();
                m_friendRankScrollView = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// The caches are cleared before anything else. Every request made during this opening
        /// therefore reaches the server once, and later tab switches reuse its result.
        /// </summary>
        public override void Open(object args)
        {
            // Data
            {
                m_getGvgEventInfoResponse = null;
                m_getGvgTeamScoreResponse = null;
                m_getGvgTeamRankingRewardInfoResponse = null;
                m_getGvgTargetTeamRankingRewardInfoResponse = null;
                m_getTeamRankingResponse = null;
                m_getFriendRankingResponse = null;

                m_getGvgGuildScoreResponse = null;
                m_getGvgGuildRankingRewardInfoResponse = null;
                m_getGvgTargetGuildRankingRewardInfoResponse = null;
                m_getGuildRankingResponse = null;
            }

            // Parent must be an EventAllStarsSceneManager, and its top window must already hold
            // event info. The casts throw otherwise, and the isDetailOpenPeriod read throws when
            // the info is null.
            EventAllStarsSceneManager parent = (EventAllStarsSceneManager)Parent;
            currentEventId = parent.GetCurrentEventId();
            EventAllStarsTopWindow win = (EventAllStarsTopWindow)parent.GetWindow(EventAllStarsSceneManager.WindowType.Top);
            m_getGvgEventInfoResponse = win.GetEventInfo();
            // The reward button is enabled only when isDetailOpenPeriod equals 1. Any other value,
            // including 0, disables it.
            if (m_getGvgEventInfoResponse.isDetailOpenPeriod != 1)
            {
                m_rewardButton.Enabled = false;
            }
            else
            {
                m_rewardButton.Enabled = true;
            }

            // バナー
            {
                // The texture is set to null before SetBanner is called with the ranking banner
                // URL, so no texture from an earlier opening stays assigned at the time of the
                // call.
                UITexture uiTexture = m_bannerObject.GetComponent<UITexture>();
                uiTexture.mainTexture = null;
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(uiTexture, BannerManager.Scene.GuildGvG, win.GetEventInfo().rankingBannerUrl);
            }


            // 初期設定
            {
                // The side toggles are set by hand before ChangeMode. ChangeMode returns early
                // when the mode is already Now and would leave the toggles as they were.
                m_nowButton.gameObject.GetComponent<UIToggle>().value = true;
                m_topButton.gameObject.GetComponent<UIToggle>().value = false;
                m_friendButton.gameObject.GetComponent<UIToggle>().value = false;
                ChangeMode(Mode.Now);
                // Reset to Team, so the reward button points at the personal reward tab until a
                // guild load has finished.
                m_nowMode = NowMode.Team;

                // Both label sets are blanked, so neither tab shows figures from the previous
                // opening while the new requests run.
                SetBlankNowRankingWindow(m_guildObject);
                SetBlankNowRankingWindow(m_personalObject);
            }

            // ベース部分
            {
                // base.Open runs last, after the data, toggles and labels have been reset.
                base.Open();
            }
        }

        /// <summary>
        /// Plays the window close tween first. ChangeMode(None) then plays the close tween of the
        /// current panel and turns all three side toggles off, and Close runs last. OnClickClose,
        /// by contrast, leaves m_mode unchanged.
        /// </summary>
        public void CloseWindow()
        {
            m_rankingWindowCloseTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
            ChangeMode(Mode.None);
            Close();
        }

        #region general

        /// <summary>
        /// The coroutine runs on ApplicationCore.Instance rather than on this window. Its wait
        /// loops advance there one frame per yield.
        /// </summary>
        private void OnOpen(object sender, object args)
        {
            ApplicationCore.Instance.StartCoroutine(CoSetNowRankingWindow(NowMode.Team));
        }

        #endregion

        #region 現在のランキングを見るボタン

        /// <summary>
        /// Has the same effect as OnClickPersonal: the now panel always opens on the personal tab,
        /// whatever tab was chosen before.
        /// </summary>
        private void OnClickNow(object sender, object args)
        {
            m_personalButton.gameObject.GetComponent<UIToggle>().value = true;
            m_guildButton.gameObject.GetComponent<UIToggle>().value = false;
            m_personalObject.SetActive(true);
            m_guildObject.SetActive(false);

            // 現在のランキングデータ取得
            ApplicationCore.Instance.StartCoroutine(CoSetNowRankingWindow(NowMode.Team));
        }

        private void OnClickPersonal(object sender, object args)
        {
            m_personalButton.gameObject.GetComponent<UIToggle>().value = true;
            m_guildButton.gameObject.GetComponent<UIToggle>().value = false;
            m_personalObject.SetActive(true);
            m_guildObject.SetActive(false);

            // 現在のランキングデータ取得
            ApplicationCore.Instance.StartCoroutine(CoSetNowRankingWindow(NowMode.Team));
        }

        /// <summary>
        /// Shows the guild object at once and starts the guild load. m_nowMode switches to Guild
        /// only after the whole load has finished.
        /// </summary>
        private void OnClickGuild(object sender, object args)
        {
            m_personalButton.gameObject.GetComponent<UIToggle>().value = false;
            m_guildButton.gameObject.GetComponent<UIToggle>().value = true;
            m_personalObject.SetActive(false);
            m_guildObject.SetActive(true);

            // 現在のランキングデータ取得
            ApplicationCore.Instance.StartCoroutine(CoSetNowRankingWindow(NowMode.Guild));
        }

        #endregion

        #region TOP100ランキングを見るボタン

        /// <summary>
        /// The top side toggle always opens on the personal tab, just as OnClickTopPersonal does.
        /// The panel itself opens only when the ranking response arrives.
        /// </summary>
        private void OnClickTop(object sender, object args)
        {
            m_topPersonalButton.gameObject.GetComponent<UIToggle>().value = true;
            m_topGuildButton.gameObject.GetComponent<UIToggle>().value = false;
            m_topPersonalObject.SetActive(true);
            m_topGuildObject.SetActive(false);

            // TOP100ランキングデータ取得
            SetTopRanking(NowMode.Team);
        }

        private void OnClickTopPersonal(object sender, object args)
        {
            m_topPersonalButton.gameObject.GetComponent<UIToggle>().value = true;
            m_topGuildButton.gameObject.GetComponent<UIToggle>().value = false;
            m_topPersonalObject.SetActive(true);
            m_topGuildObject.SetActive(false);

            // TOP100ランキングデータ取得
            SetTopRanking(NowMode.Team);
        }

        /// <summary>
        /// Uses the same cached guild ranking that the guild tab of the now panel fetched, so after
        /// that tab has been visited this list appears without a request.
        /// </summary>
        private void OnClickTopGuild(object sender, object args)
        {
            m_topPersonalButton.gameObject.GetComponent<UIToggle>().value = false;
            m_topGuildButton.gameObject.GetComponent<UIToggle>().value = true;
            m_topPersonalObject.SetActive(false);
            m_topGuildObject.SetActive(true);

            // TOP100ランキングデータ取得
            SetTopRanking(NowMode.Guild);
        }

        #endregion

        #region フレンドランキングを見るボタン

        /// <summary>
        /// Sets no tab or toggle state before the request. SetRankingList switches to Friends after
        /// the rows are built, so the friend panel opens only once its data is there. Entries are
        /// treated as teams, so own-row highlighting compares them with the teamId.
        /// </summary>
        private void OnClickFriend(object sender, object args)
        {
            RequestGetGvgTeamFriendRanking(currentEventId, delegate (Message.GetGvgTeamFriendRanking.Response s)
            {
                SetRankingList(s.ranking, m_friendRankScrollView, Mode.Friends, NowMode.Team);
            });
        }

        #endregion

        #region 閉じるボタン

        /// <summary>
        /// Only the now toggle is set before Close. m_mode and the other toggles keep their values,
        /// and Open resets them at the next opening.
        /// </summary>
        private void OnClickClose(object sender, object args)
        {
            m_nowButton.gameObject.GetComponent<UIToggle>().value = true;
            Close();
        }

        #endregion

        #region 報酬一覧を見るボタン

        /// <summary>
        /// The decision sound plays first, even when the event info turns out to be missing and
        /// nothing else happens.
        /// </summary>
        private void OnClickReward(object sender, object args)
        {
            SeHandler.Instance.Play(SystemSE.Index.Dicision);

            EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
            EventAllStarsTopWindow window = (EventAllStarsTopWindow)sceneManager.GetWindow(EventAllStarsSceneManager.WindowType.Top);
            // The event info is read again from the top window here, while the middle-ranking
            // check below uses the copy taken in Open.
            Message.GetGvgEventInfo.Response res = window.GetEventInfo();
            if (res == null)
            {
                return;
            }

            // detailOpenStatus 1 opens the event web page when a URL is present, and 2 opens the
            // info scene. Any other value does nothing after the sound.
            switch (res.detailOpenStatus)
            {
                case 1:
                    if (res.webUrl != null)
                    {
                        WebViewHelper.Open(res.webUrl);
                    }
                    break;
                case 2:
                    var appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
                    if (appUISystem != null)
                    {
                        // Tab choice, for example: m_nowMode Team gives personal_ranking_reward.
                        // Guild with isMiddleRankingTime 1 gives guild_middle_ranking_reward, and
                        // Guild with any other value gives guild_ranking_reward.
                        InfoEventAllStarsTopWindow.ActiveInfoTab tab = InfoEventAllStarsTopWindow.ActiveInfoTab.personal_ranking_reward;
                        if (m_nowMode != NowMode.Team)
                        {
                            if (m_getGvgEventInfoResponse.isMiddleRankingTime == 1)
                            {
                                tab = InfoEventAllStarsTopWindow.ActiveInfoTab.guild_middle_ranking_reward;
                            }
                            else
                            {
                                tab = InfoEventAllStarsTopWindow.ActiveInfoTab.guild_ranking_reward;
                            }
                        }
                        var infoManager = InfoEventAllStarsSceneManager.CreateSceneManager(null, tab);
                        appUISystem.AddUIScene(infoManager);
                        // The handler is attached after AddUIScene. It finds the scene again
                        // through the UI system and starts it with the top window's dialog info
                        // list.
                        infoManager.onInitialized += delegate (object s, object initArgs)
                        {
                            InfoEventAllStarsSceneManager manager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventAllStarsSceneManager>();
                            object[] infoList;
                            infoList = window.GetGvgDialogInfoList();
                            manager.Start(infoList);
                        };
                    }
                    break;
            }

        }

        #endregion

        #region APIリクエスト

        /// <summary>
        /// Returns the request object in both cases, but sends it only when no response is cached.
        /// On a cache hit the callback runs before this method returns. The response is taken with
        /// 'as', so a responseObject of another type reaches the cache and the callback as null.
        /// The other RequestGet* methods below follow the same pattern.
        /// </summary>
        private Message.GetGvgTeamScore RequestGetGvgTeamScore(int eventId, System.Action<Message.GetGvgTeamScore.Response> onAction = null)
        {
            var request = new Message.GetGvgTeamScore();
            request.request.eventId = eventId;

            if (m_getGvgTeamScoreResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTeamScore s)
                {
                    var res = s.responseObject as Message.GetGvgTeamScore.Response;
                    m_getGvgTeamScoreResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgTeamScoreResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Filled during the team branch of CoSetNowRankingWindow. It supplies the reward list
        /// shown under the personal tab.
        /// </summary>
        private Message.GetGvgTeamRankingRewardInfo RequestGetGvgTeamRankingRewardInfo(int eventId, System.Action<Message.GetGvgTeamRankingRewardInfo.Response> onAction = null)
        {
            var request = new Message.GetGvgTeamRankingRewardInfo();
            request.request.eventId = eventId;

            if (m_getGvgTeamRankingRewardInfoResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTeamRankingRewardInfo s)
                {
                    var res = s.responseObject as Message.GetGvgTeamRankingRewardInfo.Response;
                    m_getGvgTeamRankingRewardInfoResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgTeamRankingRewardInfoResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Supplies the rank and point figures for the next target line of the personal tab.
        /// </summary>
        private Message.GetGvgTargetTeamRankingRewardInfo RequestGetGvgTargetTeamRankingRewardInfo(int eventId, System.Action<Message.GetGvgTargetTeamRankingRewardInfo.Response> onAction = null)
        {
            var request = new Message.GetGvgTargetTeamRankingRewardInfo();
            request.request.eventId = eventId;

            if (m_getGvgTargetTeamRankingRewardInfoResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTargetTeamRankingRewardInfo s)
                {
                    var res = s.responseObject as Message.GetGvgTargetTeamRankingRewardInfo.Response;
                    m_getGvgTargetTeamRankingRewardInfoResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgTargetTeamRankingRewardInfoResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Shared by the current team load and the top team list, so whichever runs first fills the
        /// cache for the other.
        /// </summary>
        private Message.GetGvgTeamRanking RequestGetGvgTeamRanking(int eventId, System.Action<Message.GetGvgTeamRanking.Response> onAction = null)
        {
            var request = new Message.GetGvgTeamRanking();
            request.request.eventId = eventId;

            if (m_getTeamRankingResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTeamRanking s)
                {
                    var res = s.responseObject as Message.GetGvgTeamRanking.Response;
                    m_getTeamRankingResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getTeamRankingResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Only the friend panel uses this. Once loaded, the list stays cached until the next Open.
        /// </summary>
        private Message.GetGvgTeamFriendRanking RequestGetGvgTeamFriendRanking(int eventId, System.Action<Message.GetGvgTeamFriendRanking.Response> onAction = null)
        {
            var request = new Message.GetGvgTeamFriendRanking();
            request.request.eventId = eventId;

            if (m_getFriendRankingResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTeamFriendRanking s)
                {
                    var res = s.responseObject as Message.GetGvgTeamFriendRanking.Response;
                    m_getFriendRankingResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getFriendRankingResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Supplies the rank, total point and update time shown under the guild tab.
        /// </summary>
        private Message.GetGvgGuildScore RequestGetGvgGuildScore(int eventId, System.Action<Message.GetGvgGuildScore.Response> onAction = null)
        {
            var request = new Message.GetGvgGuildScore();
            request.request.eventId = eventId;

            if (m_getGvgGuildScoreResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgGuildScore s)
                {
                    var res = s.responseObject as Message.GetGvgGuildScore.Response;
                    m_getGvgGuildScoreResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgGuildScoreResponse);
                }
            }

            return request;
        }

        private Message.GetGvgGuildRankingRewardInfo RequestGetGvgGuildRankingRewardInfo(int eventId, System.Action<Message.GetGvgGuildRankingRewardInfo.Response> onAction = null)
        {
            var request = new Message.GetGvgGuildRankingRewardInfo();
            request.request.eventId = eventId;

            if (m_getGvgGuildRankingRewardInfoResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgGuildRankingRewardInfo s)
                {
                    var res = s.responseObject as Message.GetGvgGuildRankingRewardInfo.Response;
                    m_getGvgGuildRankingRewardInfoResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgGuildRankingRewardInfoResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Supplies the rank and point figures for the next target line of the guild tab.
        /// </summary>
        private Message.GetGvgTargetGuildRankingRewardInfo RequestGetGvgTargetGuildRankingRewardInfo(int eventId, System.Action<Message.GetGvgTargetGuildRankingRewardInfo.Response> onAction = null)
        {
            var request = new Message.GetGvgTargetGuildRankingRewardInfo();
            request.request.eventId = eventId;

            if (m_getGvgTargetGuildRankingRewardInfoResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgTargetGuildRankingRewardInfo s)
                {
                    var res = s.responseObject as Message.GetGvgTargetGuildRankingRewardInfo.Response;
                    m_getGvgTargetGuildRankingRewardInfoResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGvgTargetGuildRankingRewardInfoResponse);
                }
            }

            return request;
        }

        /// <summary>
        /// Shared by the current guild load and the top guild list, just as the team ranking is
        /// shared.
        /// </summary>
        private Message.GetGvgGuildRanking RequestGetGvgGuildRanking(int eventId, System.Action<Message.GetGvgGuildRanking.Response> onAction = null)
        {
            var request = new Message.GetGvgGuildRanking();
            request.request.eventId = eventId;

            if (m_getGuildRankingResponse == null)
            {
                ProtocolManager.RequestUsual(request, delegate (Message.GetGvgGuildRanking s)
                {
                    var res = s.responseObject as Message.GetGvgGuildRanking.Response;
                    m_getGuildRankingResponse = res;

                    if (onAction != null)
                    {
                        onAction(res);
                    }
                });
            }
            else
            {
                if (onAction != null)
                {
                    onAction(m_getGuildRankingResponse);
                }
            }

            return request;
        }
        #endregion

        #region NGUIイベント

        #region 「現在のランキング」に関する処理
        // 現在のランキング
        private System.Collections.IEnumerator CoSetNowRankingWindow(NowMode mode, System.Action onAction = null)
        {
            // Switches to the Now panel before any data arrives. For example, arriving from Top
            // plays the top close tween and the now open tween at once, and the labels fill in
            // afterwards.
            ChangeMode(Mode.Now);

            // All callbacks in a branch share this flag, which is reset to false before each
            // request. A cached response sets it before the while loop is reached, so that step
            // costs no frame.
            bool finish = false;
            // 現在のチーム得点取得
            // ギルドかチームか
            // ギルドの場合
            if (mode == NowMode.Guild)
            {
                // 空の情報で更新
                SetBlankNowRankingWindow(m_guildObject);

                // Guild steps run strictly in order: score, ranking, target reward, reward list.
                // The panel is drawn only in the last callback, from the cached fields, so all
                // four responses must be present. The ranking response is not drawn here but stays
                // cached for the top guild list.
                RequestGetGvgGuildScore(currentEventId, delegate (Message.GetGvgGuildScore.Response s)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgGuildRanking(currentEventId, delegate (Message.GetGvgGuildRanking.Response res)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgTargetGuildRankingRewardInfo(currentEventId, delegate (Message.GetGvgTargetGuildRankingRewardInfo.Response r)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgGuildRankingRewardInfo(currentEventId, delegate (Message.GetGvgGuildRankingRewardInfo.Response s)
                {
                    // Passes the cache fields rather than the callback argument. By this point
                    // each field holds the response of its step.
                    SetNowRankingWindow(m_guildObject, m_getGvgGuildScoreResponse, m_getGvgTargetGuildRankingRewardInfoResponse, m_getGvgGuildRankingRewardInfoResponse);
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

            }
            // チームの場合
            else if (mode == NowMode.Team)
            {
                // 空の情報で更新
                SetBlankNowRankingWindow(m_personalObject);

                RequestGetGvgTeamScore(currentEventId, delegate (Message.GetGvgTeamScore.Response s)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgTeamRanking(currentEventId, delegate (Message.GetGvgTeamRanking.Response res)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgTargetTeamRankingRewardInfo(currentEventId, delegate (Message.GetGvgTargetTeamRankingRewardInfo.Response r)
                {
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }

                finish = false;

                RequestGetGvgTeamRankingRewardInfo(currentEventId, delegate (Message.GetGvgTeamRankingRewardInfo.Response s)
                {
                    SetNowRankingWindow(m_personalObject, m_getGvgTeamScoreResponse, m_getGvgTargetTeamRankingRewardInfoResponse, m_getGvgTeamRankingRewardInfoResponse);
                    finish = true;
                });

                while (!finish)
                {
                    yield return null;
                }
            }

            //　演出用
            m_nowMode = mode;

            if (onAction != null)
            {
                onAction();
            }

            yield break;

        }

        // 空の情報で更新
        private void SetBlankNowRankingWindow(GameObject parentObject)
        {
            // Any UILocalizeCustom on the four labels is disabled before the text is cleared, the
            // same steps SetNowRankingWindow takes before it writes figures. Each named child
            // label must exist under parentObject.
            UILabel ranking = parentObject.FindChild("Label_Ranking").GetComponent<UILabel>();
            if (ranking.GetComponent<UILocalizeCustom>() != null)
            {
                ranking.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel currentTime = parentObject.FindChild("Label_Current_Time").GetComponent<UILabel>();
            if (currentTime.GetComponent<UILocalizeCustom>() != null)
            {
                currentTime.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel nextTarget = parentObject.FindChild("Label_Next_Ranking").GetComponent<UILabel>();
            if (nextTarget.GetComponent<UILocalizeCustom>() != null)
            {
                nextTarget.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel totalPoint = parentObject.FindChild("Label_Total_Point").GetComponent<UILabel>();
            if (totalPoint.GetComponent<UILocalizeCustom>() != null)
            {
                totalPoint.GetComponent<UILocalizeCustom>().enabled = false;
            }

            ranking.text = string.Empty;
            currentTime.text = string.Empty;
            nextTarget.text = string.Empty;
            totalPoint.text = string.Empty;
        }

        // 現在のランキング最新状態を更新
        private void SetNowRankingWindow<T, U, V>(GameObject parentObject, T rankResponse, U targetRewardResponse, V rewardResponse)
        {
            // The type parameters are resolved at run time with 'is'. A GetGvgGuildScore response
            // selects the guild branch and a GetGvgTeamScore response selects the team branch. Any
            // other type, or null, leaves the localizers off and the texts as they were.
            UILabel ranking = parentObject.FindChild("Label_Ranking").GetComponent<UILabel>();
            if (ranking.GetComponent<UILocalizeCustom>() != null)
            {
                ranking.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel currentTime = parentObject.FindChild("Label_Current_Time").GetComponent<UILabel>();
            if (currentTime.GetComponent<UILocalizeCustom>() != null)
            {
                currentTime.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel nextTarget = parentObject.FindChild("Label_Next_Ranking").GetComponent<UILabel>();
            if (nextTarget.GetComponent<UILocalizeCustom>() != null)
            {
                nextTarget.GetComponent<UILocalizeCustom>().enabled = false;
            }

            UILabel totalPoint = parentObject.FindChild("Label_Total_Point").GetComponent<UILabel>();
            if (totalPoint.GetComponent<UILocalizeCustom>() != null)
            {
                totalPoint.GetComponent<UILocalizeCustom>().enabled = false;
            }

            EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;

            // ギルドかチームかで処理を分ける
            if (rankResponse is Message.GetGvgGuildScore.Response)
            {
                AppUIScrollViewController controller = m_guildRewardScrollView;

                var rankScore = rankResponse as Message.GetGvgGuildScore.Response;
                var targetReward = targetRewardResponse as Message.GetGvgTargetGuildRankingRewardInfo.Response;
                var reward = rewardResponse as Message.GetGvgGuildRankingRewardInfo.Response;

                // Rank example: a rank of 5 fills the ranking text with the standing wildcard for
                // 5. A rank of 0 or below shows the out-of-ranking text instead.
                if (rankScore.rank > 0)
                    ranking.text = GetText(TextId.EVENT_GVG_RANKING_RANKING, new Dictionary<TextWildCard, string>() { { TextWildCard.NO, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rankScore.rank) } });
                else
                    ranking.text = GetText(TextId.EVENT_GVG_TOP_RANKING_OUT);

                // Example: a target with point 1200 and rank 10 fills RANK with 10 and NEXT_POINT
                // with 1200. A point of 0 or below leaves the line empty.
                if (targetReward.point > 0)
                    nextTarget.text = GetText(TextId.EVENT_GVG_RANKING_NEXT_POINT, new Dictionary<TextWildCard, string>() { { TextWildCard.RANK, targetReward.rank.ToString() }, { TextWildCard.NEXT_POINT, targetReward.point.ToString() } });
                else
                    nextTarget.text = string.Empty;

                totalPoint.text = GetText(TextId.EVENT_GVG_RANKING_NOW_POINT, new Dictionary<TextWildCard, string>() { { TextWildCard.BASE_POINT, rankScore.point.ToString() } });

                // Once the event is finished the update time is left empty. While it runs, the
                // time string from the score response fills the date wildcard.
                if (m_getGvgEventInfoResponse.eventStatus == (int)Message.Param.EventInfo.Status.Finished)
                {
                    currentTime.text = string.Empty;
                }
                else
                {
                    currentTime.text = GetText(TextId.EVENT_GVG_RANKING_UPDATE_AT, new Dictionary<TextWildCard, string>() { { TextWildCard.APPEND_COMMA_DATE, rankScore.lastUpdateAt } });
                }

                // The reward list is rebuilt from the label_item_name prefab, with one label per
                // reward. NoLocalize keeps the computed name, which is built from the reward's
                // type, id and count.
                controller.RemoveAll();
                GameObject srcObj = sceneManager.GetPrefabFromName("label_item_name");
                foreach (var item in reward.rewards)
                {
                    GameObject obj = controller.AddItem(srcObj);// プレハブを元にAppUIControlを作成
                    UILabel label = obj.GetComponent<UILabel>();
                    NGUIExtensions.NoLocalize(label);

                    label.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(
                        (Zentenix.Define.CommonDefine.PresentType)item.type, item.id, item.num);
                }
                controller.ResetScrollPosition();
            }
            else if (rankResponse is Message.GetGvgTeamScore.Response)
            {
                AppUIScrollViewController controller = m_personalRewardScrollView;

                var rankScore = rankResponse as Message.GetGvgTeamScore.Response;
                var targetReward = targetRewardResponse as Message.GetGvgTargetTeamRankingRewardInfo.Response;
                var reward = rewardResponse as Message.GetGvgTeamRankingRewardInfo.Response;

                if (rankScore.rank > 0)
                    ranking.text = GetText(TextId.EVENT_GVG_RANKING_RANKING, new Dictionary<TextWildCard, string>() { { TextWildCard.NO, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(rankScore.rank) } });
                else
                    ranking.text = GetText(TextId.EVENT_GVG_TOP_RANKING_OUT);

                // Reads the cached field, which CoSetNowRankingWindow also passes in as
                // targetRewardResponse, so both refer to the same response.
                if (m_getGvgTargetTeamRankingRewardInfoResponse.point > 0)
                    nextTarget.text = GetText(TextId.EVENT_GVG_RANKING_NEXT_POINT, new Dictionary<TextWildCard, string>() { { TextWildCard.RANK, m_getGvgTargetTeamRankingRewardInfoResponse.rank.ToString() }, { TextWildCard.NEXT_POINT, m_getGvgTargetTeamRankingRewardInfoResponse.point.ToString() } });
                else
                    nextTarget.text = string.Empty;

                totalPoint.text = GetText(TextId.EVENT_GVG_RANKING_NOW_POINT, new Dictionary<TextWildCard, string>() { { TextWildCard.BASE_POINT, rankScore.point.ToString() } });

                if (m_getGvgEventInfoResponse.eventStatus == (int)Message.Param.EventInfo.Status.Finished)
                {
                    currentTime.text = string.Empty;
                }
                else
                {
                    currentTime.text = GetText(TextId.EVENT_GVG_RANKING_UPDATE_AT, new Dictionary<TextWildCard, string>() { { TextWildCard.APPEND_COMMA_DATE, rankScore.lastUpdateAt } });
                }

                // Same list rebuild as the guild branch, filling the personal reward scroll view
                // from the team reward response.
                controller.RemoveAll();
                GameObject srcObj = sceneManager.GetPrefabFromName("label_item_name");
                foreach (var item in reward.rewards)
                {
                    GameObject obj = controller.AddItem(srcObj);// プレハブを元にAppUIControlを作成
                    UILabel label = obj.GetComponent<UILabel>();
                    NGUIExtensions.NoLocalize(label);

                    label.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName(
                        (Zentenix.Define.CommonDefine.PresentType)item.type, item.id, item.num);
                }
                controller.ResetScrollPosition();
            }
        }
        #endregion

        #region 「Top100ランキング表示」に関する処理

        /// <summary>
        /// Clears the list and adds one ranking_list row per entry, in the order received. It
        /// switches to the given mode only after the rows exist, so an empty list still opens an
        /// empty panel.
        /// </summary>
        private void SetRankingList(List<Message.Param.EventRankInfo> rankingInfo, AppUIScrollViewController controller, Mode mode, NowMode teamOrGuild)
        {
            controller.RemoveAll();

            EventAllStarsSceneManager sceneManager = (EventAllStarsSceneManager)Parent;
            var srcObj = sceneManager.GetPrefabFromName("ranking_list");

            foreach (var item in rankingInfo)
            {
                var obj = controller.AddItem(srcObj);
                UILabel ranking = obj.FindChild("Label_Ranking").GetComponent<UILabel>();
                // Each label has localization turned off before its text is set, so the text
                // written here is what the row shows.
                NGUIExtensions.NoLocalize(ranking).text = GetText(TextId.EVENT_GVG_RANKING_TOP100_RANKING, new Dictionary<TextWildCard, string>() { { TextWildCard.NO, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(item.rank) } });

                UILabel ownerName = obj.FindChild("Label_Owner_Name").GetComponent<UILabel>();
                NGUIExtensions.NoLocalize(ownerName).text = item.name;

                // The name label gets a UITeamName or UIGuildName component set with the entry's
                // name and id, depending on whether the list holds teams or guilds.
                if (teamOrGuild == NowMode.Team)
                {
                    var uiTeamName = ownerName.gameObject.AddComponent<UITeamName>();
                    uiTeamName.Set(item.name, item.id, true);
                }
                else if (teamOrGuild == NowMode.Guild)
                {
                    var uiGuildName = ownerName.gameObject.AddComponent<UIGuildName>();
                    uiGuildName.Set(item.name, item.id, true);
                }

                UILabel point = obj.FindChild("Label_Pt").GetComponent<UILabel>();
                NGUIExtensions.NoLocalize(point).text = GetText(TextId.EVENT_GVG_RANKING_TOP100_POINT, new Dictionary<TextWildCard, string>() { { TextWildCard.POINT, item.point.ToString() } });

                // A row counts as the player's own when the entry id equals the teamId or guildId
                // in ApplicationModel. Such a row has its rank, name and point drawn in
                // UITeamName.colorOwnDefault, for guild lists as well.
                bool isOwn = false;
                if (teamOrGuild == NowMode.Team)
                {
                    isOwn = item.id == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
                }
                else if (teamOrGuild == NowMode.Guild)
                {
                    isOwn = item.id == MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId;
                }

                if (isOwn)
                {
                    ranking.color = UITeamName.colorOwnDefault;
                    ownerName.color = UITeamName.colorOwnDefault;
                    point.color = UITeamName.colorOwnDefault;
                }
            }

            controller.ResetScrollPosition();

            ChangeMode(mode);
        }

        /// <summary>
        /// Fetches or reuses the ranking response for the chosen side and fills the matching top
        /// list. The ChangeMode(Mode.Top) after SetRankingList returns at once, because
        /// SetRankingList has already switched to Top.
        /// </summary>
        private void SetTopRanking(NowMode mode)
        {
            // ギルドかパーソナルかによって取得内容が違う
            if (mode == NowMode.Guild)
            {
                RequestGetGvgGuildRanking(currentEventId, delegate (Message.GetGvgGuildRanking.Response res)
                {
                    SetRankingList(res.ranking, m_topGuildRewardScrollView, Mode.Top, NowMode.Guild);
                    ChangeMode(Mode.Top);
                });
            }
            else if (mode == NowMode.Team)
            {
                RequestGetGvgTeamRanking(currentEventId, delegate (Message.GetGvgTeamRanking.Response res)
                {
                    SetRankingList(res.ranking, m_topPersonalRewardScrollView, Mode.Top, NowMode.Team);
                    ChangeMode(Mode.Top);
                });
            }
        }

        #endregion

        #endregion

        #region 画面演出

        /// <summary>
        /// Does nothing when asked for the mode already shown, so repeated clicks on one side
        /// toggle replay no tween. Example: Now to Top plays the now close tween, then the top open
        /// tween, and leaves only the top toggle on.
        /// </summary>
        private void ChangeMode(Mode mode)
        {
            if (mode == m_mode)
            {
                return;
            }

            // All three toggles are cleared first, and only the new mode turns its own toggle back
            // on. Switching to None therefore leaves every side toggle off.
            m_nowButton.gameObject.GetComponent<UIToggle>().value = false;
            m_topButton.gameObject.GetComponent<UIToggle>().value = false;
            m_friendButton.gameObject.GetComponent<UIToggle>().value = false;

            switch (m_mode)
            {
                case Mode.Now:
                    // ウィンドウを閉じるアニメーション再生
                    m_rankingNowCloseTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
                    break;
                case Mode.Top:
                    // ウィンドウを閉じるアニメーション再生
                    m_rankingTopCloseTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
                    break;
                case Mode.Friends:
                    // ウィンドウを閉じるアニメーション再生
                    m_rankingFriendCloseTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);
                    break;
                default:
                    break;
            }

            // m_mode is updated between the two switches, so the close tween belongs to the old
            // mode and the open tween to the new one.
            m_mode = mode;

            switch (mode)
            {
                case Mode.Now:
                    // ウィンドウを開くアニメーション再生
                    m_rankingNowOpenTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

                    m_nowButton.gameObject.GetComponent<UIToggle>().value = true;
                    break;
                case Mode.Top:
                    // ウィンドウを開くアニメーション再生
                    m_rankingTopOpenTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

                    m_topButton.gameObject.GetComponent<UIToggle>().value = true;
                    break;
                case Mode.Friends:
                    // ウィンドウを開くアニメーション再生
                    m_rankingFriendOpenTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

                    m_friendButton.gameObject.GetComponent<UIToggle>().value = true;
                    break;
                default:
                    break;
            }
        }

        #endregion
    }

}

//-----ここまで-----
