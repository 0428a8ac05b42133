/*
 * Drives the top (main menu) screen. Start registers this worker for main-menu, hometown and
 * top-bar cues, waits for the hometown to be ready, adds a TopBar scene if none exists, then fades
 * in. Button cues go through lazily built tables to handlers; most add another scene and call
 * LeaveTopScreen, which compacts the top bar and stops the periodic event check. When certain
 * workers are removed, OnRemovedWorker calls BackTopWindow and then OnLoadedTopScreen, which runs
 * either the one-time after-login flow or the refresh used when returning from another screen.
 * Both flows fill the static serviceList with a batched request, and CoUpdateAll and
 * OpenInformationWebView read their responses from it. Refreshes are throttled by
 * lastCommunicationTime and skipUpdateSecond; a throttled refresh reuses the previous serviceList
 * responses.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Pennant;
using Zentenix.Quest;
using Zentenix.Define;
using GuideSequence = Zentenix.Define.TutorialScenario.GuideSequence;

namespace Zentenix {
	public partial class TopSceneWorker : SceneWorker, ICueReceiver<MainMenuCue>, ICueReceiver<HomeTownCue>, ICueReceiver<TopBarCue> {
		//=========================================================================
		//
		//  enum・定数
		//
		//=========================================================================
		private const int TeamColorDialogAnimation = 1;

		private const float ReturnMainMenuOpeningDuration = 1.0f;

		private const float LoginEventStartDuration = 0.5f;

		//=========================================================================
		//
		//  変数(インスペクタで設定)
		//
		//=========================================================================
		public GameObject teamColorChangeDialog;
		/// <summary>
		/// Seconds CoEventCheck waits before each poll; with the default of 30 a poll runs every 30
		/// seconds while the cycle is active.
		/// </summary>
		public int EventCheckCycleSecond = 30;
		/// <summary>
		/// Filled through SetData after login and in CoUpdateAll, updated from an Int32 EndContDown
		/// cue, and scrolled back to its start by OnClickEventEffect.
		/// </summary>
		public EventEffectPanel EffectPanel;

		//=========================================================================
		//
		//  変数(インスペクタで設定しない)
		//
		//=========================================================================
		private Cue.CallBackTable<MainMenuCue> callBackTableMain;
		/// <summary>
		/// Each dispatch table is built on the first cue of its stream and then reused for every
		/// later cue.
		/// </summary>
		private Cue.CallBackTable<HomeTownCue> callBackTableHomeTown;
		private Cue.CallBackTable<TopBarCue> callBackTableTopBar;
		/// <summary>
		/// Found in Start or set by OnAddedWorker. Many methods dereference it without a null
		/// check, so a TopBar worker must exist before those handlers run.
		/// </summary>
		private TopBarSceneWorker topBar;
		/// <summary>
		/// True when Start had to add the TopBar scene itself. In that case OnLoadedTopScreen runs
		/// from OnAddedWorker when the bar arrives, not from Start.
		/// </summary>
		private bool isTopBarOwner = false;

		/// <summary>
		/// Handle of the running CoEventCheck loop; null means no loop. StartEventCheckCycle starts
		/// a loop only while this is null. StopEventCheckCycle nulls it, and the loop checks for
		/// null after each request so it can end itself.
		/// </summary>
		private IEnumerator coEventCheckCycle;

		/// <summary>
		/// Chosen before a Pennant scene is added and read in OnAddedWorker when the
		/// PennantSceneWorker arrives, to choose which pennant view opens.
		/// </summary>
		private PennantSceneType pennantSceneType;

		/// <summary>
		/// Used only when pennantSceneType is ExcellentResult; copied into the pennant worker's
		/// excellentScore.infoType.
		/// </summary>
		private PlayerScoreType playerScoreType;

		/// <summary>
		/// Set from SceneManager lookups in CoInitViewWait or from OnAddedWorker. It stays null
		/// until a HomeTown worker exists.
		/// </summary>
		private HomeTownSceneWorker homeTown;
		private PennantSceneWorker pennant;

		/// <summary>
		/// Added in Awake; plays TeamColorDialogAnimation on teamColorChangeDialog when the team
		/// color has changed.
		/// </summary>
		private UIPlayTween playTween;
		/// <summary>
		/// Set when teamInfo.isChangedColor is non-zero. While it is true, the color dialog is
		/// played instead of the event check cycle; OnClickTeamColorDialogCloseButton clears it and
		/// starts the cycle.
		/// </summary>
		private bool isChangedTeamColor;
		/// <summary>
		/// Whether the menu opening animation has played. While it is false,
		/// CoUpdateUserStatusFromOtherScreen posts OpeningStart and waits for it. LeaveTopScreen
		/// with animation and Start reset it.
		/// </summary>
		private bool isDisplayMainMenu;
		/// <summary>
		/// Set when a side-bar entry opens another screen. While it is set, the side-bar Close
		/// action is ignored. BackTopWindow and NewsPanelClose clear it.
		/// </summary>
		private bool sideBarTransition;

		/// <summary>
		/// Set by CoUpdateUserStatusFromOtherScreen so that CoUpdateUserStatus switches the BGM to
		/// the top scene and waits for it to load; cleared at the end of CoUpdateUserStatus.
		/// </summary>
		private bool isFromOtherScreen = false;

		/// <summary>
		/// Set when the tutorial worker is removed. IsEventIgnoreByTutorial reads it so the next
		/// ImportUpdateUserStatus keeps the old eventGroupInfo. CoUpdateAll clears it once it
		/// passes the stopped-cycle check.
		/// </summary>
		private bool isAfterTutorialFinish = false;

		/// <summary>
		/// Success players that can be shown in rotation, rebuilt by the CoLoadSuccessPlayersImage
		/// variants; entries whose player spec is missing are left out.
		/// </summary>
		private List<MainMenuCue.SuccessPlayerParam> SuccessPlayers = new List<MainMenuCue.SuccessPlayerParam>();
		/// <summary>
		/// CountDownTimer on the same GameObject that drives the 10-second success-player rotation.
		/// RoutineUpdateSuccessPlayer fetches it again if it is missing.
		/// </summary>
		private CountDownTimer SucessPlayerTimer;

		/// <summary>
		/// None while a web-code dialog is waiting for input. OnClickDialogButton stores the
		/// pressed button, and the web-code coroutines poll this field until it changes.
		/// </summary>
		private SystemDialogManager.Button clickDialogButton;

		private bool isInitComplete = false;

		/// <summary>
		/// Static, so it keeps its value across TopSceneWorker instances. When true, the next
		/// non-throttled CoUpdateUserStatus adds GetSuccessPlayers to its batch and clears the
		/// flag.
		/// </summary>
		private static bool isNeededUpdatePlayers = false;

		// UpdateUserStatus呼び出しを間引く
		private static float lastCommunicationTime = 0;

		/// <summary>
		/// The last batched request list, shared by the login flow, CoUpdateUserStatus, CoUpdateAll
		/// and OpenInformationWebView. A throttled refresh reads its stale responses instead of
		/// sending a new request.
		/// </summary>
		private static ProtocolServiceList serviceList = null;
		/// <summary>
		/// True for the current CoUpdateUserStatus run when it was throttled. It makes
		/// IsEventIgnore return true and skips the server-time update, the tournament check and the
		/// color-change detection.
		/// </summary>
		private bool isSkipUpdate = false;
		/// <summary>
		/// Taken from updateUserStatus.updateInterval; 0 turns throttling off. Example: interval
		/// 60, last call at 100 s, now 130 s gives 30 &lt; 60, so the refresh is skipped.
		/// </summary>
		private static int skipUpdateSecond = 0;

		/// <summary>
		/// Static. Once true, GetInformationURL is no longer added to batches and
		/// OpenInformationWebView returns at once. In the tutorial the login flow sets it true
		/// beforehand.
		/// </summary>
		private static bool isWebViewOpened = false;

		/// <summary>
		/// Local position that moves this worker's Root out of view when the screen switches to the
		/// hometown UI.
		/// </summary>
		private Vector3 slidePos = new Vector3(-1000.0f, 0);
		/// <summary>
		/// Index of the success player shown last; SelectRamdomSuccessPlayer tries to avoid picking
		/// it again.
		/// </summary>
		private int SuccessPlayerIndex = 0;

		/// <summary>
		/// While true, OnRemovedWorker does nothing. This keeps workers removed during a hometown
		/// switch from routing back to the top screen.
		/// </summary>
		private bool isNotActionRemovedWorker = false;

		/// <summary>
		/// Built on the first function-button cue and reused afterwards.
		/// </summary>
		private ActionSelector<MainMenuCue.FuncButtonId> actionSelector;
		private ActionSelector<MainMenuCue.SideBarButtonId> actionSelectorSideBar;

		/// <summary>
		/// Set when a function-button cue arrives and cleared each time a worker is added.
		/// </summary>
		private bool isCall = false;
		/// <summary>
		/// True after the news panel has been posted. While it is set, removing an EventPlayer
		/// worker does not return to the top screen.
		/// </summary>
		private bool openNews = false;
		/// <summary>
		/// Filled by GetTournamentEvent on a zero status; ShowTournamentEvent stops when it is null
		/// or empty.
		/// </summary>
		private List<Zentenix.ProtocolService.Param.TournamentEventInfo> eventInfoList;
		public GameObject simpleEventPlayer;
		public GameObject eventPlayerParent;
		private bool entryBegin = false;

		/// <summary>
		/// The banner list last sent to the top bar; IsChangeBannerInfo compares against it to
		/// avoid resending unchanged banners.
		/// </summary>
		private List<Zentenix.ProtocolService.Param.BannerInfo> currentBannerInfos = null;

		//=========================================================================
		//
		//  メソッド
		//
		//=========================================================================
		public TopSceneWorker()
			: base() {
		}

		/// <summary>
		/// Runs the base Awake first, then adds the tween component, caches the timer and sets the
		/// official-web label text for the platform.
		/// </summary>
		public override void Awake() {
			base.Awake();
			// With includeChildren set, the tween also drives tweens on the target's children, so
			// the whole color dialog animates.
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.includeChildren = true;
			SucessPlayerTimer = GetComponent<CountDownTimer>();

			// If the label path or its UILabel is missing, the label keeps its existing text.
			GameObject obj = Root.gameObject.FindChildPath("Panel_Menu_New/Button_Official_Web/Label");
			if (obj != null) {
				UILabel lbl = obj.GetComponent<UILabel>();
				if (lbl != null) if(SystemSetting.IsAppleVersion) {
						lbl.text = GetText(TextId.MAIN_OFFICIAL_WEB_APPLE);
				} else {
						lbl.text = GetText(TextId.MAIN_OFFICIAL_WEB);
				}
			}
		}

		// Use this for initialization
		IEnumerator Start() {
			// Registration comes before any wait so that cues posted while loading still reach the
			// handlers.
			AddCueReceiver(Cue.Stream.MainMenu, this);
			AddCueReceiver(Cue.Stream.HomeTown, this);
			AddCueReceiver(Cue.Stream.TopBar, this);

			// In preview, wait for data and quick login, and create a HomeTown scene if no worker
			// has been recorded. homeTown is only set by OnAddedWorker or CoInitViewWait.
			if (isPreview) {
				while (!ApplicationCore.dataReady) yield return null;
				while (QuickLoginTask.IsWorking) yield return null;
				// ホームタウンがない場合はプレビューのために一時的に作る
				if (homeTown == null) {
					SceneManager.AddScene(ScenePattern.HomeTown);
				}
			}

			// First lookup before initialization. It is repeated after CoInitViewWait because a
			// bar may have been added in the meantime.
			topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			yield return WaitForLoadAsset();
			// Activate the town root and camera so the town is drawn behind the menu.
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(true));
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(true));

			// Returns at once when the hometown is already ready; otherwise it fades out, requests
			// user status and waits for the hometown.
			yield return StartCoroutine(CoInitViewWait());

			topBar = SceneManager.FindWorker<TopBarSceneWorker>();

			// No bar exists, so add one and mark this worker as its owner; OnAddedWorker then sets
			// topBar and calls OnLoadedTopScreen.
			if (topBar == null) {
				SceneManager.AddScene(ScenePattern.TopBar);
				isTopBarOwner = true;
			}

			// Reported by GetInitComplete; set before the fade-in, once the hometown and top bar
			// are in place.
			isInitComplete = true;

			yield return WaitForLoadAsset();
			// OpeningReady is posted before the fade-in so the menu is in its start pose when it
			// becomes visible.
			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.OpeningReady));
			yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeIn(0.4f));

			// Forces the first refresh to play OpeningStart and to fetch success players.
			isDisplayMainMenu = false;
			isNeededUpdatePlayers = true;

			// When this worker added the bar, OnAddedWorker already called OnLoadedTopScreen, so
			// it runs here only for a bar that already existed.
			if (topBar != null && !isTopBarOwner) {
				OnLoadedTopScreen();
			}

			if (topBar != null) {
				topBar.HelpButton.SetSceneId(UnifiedUrl.Id.COMMON_006);
			}

			// ログイン後の特別処理中でなければニュースを更新
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsUpdateBanner &&
				!MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin) {
				// Outside the after-login special handling, refresh news with the first stored
				// flow text, or with no payload when none is stored.
				List<FlowTextInfo> flowText = MonoBehaviourSingleton<ApplicationModel>.Instance.flowTextInfoList;
				if (flowText != null && flowText.Count > 0) {
					PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateNews).With(flowText[0]));
				}
				else {
					PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateNews));
				}
			}

			// Returning from team organization also requests a success-player refresh.
			ScenePattern fromScene = SceneManager.GetSceneCaller(ScenePattern.Top);
			if (fromScene == ScenePattern.TeamOrganization) {
				isNeededUpdatePlayers = true;
			}
		}

		/// <summary>
		/// Unregisters from every cue stream and clears the removed-worker suppression flag.
		/// </summary>
		public override void OnDestroy() {
			base.OnDestroy();
			RemoveCueReceiver(this);
			isNotActionRemovedWorker = false;
		}

		/// <summary>
		/// Blocks until the hometown is ready, hiding the top bar and showing tips meanwhile. When
		/// the hometown is already ready it ends at once, and action is not called.
		/// </summary>
		public IEnumerator CoInitViewWait(Action action = null, bool isGotoHomeTown = false) {
			if(homeTown == null){
				homeTown = SceneManager.FindWorker<HomeTownSceneWorker>();
			}
			
			if (HomeTownSceneWorker.isHomeTownReady) {
				yield break;
			}

			// Moves the top bar far off screen while loading; it is restored to zero at the end.
			WindowManager.ChangeTopBarPosition(new Vector3(0, 10000));
			yield return StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeOut(0.4f));

			// コストマイ画像取得のため、ホームタウンの表示を待つ
			bool finishedUpdateRequest = false;
			// The callback only flips a local flag; the loop below polls it so the coroutine
			// resumes after the request completes.
			HomeTownSceneWorker.RequestGetUpdateUserStatus(delegate { finishedUpdateRequest = true; }, true);
			while (!finishedUpdateRequest) {
				yield return null;
			}

			//ホームタウン(再読み込み時の処理)
			if (!isPreview && homeTown == null) {
				SceneManager.AddScene(ScenePattern.HomeTown);
			}

			ProgressHelper.BeginTips();

			while (!HomeTownSceneWorker.isHomeTownReady) {
				yield return null;
			}

			// With isGotoHomeTown, wait until OnAddedWorker records the HomeTown worker, then
			// switch to the hometown UI scene.
			if (isGotoHomeTown) {
				while (homeTown == null) {
					yield return null;
				}

				SceneManager.ChangeScene(ScenePattern.HomeTown_UI);
			}

			// Holds the tips for one extra second after the hometown reports ready.
			yield return new WaitForSeconds(1);

			ProgressHelper.EndTips();

			WindowManager.ChangeTopBarPosition(Vector3.zero);

			if (action != null) {
				action();
			}
		}

		/// <summary>
		/// Lets other code poll whether Start has finished setting up the hometown and the top bar.
		/// </summary>
		public bool GetInitComplete() {
			return isInitComplete;
		}

		//=========================================================================
		//
		//  cue関係
		//

		/// <summary>
		/// mainmenuCueを受け取った時に呼ばれます。
		/// </summary>
		/// <param name="cue"></param>
		public void OnReceivedCue(MainMenuCue cue) {
			(callBackTableMain ?? (callBackTableMain = new Cue.CallBackTable<MainMenuCue>() {
				{ MainMenuCue.Id.FuncButton, OnReceivedCue_FuncButton },
				{ MainMenuCue.Id.SideBarButton, OnReceivedCue_SideBarButton },
				{ MainMenuCue.Id.EndContDown, OnReceivedCue_EndCountDown },
				{ MainMenuCue.Id.DetectedLogout, OnReceivedCue_DetectedLogout },
				{ MainMenuCue.Id.PennantNewsLinq, OnReceivedCue_PennantNewsLinq },
				{ MainMenuCue.Id.NewsPanelClose, OnReceivedCue_NewsPanelClose },
				{ MainMenuCue.Id.LeaveTopScreen, OnReceivedCue_LeaveTopScreen },
				{ MainMenuCue.Id.BackTopScreen, OnReceivedCue_BackTopScreen },
				{ MainMenuCue.Id.OptionClose, OnReceivedCue_OptionClose },
			})).Execute(cue);
		}


		/// <summary>
		/// HomeTownCueを受け取った時に呼ばれます。
		/// </summary>
		/// <param name="cue"></param>
		public void OnReceivedCue(HomeTownCue cue) {
			(callBackTableHomeTown ?? (callBackTableHomeTown = new Cue.CallBackTable<HomeTownCue>() {
				{ HomeTownCue.Id.UpdateHomeTownInfo, OnReceivedCue_UpdateHomeTownInfo }
			})).Execute(cue);
		}

		/// <summary>
		/// TopBarCueを受け取った時に呼ばれます。
		/// </summary>
		/// <param name="cue"></param>
		public void OnReceivedCue(TopBarCue cue) {
			(callBackTableTopBar ?? (callBackTableTopBar = new Cue.CallBackTable<TopBarCue>() {
				{ TopBarCue.Id.OpenedTsukuDama, OnReceivedCue_OpenedTsukuDama },
				{ TopBarCue.Id.ClosedTsukuDama, OnReceivedCue_ClosedTsukuDama },
			})).Execute(cue);
		}

		/// <summary>
		/// Dispatches a function-button cue whose parameter is a boxed int holding a FuncButtonId.
		/// </summary>
		private void OnReceivedCue_FuncButton(MainMenuCue cue) {
			isCall = true;
			// Built once on the first button press; every entry maps an id to a handler that opens
			// its feature.
			actionSelector = actionSelector ?? new ActionSelector<MainMenuCue.FuncButtonId>() {
				{ MainMenuCue.FuncButtonId.Scout, OnClickScout },
				{ MainMenuCue.FuncButtonId.OrderChange, OnClickTeamOrganization },
				{ MainMenuCue.FuncButtonId.HomeTown, OnClickHomeTown },
				{ MainMenuCue.FuncButtonId.Shop, OnClickShop },
				{ MainMenuCue.FuncButtonId.ExciteMatch, OnClickExciteMatch },
				{ MainMenuCue.FuncButtonId.YpScout, OnClickYpScout },
				{ MainMenuCue.FuncButtonId.Skill, OnClickSkillSetting },
				{ MainMenuCue.FuncButtonId.Traning, OnClickTraining },
				{ MainMenuCue.FuncButtonId.StudyAbroad, OnClickStudyAbroad },
				{ MainMenuCue.FuncButtonId.Support, OnClickSupportCenter },
				{ MainMenuCue.FuncButtonId.Original, OnClickOriginalPlayer },
				{ MainMenuCue.FuncButtonId.Contract, OnClickExtendContract },
				{ MainMenuCue.FuncButtonId.FanClub, OnClickFanClub },
				{ MainMenuCue.FuncButtonId.FreeAgent, OnClickFreeAgent },
				{ MainMenuCue.FuncButtonId.Revival, OnClickRevival },
				{ MainMenuCue.FuncButtonId.EventEffect, OnClickEventEffect },
				{ MainMenuCue.FuncButtonId.Pennant, OnClickPennantSchedule },
				{ MainMenuCue.FuncButtonId.Present, OnClickPresent },
				{ MainMenuCue.FuncButtonId.QuestDaily, OnClickQuestDaily },
				{ MainMenuCue.FuncButtonId.PowerUp, OnFuncButtonPowerUp },
				{ MainMenuCue.FuncButtonId.PowerUpClose, OnFuncButtonPowerUpClose },
				{ MainMenuCue.FuncButtonId.DreamScout, OnClickDreamScout },
				{ MainMenuCue.FuncButtonId.OwnerGuild, OnClickOwnerGuild },
				{ MainMenuCue.FuncButtonId.Torunament, OnClickTournament },
				{ MainMenuCue.FuncButtonId.PennantMedal, OnClickPennantMedal },
			};
			// The parameter is unboxed as int and then cast, so the cue must carry an int or an
			// enum with an int underlying type.
			MainMenuCue.FuncButtonId buttonId = (MainMenuCue.FuncButtonId)(int)cue.parameter;
			// The hometown button keeps the removed-worker handling out of the way, so other
			// workers closing during the switch do not send the screen back to the top.
			// The flag is cleared once the switch is done.
			if (buttonId == MainMenuCue.FuncButtonId.HomeTown) {
				isNotActionRemovedWorker = true;
				// The town root and camera are activated before switching, so the hometown is
				// drawn during the transition.
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(true));
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(true));
				// With no hometown loaded yet, CoOnClickHomeTown loads it first and clears
				// isNotActionRemovedWorker at its end. It runs on the ApplicationCore singleton
				// through WindowManager.CoActionWaitAtChips.
				if (homeTown == null && !HomeTownSceneWorker.isHomeTownReady) {
					MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(WindowManager.CoActionWaitAtChips(CoOnClickHomeTown(), null));
				} else {
					// The hometown is already available, so the switch is immediate and
					// suppression can be lifted right after it.
					OnClickHomeTown();
					isNotActionRemovedWorker = false;
				}
				// The hometown button always returns here; its actionSelector entry is not reached
				// from this method.
				return;
			}
			actionSelector.Execute(buttonId);
		}

		/// <summary>
		/// Opens the pennant view that fits a tapped news item; non-news items open the other
		/// team's owner information.
		/// </summary>
		private void OnReceivedCue_PennantNewsLinq(MainMenuCue cue) {
			var param = (MainMenuCue.NewsLinqParam)cue.parameter;
			if (param.newsType == MainMenuCue.NewsType.News) {
				// パラメータで画面分岐
				DateTime gameDateTime = DateTime.ParseExact(param.newsInfo.gameDateTime, "yyyy-MM-dd HH:mm:ss", null);
				int _pennantDay = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay;
				// The teamInfo value read above is replaced. The day becomes DayOfWeek plus one,
				// so Sunday gives 1 and Saturday gives 7.
				_pennantDay = (int)gameDateTime.DayOfWeek + 1;

				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPennantNewsSpec(param.newsInfo.newsId);
				// A Transition value with no case adds no scene, but LeaveTopScreen still runs
				// below.
				switch (spec.Transition) {
				case (int)Define.Pennant_news.Transition.PO_PLAYER: // 野手優秀成績
					pennantSceneType = PennantSceneType.ExcellentResult;
					playerScoreType = PlayerScoreType.Fielder;
					SceneManager.AddScene(ScenePattern.Pennant_New);
					break;
				case (int)Define.Pennant_news.Transition.PO_PITCHER: // 投手優秀成績
					pennantSceneType = PennantSceneType.ExcellentResult;
					playerScoreType = PlayerScoreType.Pitcher;
					SceneManager.AddScene(ScenePattern.Pennant_New);
					break;
				case (int)Define.Pennant_news.Transition.PO_RANKING: // リーグ順位
					pennantSceneType = PennantSceneType.Ranking;
					// For GameType 2 the ranking opens with day 3 fixed; otherwise it uses the day
					// derived from the news date.
					if (spec.GameType == 2) {
						SceneManager.AddScene(ScenePattern.Pennant_New, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.currentGameType, 3);
					} else {
						SceneManager.AddScene(ScenePattern.Pennant_New, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.currentGameType, _pennantDay);
					}
					break;
				case (int)Define.Pennant_news.Transition.PO_SCHEDULE: // スケジュール
					pennantSceneType = PennantSceneType.Schedule;
					// Schedule targets are fixed per GameType: 5 gives (2, 7), 3 gives (1, 7), 2
					// gives day 3, and any other type uses the derived day.
					if (spec.GameType == 5) {
						SceneManager.AddScene(ScenePattern.Pennant_New, 2, 7);
					} else if (spec.GameType == 3) {
						SceneManager.AddScene(ScenePattern.Pennant_New, 1, 7);
					} else if (spec.GameType == 2) {
						SceneManager.AddScene(ScenePattern.Pennant_New, ScenePattern.ApplicationCore, 3);
					} else
						SceneManager.AddScene(ScenePattern.Pennant_New, ScenePattern.ApplicationCore, _pennantDay);
					break;
				}

				LeaveTopScreen();
			} else {
				Debug.Log("click!!");
				// wildCards must hold at least one entry, or indexing element 0 throws.
				SceneManager.AddScene(ScenePattern.OwnerInformationTeamOther, param.newsInfo.wildCards[0].paramId);
			}
			// Cleared so that later EventPlayer removals route back to the top again.
			openNews = false;
		}

		/// <summary>
		/// Side-bar actions; most of them open another screen and set sideBarTransition so a late
		/// Close does not reset the bar.
		/// </summary>
		private void OnReceivedCue_SideBarButton(MainMenuCue cue) {

			(actionSelectorSideBar ?? (actionSelectorSideBar = new ActionSelector<MainMenuCue.SideBarButtonId>() {
			{ MainMenuCue.SideBarButtonId.Open, ()=>{ 
				// Opening the side bar switches the bar to CompactHomeTown and pauses polling.
				topBar.ChangeMode(TopBarSceneWorker.Mode.CompactHomeTown, false);
				StopEventCheckCycle();
			} },
			{ MainMenuCue.SideBarButtonId.Close, ()=>{
					// Once an entry has started a transition, Close is ignored until BackTopWindow
					// or NewsPanelClose clears the flag.
					if (sideBarTransition) return;
					topBar.ChangeMode(TopBarSceneWorker.Mode.Main, false);
					StartEventCheckCycle();
			} }, 
			{ MainMenuCue.SideBarButtonId.Option, ()=>{
					// The top bar opens the config screen; OnReceivedCue_OptionClose restores the
					// main bar afterwards.
					PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.Config));
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.ReturnTitle, ()=>{
					StopEventCheckCycle();
					PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.Logout));
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.QuestAchievement, ()=>{
					OnClickQuestAchievements();
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.ClubInfo, ()=>{
					OnClickOwnerInformation();
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.EventLog, ()=>{
					StopEventCheckCycle();
					OnClickEventLog();
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.News, ()=>{
					StartCoroutine(OnClickNews());
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.Friend, ()=>{
					OnClickFriend();
					sideBarTransition = true;
			} }, 
			{ MainMenuCue.SideBarButtonId.OffcialWeb, ()=>{

				// On the Apple build only a dialog is shown and sideBarTransition stays unset, so
				// Close still works.
				if(SystemSetting.IsAppleVersion) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					  GetText(TextId.MAIN_ERROR_TO_WEBSITE_TITLE),
					  GetText(TextId.MAIN_ERROR_TO_WEBSITE_TEXT),
					  GetText(TextId.COMM_CLOSE),
					  null);
				} else if(SystemSetting.IsChiebukuroActive || SystemSetting.IsBulletinBoardActive ) {
					sideBarTransition = true;
					SceneManager.AddScene(ScenePattern.Information);
				} else { 
					sideBarTransition = true;
					WebViewHelper.Open(UnifiedUrl.Id.COMMON_002);
				}
			} }, 
			{ MainMenuCue.SideBarButtonId.ItemInventory, ()=>{ 
					OnClickItemInventory();
					sideBarTransition = true;
	} },
			})).Execute((MainMenuCue.SideBarButtonId)cue.parameter);
		}

		/// <summary>
		/// On logout detection, polling, the success-player rotation and town movement all stop.
		/// </summary>
		private void OnReceivedCue_DetectedLogout(MainMenuCue cue) {
			StopEventCheckCycle();
		}

		private void OnReceivedCue_UpdateHomeTownInfo(HomeTownCue cue) {
			UpdateMainMenu();
		}

		/// <summary>
		/// A missing or non-Int32 parameter is ignored; otherwise the value is passed to the effect
		/// panel.
		/// </summary>
		private void OnReceivedCue_EndCountDown(MainMenuCue cue) {
			if(cue.parameter == null || !(cue.parameter is Int32)) {
				return;
			}
			EffectPanel.UpdatePanel((Int32)cue.parameter);
		}

		/// <summary>
		/// Closing news clears both flags and reruns the top-screen load, which refreshes the
		/// status.
		/// </summary>
		private void OnReceivedCue_NewsPanelClose(MainMenuCue cue) {
			sideBarTransition = false;
			openNews = false;
			OnLoadedTopScreen();
		}

		private void OnReceivedCue_LeaveTopScreen(MainMenuCue cue) {
			LeaveTopScreen();
		}

		private void OnReceivedCue_BackTopScreen(MainMenuCue cue) {

			BackTopWindow(null);
		}

		/// <summary>
		/// Restores the main bar mode and restarts polling after the option screen closes.
		/// </summary>
		private void OnReceivedCue_OptionClose(MainMenuCue cue) {
			topBar.ChangeMode(TopBarSceneWorker.Mode.Main, false);
			StartEventCheckCycle();
		}

		private void OnFuncButtonPowerUp() {
			// 総合システム強化ダイアログが出ている時は出現演出を鳴らさない
			SubMenuScrollView.IsOpenScrollView = true;

			// The power-up dialog pauses polling and rotation; OnFuncButtonPowerUpClose restarts
			// both.
			StopEventCheckCycle();
		}

		private void OnFuncButtonPowerUpClose() {
			// 総合システム強化ダイアログが閉じられたら出現演出を鳴らすように戻す
			SubMenuScrollView.IsOpenScrollView = false;
			StartEventCheckCycle();
		}

		/// <summary>
		/// Ydsc014bn
		/// </summary>
		private void OnClickDreamScout() {
			// Plays the click sound, opens the dream scout scene and leaves the top screen with
			// the opening animation queued.
			SeHandler.Play(SystemSeID.Click);
			SceneManager.AddScene(ScenePattern.DreamScout);
			LeaveTopScreen();
		}

		/// <summary>
		/// Opens the guild. When function control marks the guild as Web, only a dialog offering
		/// the external page is shown.
		/// </summary>
		private void OnClickOwnerGuild() {
			// ファンクションコントロールでWeb指定の場合はWebへ遷移
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.Guild )== FunctionControl.Controlstate.Web ) {
				string strDialogTitle = GetText(TextId.COMM_CONFIRM);
				string strDialogMessage = GetText(TextId.GUILD_PREPARATION_DIALOG);
				string strDialogButtonGoWeb = GetText(TextId.COMM_GO_WEB);
				string strDialogButtonClose = GetText(TextId.COMM_CLOSE);
				
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
					strDialogTitle,
					strDialogMessage,
					strDialogButtonGoWeb,
					strDialogButtonClose,
					delegate (SystemDialogManager.Button button) {
					
						// Only the Left button (go to web) opens the URL; a null URL does nothing.
						if(button == SystemDialogManager.Button.Left) {
							string StrDetailUrl = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlUrl( FunctionControl.Functiontype.Guild );
							if( StrDetailUrl != null ) {
								WebViewHelper.Open( StrDetailUrl, true );
							}
						}
					}
				);

				return;
			}

			// With no AppUISystem, nothing happens and no input guard is set.
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if( appUISystem != null ) {
				// Input stays blocked until OnInitializedOwnerGuild lifts the guard.
				WindowManager.InputGuard( true );

				OwnerGuildSceneManager newScene = OwnerGuildSceneManager.CreateSceneManager( null );
				appUISystem.AddUIScene( newScene );
				newScene.onInitialized += OnInitializedOwnerGuild;
				newScene.onClosed += OnClosedOwnerGuild;
				newScene.onClosedAndGoToExciteMatch += OnClosedOwnerGuildAndGoToExciteMatch;
				newScene.onClosedAndGoToEventAllStars += OnClosedOwnerGuildAndGoToEventAllStars;
			}
		}

		/// <summary>
		/// Passes each tournament banner's transition2 as a scene parameter; with no banners a
		/// single 0 is passed, so the array is never empty.
		/// </summary>
		private void OnClickTournament() {
			int i = MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentBannarInfoList.Count;
			// Example: 0 banners give [0]; 2 banners give [b0.transition2, b1.transition2].
			object[] _params = new object[Math.Max(i,1)];
			if(i == 0) {
				_params[0] = 0;
			}
			for(int j =0; j < MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentBannarInfoList.Count;j++) {
				_params[j] = MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentBannarInfoList[
				j].transition2;
			}
			SceneManager.AddScene(ScenePattern.Tournament, CommonDefine.Transition.TOURNAMENT, _params);
			LeaveTopScreen();
			// Also tells the menu to close the power-up menu.
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.ClosePowerUpMenu));
		}

		/// <summary>
		/// Lifts the input guard, starts the guild scene with the stored guild id, and leaves the
		/// top screen if a TopSceneWorker exists.
		/// </summary>
		private void OnInitializedOwnerGuild( object sender, object args ) {
			WindowManager.InputGuard( false );

			OwnerGuildSceneManager newScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<OwnerGuildSceneManager>();
			newScene.Start( MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId, false );

			// This local looks up a TopSceneWorker and hides the topBar field for the rest of the
			// method.
			TopSceneWorker topBar = SceneManager.FindWorker< TopSceneWorker >();
			if( topBar != null ) {
				LeaveTopScreen();
			}
		}

		/// <summary>
		/// If no top worker remains, the Top scene is rebuilt; otherwise the existing one is
		/// restored through BackTopWindow.
		/// </summary>
		private void OnClosedOwnerGuild( object sender, object args ) {
			TopSceneWorker top = SceneManager.FindWorker<TopSceneWorker>();

			if(top == null) {
				SceneManager.ChangeScene( ScenePattern.Top );
			}
			else {
				BackTopWindow(null);
			}
		}

		private void OnClosedOwnerGuildAndGoToExciteMatch( object sender, object args ) {
			QuestDefines.GotoQuestLinkScene( CommonDefine.QuestLink.ExciteMatch );
		}

		/// <summary>
		/// Opens the all-stars UI scene after the guild closes and wires its start, back and jump
		/// events.
		/// </summary>
		private void OnClosedOwnerGuildAndGoToEventAllStars( object sender, object args ) {
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if( appUISystem != null ) {
				EventAllStarsSceneManager newScene = EventAllStarsSceneManager.CreateSceneManager( null );
				appUISystem.AddUIScene( newScene );
				newScene.onInitialized += OnInitializedEventAllStars;
				newScene.onBackToMain += OnBackToMainEventAllStars;
				newScene.onGotoAnotherScene += OnGoToAnotherScene;
			}
		}

		private void OnInitializedEventAllStars( object sender, object args ) {
			EventAllStarsSceneManager newScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<EventAllStarsSceneManager>();
			newScene.Start();
		}

		/// <summary>
		/// Returns to the top in the same way as closing the guild.
		/// </summary>
		private void OnBackToMainEventAllStars( object sender, object args ) {
			TopSceneWorker top = SceneManager.FindWorker<TopSceneWorker>();

			if( top == null ) {
				SceneManager.ChangeScene( ScenePattern.Top );
			}
			else {
				BackTopWindow(null);
			}
		}

		/// <summary>
		/// args carries a boxed int QuestLink. OwnerGuild reopens the guild UI here; other links go
		/// through GotoQuestLinkScene.
		/// </summary>
		private void OnGoToAnotherScene( object sender, object args ) {
			// OG に繋いでいるイベントログが同じなので、param を見て判定
			if( (CommonDefine.QuestLink)(int)args == CommonDefine.QuestLink.OwnerGuild ) {
				OnClickOwnerGuild();
			}
			else {
				QuestDefines.GotoQuestLinkScene( (CommonDefine.QuestLink)(int)args );
			}
		}

		/// <summary>
		/// Opens the medal UI scene, pauses polling and hides the banner until ClosePennantMedal.
		/// </summary>
		private void OnClickPennantMedal() {
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if( appUISystem != null ) {
				PennantMedalSceneManager nextScene = PennantMedalSceneManager.CreateSceneManager( null );
				appUISystem.AddUIScene( nextScene );
				nextScene.closeHandler += ClosePennantMedal;
				StopEventCheckCycle();
				PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.BannerHide));
			}
		}

		/// <summary>
		/// Restores the banner and polling; non-null args open the shop at medal exchange and leave
		/// the top screen.
		/// </summary>
		private void ClosePennantMedal(object sender, object args) {
			PostCue(new TopBarCue(Cue.Category.UI, TopBarCue.Id.BannerShow));

			StartEventCheckCycle();

			if(args != null) {
				SceneManager.AddScene(ScenePattern.Shop,CommonDefine.Transition.MEDALCHANGE);
				LeaveTopScreen();
			}

		}

		/// <summary>
		/// While the TsukuDama view is open, polling pauses; closing it resumes polling.
		/// </summary>
		private void OnReceivedCue_OpenedTsukuDama(TopBarCue cue) {
			StopEventCheckCycle();
		}

		private void OnReceivedCue_ClosedTsukuDama(TopBarCue cue) {
			StartEventCheckCycle();
		}

		//=========================================================================
		//
		//  シーン遷移待ち
		//

		public override void OnAddedWorker(SceneWorker addedWorker) {
			// Records the newly added workers this screen depends on; a TopBar arrival also starts
			// the top-screen load.
			base.OnAddedWorker(addedWorker);

			//======================================
			//ワーカー追加

			if (addedWorker is TopBarSceneWorker) {
				topBar = addedWorker as TopBarSceneWorker;
				OnLoadedTopScreen();
			} else if (addedWorker is HomeTownSceneWorker) {
				homeTown = addedWorker as HomeTownSceneWorker;
			} else if (addedWorker is PennantSceneWorker) {
				// The pennant worker opens the view chosen earlier in pennantSceneType; the score
				// type is applied only for ExcellentResult.
				pennant = addedWorker as PennantSceneWorker;
				if (pennantSceneType == PennantSceneType.ExcellentResult) {
					pennant.excellentScore.infoType = playerScoreType;
				}
				StartCoroutine(pennant.OpenPennantScene(pennantSceneType));
			}

			isCall = false;
		}

		/// <summary>
		/// Decides which removed workers send the screen back to the top; nothing happens while a
		/// hometown switch suppresses it.
		/// </summary>
		public override void OnRemovedWorker(SceneWorker removedWorker) {
			base.OnRemovedWorker(removedWorker);
			if (isNotActionRemovedWorker) return;

			// EventPlayer counts only when news is not open, EventLog only when no EventPlayer
			// remains, and Result only during the tutorial.
			if (removedWorker is TeamOrganizationSceneWorker || removedWorker is LogoutSceneWorker ||
				(removedWorker is EventPlayerSceneWorker && !openNews) ||
				(removedWorker is EventLogSceneWorker && !SceneManager.FindWorker<EventPlayerSceneWorker>()) ||
				(removedWorker is TutorialSceneWorker) ||
				(removedWorker is FriendSceneWorker) ||//フレンド画面の場合もトップに戻る
				(removedWorker is InformationSceneWorker) ||//パートナーサイト画面の場合もトップに戻る
				(removedWorker is OptionSceneWorker) ||
				(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial &&
					removedWorker is ResultSceneWorker)
				) {

				BackTopWindow(removedWorker);
			}
		}

		/// <summary>
		/// Restores the top screen after another screen closes. removedWorker may be null, as it is
		/// from the guild and all-stars callbacks.
		/// </summary>
		public void BackTopWindow(SceneWorker removedWorker) {
			// A Friend screen closed while a training camp worker exists does not return to the
			// top.
			if (removedWorker is FriendSceneWorker) {
				EventTrainingCampSceneWorker trainingCamp = SceneManager.FindWorker<EventTrainingCampSceneWorker>();
				if (trainingCamp != null) return;
			}

			if (topBar != null) {
				topBar.HelpButton.SetSceneId(UnifiedUrl.Id.COMMON_006);
			}

			openNews = false;

			// [ATTENTION]新シーンからの戻りかどうか
			if (removedWorker is TeamOrganizationSceneWorker) {
				TeamOrganizationSceneWorker teamOrganization = removedWorker as TeamOrganizationSceneWorker;
				if (teamOrganization.Team.CurrentTeam != TeamOrganizationSceneWorker.TeamNumber.One)
					return;
				isNeededUpdatePlayers = true;
			} else if (removedWorker is TutorialSceneWorker) {
				PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.OpeningReady));
				isDisplayMainMenu = false;
				isNeededUpdatePlayers = true;
				lastCommunicationTime = 0f;
				isAfterTutorialFinish = true;
			}

			// With the hometown UI open, nothing more is done. Otherwise an unseen game forces a
			// player refresh, and the throttle is reset.
			if (removedWorker is EventPlayerSceneWorker) {
				HomeTownUISceneWorker homeTownPanel = SceneManager.FindWorker<HomeTownUISceneWorker>();
				if(homeTownPanel)return;
				EventPlayerSceneWorker eventplayer = removedWorker as EventPlayerSceneWorker;
				if (eventplayer.unseenGamefg) {
					isNeededUpdatePlayers = true;
				}
				lastCommunicationTime = 0f;
			}

			// A Shop closing while a Contract worker exists leaves the contract screen in front.
			if( removedWorker is ShopSceneWorker ) {
				ContractSceneWorker contractSceneWorker = SceneManager.FindWorker<ContractSceneWorker>();
				if( contractSceneWorker ) return;
			}

			sideBarTransition = false;

			// Every path that gets this far ends by reloading the top screen.
			OnLoadedTopScreen();
		}
		//=========================================================================
		//
		//  トップ画面読み込み完了後
		//
		public void OnLoadedTopScreen() {
			// メインメニュー更新可能。
			// （TopSceneからコミュニケーションを取った時にTRUEに戻す）
			MonoBehaviourSingleton<ApplicationModel>.Instance.IsUpdateBanner = true;
			// The Tukutama object is enabled in the tutorial and disabled otherwise.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				topBar.TukutamaObjectControl(true);
			} else {
				topBar.TukutamaObjectControl(false);
			}

			// [INFO] ログイン後の最初の UpdateUserStatus ではないか
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsImmediatelyAfterLogin = false;

				StartCoroutine(CoUpdateAfterLogin());
			} else {
				// パラメータで false が渡された場合は更新しない
				object[] param = SceneManager.GetParameter(ScenePattern.Top);
				// Example: parameters [false] skip the refresh; [true], an empty array or a
				// non-bool first value let it run.
				if (param != null && param.Length > 0 &&
					(param[0] is bool) && (bool)param[0] == false) {
					return;
				}

				StartCoroutine(CoUpdateUserStatusFromOtherScreen());
			}
		}

		/// <summary>
		/// Shows the cached menu data at once, then refreshes from the server without waiting for
		/// the result.
		/// </summary>
		private IEnumerator CoUpdateUserStatusFromOtherScreen() {
			isFromOtherScreen = true;

			// 保持している情報で先に表示を更新し、その後通信で最新の情報を取得する
			GetStrengtheningMenuInfo.Response strengtheningMenuInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.StrengtheningMenuInfo;
			GetSuccessPlayers.Response getSuccessPlayers = MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.SuccessPlayers;
			GetHomeTownInfo.Response homeTownInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo;
			StartCoroutine(CoUpdateOutline(strengtheningMenuInfo, getSuccessPlayers, homeTownInfo));

			SimpleTask task = null;
			// The opening animation runs only when it has not played since the last
			// LeaveTopScreen; its task is awaited at the end.
			if (!isDisplayMainMenu) {
				task = PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.OpeningStart));
			}
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				topBar.ChangeMode(TopBarSceneWorker.Mode.Main, false, false);
			}
			// Started, not awaited, so the opening animation and the network refresh run in
			// parallel.
			StartCoroutine(CoUpdateUserStatus(false));

			if (!isDisplayMainMenu) {
				yield return WaitTask(task);
				isDisplayMainMenu = true;
			}
		}

		/// <summary>
		/// 成功選手の情報が更新されたら、表示中の成功選手を更新する
		/// </summary>
		private IEnumerator CoUpdateSuccessPlayers(List<SuccessPlayer> successPlayers) {
			// A null list leaves the current display unchanged.
			if (successPlayers == null) {
				yield break;
			}

			// Outside the tutorial, the list is rebuilt without textures; in the tutorial the
			// previous list is kept but not shown.
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				yield return StartCoroutine(CoLoadSuccessPlayersImageNocache(successPlayers));
			}

			// A running timer means a rotation is already active, so it is left alone; otherwise a
			// player is posted at once and the timer is started.
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial && SuccessPlayers.Count > 0) {
				if (SucessPlayerTimer != null &&
					SucessPlayerTimer.IsRunning) {
					yield break;
				}

				if (RoutineUpdateSuccessPlayer(true)) {
					yield break;
				}
			}

			// Reached in the tutorial or when no player could be selected: the timer is cleared
			// and the empty state is posted.
			if (SucessPlayerTimer != null) {
				SucessPlayerTimer.Clear();
			}

			EmptySuccessPlayer();
		}

		/// <summary>
		/// Builds the success-player list with large card textures, loading one player at a time;
		/// players without a spec or a texture are dropped.
		/// </summary>
		private IEnumerator CoLoadSuccessPlayersImage(List<SuccessPlayer> checkPlayers) {
			List<MainMenuCue.SuccessPlayerParam> newSuccessPlayers = new List<MainMenuCue.SuccessPlayerParam>();
			foreach (SuccessPlayer p in checkPlayers) {
				PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec((int)p.playerCardId);
				if (playerSpec == null) continue;

				AssetLoader assetLoader = AssetLoader.Create();
				yield return assetLoader.LoadAsync<Texture>(AssetLoader.Type.PlayerImageLarge, playerSpec.BigCard);

				Texture playerTexture = assetLoader.GetAsset<Texture>();
				if (playerTexture != null) {
					newSuccessPlayers.Add(new MainMenuCue.SuccessPlayerParam() { player = p, tex = playerTexture });
				}
				assetLoader.UnLoadAll();
			}
			// The whole list is replaced after loading, so readers never see a partly built list.
			SuccessPlayers = newSuccessPlayers;
		}

		/// <summary>
		/// Same filtering as CoLoadSuccessPlayersImage but without textures; tex stays null and the
		/// coroutine finishes without yielding.
		/// </summary>
		private IEnumerator CoLoadSuccessPlayersImageNocache(List<SuccessPlayer> checkPlayers) {
			List<MainMenuCue.SuccessPlayerParam> newSuccessPlayers = new List<MainMenuCue.SuccessPlayerParam>();
			foreach (SuccessPlayer p in checkPlayers) {
				PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec((int)p.playerCardId);
				if (playerSpec == null) continue;

				newSuccessPlayers.Add(new MainMenuCue.SuccessPlayerParam() { player = p, tex = null });
			}
			SuccessPlayers = newSuccessPlayers;
			yield break;
		}

		/// <summary>
		/// Picks a random player, retrying to avoid the one shown last. With a single player it
		/// returns that player again.
		/// </summary>
		private MainMenuCue.SuccessPlayerParam SelectRamdomSuccessPlayer() {
			int countRest = SuccessPlayers.Count();
			if (countRest == 0) return null;
			int select;
			// Example: 3 players, last index 1. countRest starts at 3, so at most 3 draws are made
			// before a repeated index is accepted.
			do {
				select = UnityEngine.Random.Range(0, SuccessPlayers.Count);
				--countRest;
			} while (select == SuccessPlayerIndex && countRest > 0);

			SuccessPlayerIndex = select;
			return SuccessPlayers[select];
		}

		/// <summary>
		/// Shows the next player now when immediately is true, and in every case schedules the next
		/// change in 10 seconds; returns false only for an empty list.
		/// </summary>
		private Boolean RoutineUpdateSuccessPlayer(bool immediately = true) {
			MainMenuCue.SuccessPlayerParam selectPlayer = SelectRamdomSuccessPlayer();
			if (selectPlayer == null) {
				return false;
			}

			if (immediately) {
				PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateSuccessPlayer).With(selectPlayer));
			}

			if (!SucessPlayerTimer) {
				SucessPlayerTimer = GetComponent<CountDownTimer>();
			}

			// The finish callback calls this method again with immediately true, so a new player
			// appears every 10 seconds until the timer is cleared.
			SucessPlayerTimer.SetEndTime("00:00:10", true, false, true);
			SucessPlayerTimer.SetFinishCallback(() => {
				RoutineUpdateSuccessPlayer();
			});
			return true;
		}

		private void EmptySuccessPlayer() {
			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.EmptySuccessPlayer));
		}

		/// <summary>
		/// Requests the pennant reward for the team's league rank and posts the response to the
		/// menu.
		/// </summary>
		private IEnumerator CoRequestGetPennantReward() {
			var task = RequestGetPennantReward(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType);
			yield return WaitTask(task);
			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.PennantRewardDataSet).With(task.response));
		}

		/// <summary>
		/// One-time flow after login: resend purchases, batch-fetch the menu data, play the
		/// opening, handle a web code, then events, tournament and information.
		/// </summary>
		private IEnumerator CoUpdateAfterLogin() {
			yield return WaitForLoadAsset();

			// 課金レシートの再送
			yield return StartCoroutine(CoRetryBuyTransaction());

			// In the tutorial the web view counts as already opened, so no information URL is
			// requested.
			isWebViewOpened = false;
			// ゲスト実装で追加
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				isWebViewOpened = true;
			}
			// 初回のみ
			serviceList = new ProtocolServiceList();
			serviceList.Add(new GetStrengtheningMenuInfo());
			serviceList.Add(new GetSuccessPlayers());
			serviceList.Add(new GetMainNoticeInfo());
			serviceList.Add(new GetTournamentEventConfirm());
			serviceList.Add(new GetGameDateTime());
			if (!isWebViewOpened) {
				serviceList.Add(GetInformationURLProtocol());
			}
			var multiApi = ProtocolManager.RequestMulti(serviceList, false);
			yield return WaitTask(multiApi);

			// A failed batch ends the whole flow; the menu is not updated.
			if (!multiApi.isSuccess) {
				yield break;
			}
			// Updating the throttle time here keeps an immediately following refresh from sending
			// the same requests again.
			lastCommunicationTime = ApplicationCore.SinceStartup;
			//フル情報取得成功後余計な更新に備え、前回取得時間を更新

			// メインメニュー情報取得
			GetGameDateTime.Response gameDateTime = (GetGameDateTime.Response)serviceList.GetServiceResponse<GetGameDateTime>();
			// Any error in one response ends the flow at that point, skipping every later step.
			if (serviceList.CheckError<GetGameDateTime>()) {
				yield break;
			}
            if (gameDateTime != null) {
            	RealServerTime.SetRealServerTime(gameDateTime.gameDateTime);
            }

			// The effect panel is filled after the server time is set, since it is set up from
			// that time.
			StartCoroutine(EffectPanel.SetData(MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo));

			PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));
			UpdateMainMenu();

			// メインメニュー更新
			GetStrengtheningMenuInfo.Response strengtheningMenuInfo = (GetStrengtheningMenuInfo.Response)serviceList.GetServiceResponse<GetStrengtheningMenuInfo>();
			if (serviceList.CheckError<GetStrengtheningMenuInfo>()) {
				yield break;
			}
			MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.StrengtheningMenuInfo = strengtheningMenuInfo;
			UpdatePowerUpMenu(strengtheningMenuInfo);

			// 成功選手更新
			GetSuccessPlayers.Response getSuccessPlayers = (GetSuccessPlayers.Response)serviceList.GetServiceResponse<GetSuccessPlayers>();
			if (serviceList.CheckError<GetSuccessPlayers>()) {
				yield break;
			}
			if (getSuccessPlayers != null) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.SuccessPlayers = getSuccessPlayers;
				yield return StartCoroutine(CoUpdateSuccessPlayers(getSuccessPlayers.successPlayers));
			}
		
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.isChangedColor != 0) {
				isChangedTeamColor = true;
			}

			// Waits for the opening animation before the web-code dialogs.
			SimpleTask taskOpening = PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.OpeningStart));
			yield return WaitTask(taskOpening);
			isDisplayMainMenu = true;

			yield return StartCoroutine(CoWebCode());

			// The tutorial adds its scene, marks guides ready and ends, skipping news, events and
			// web views.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				yield return SceneManager.AddScene(ScenePattern.Tutorial);
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.Operational));
				TutorialUtility.NotifyGuideReady(GuideSequence.MainMenuTutoStart); // [UI] Main_gmn_014_HomeTownButtonBL
				TutorialUtility.NotifyGuideReady(GuideSequence.Tutorial135); // [UI] Main_bnr_014_YuHiPanel

				MainMenuPanel mainMenu = UIElement.FindElement<MainMenuPanel>();
				if (mainMenu != null) {
					TutorialUtility.NotifyGuideReady(GuideSequence.BuyKeyItem_Shop, mainMenu.Buttons.Shop.gameObject); // [UI] Main_gmn_020_Shop
				}

				yield break;

			} else {
				// ニュース取得
				GetMainNoticeInfo.Response mainNoticeInfo = (GetMainNoticeInfo.Response)serviceList.GetServiceResponse<GetMainNoticeInfo>();
				if (serviceList.CheckError<GetMainNoticeInfo>()) {
					yield break;
				}
				yield return StartCoroutine(CoUpdateNews(mainNoticeInfo));
			}

			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateTournamentButton));
			// 曜日イベントかつイベントが存在する
			EventGroup eventGroupInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.Find(x =>x.eventInfoList.Find(y => y.specificOperation == 1)!=null);
			List<EventInfo> eventInfo = eventGroupInfo != null ? eventGroupInfo.eventInfoList : null;
			bool includeLoginEvent = eventInfo != null && eventInfo.Any(ev => ev.specificOperation == 1);
			// イベントがないので、ポイント情報を自前で通知する
			if (!includeLoginEvent) {
				SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo));
				yield return WaitTask(taskPoint);
			}

            // 演出を入れない条件でなければイベント再生
			if (!IsEventIgnore()) {
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.FindAll(x => !x.eventInfoList.IsNullOrEmpty()).Count > 0) {
					if (SceneManager.FindWorker<EventPlayerSceneWorker>() == null) {
						StartEventPlayer();
						yield break; // 終了
					}
				}
			}

			GetTournamentEventConfirm.Response tournamentEventConfirm = (GetTournamentEventConfirm.Response)serviceList.GetServiceResponse<GetTournamentEventConfirm>();
			yield return StartCoroutine(ShowTournamentEvent(tournamentEventConfirm));

			// A pending team color change shows its dialog; the close button starts polling later.
			if (isChangedTeamColor) {
				StartCoroutine(playTween.CoAnimationPlay(teamColorChangeDialog, TeamColorDialogAnimation));
			} else {
				StartEventCheckCycle();
			}

			topBar.ChangeMode(TopBarSceneWorker.Mode.Main, false);
			// When the beginner secretary is 0 outside the tutorial, the beginners-league cue is
			// posted and Operational is not posted here.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.isBeginnerSecretary == 0 && !MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.StartBeginnersLeagueAfterTutorial));
				yield break;
			} else {
				yield return StartCoroutine(OpenInformationWebView());
			}

			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.Operational));
		}

		/// <summary>
		/// Enables event skipping, adds the event player and leaves the top screen without queuing
		/// the opening animation.
		/// </summary>
		private void StartEventPlayer() {
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Enable();
			SceneManager.AddScene(ScenePattern.EventPlayer);
			LeaveTopScreen(false);
		}

		/// <summary>
		/// Adds the HomeTown scene when no worker exists, then waits for it to report ready.
		/// </summary>
		private IEnumerator CoGotoHometown() {
			if (SceneManager.FindWorker<HomeTownSceneWorker>() == null) {
				SceneManager.AddScene(ScenePattern.HomeTown);
			}

			while (!HomeTownSceneWorker.isHomeTownReady) {
				yield return null;
			}
		}

		/// <summary>
		/// Loads the hometown if needed, waits for readiness, switches to the hometown UI and ends
		/// removed-worker suppression.
		/// </summary>
		private IEnumerator CoOnClickHomeTown() {
			HomeTownSceneWorker ht = SceneManager.FindWorker<HomeTownSceneWorker>();
			if (ht == null) {
				yield return SceneManager.AddScene(ScenePattern.HomeTown);
			}
			while (!HomeTownSceneWorker.isHomeTownReady) {
				yield return null;
			}
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(true));
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(true));
			topBar.ChangeMode(TopBarSceneWorker.Mode.HomeTown, false);
			SceneManager.AddScene(ScenePattern.HomeTown_UI);
			isNotActionRemovedWorker = false;
			Root.transform.localPosition = slidePos;
		}
		/// <summary>
		/// Immediate hometown switch: HomeTown bar mode, hometown UI scene, and this screen's root
		/// moved out of view.
		/// </summary>
		public void OnClickHomeTown() {
			topBar.ChangeMode(TopBarSceneWorker.Mode.HomeTown, false);
			SceneManager.AddScene(ScenePattern.HomeTown_UI);

			Root.transform.localPosition = slidePos;
		}

		/// <summary>
		/// Hides the top screen. With animationReady, OpeningReady is posted after waitTime
		/// seconds, and isDisplayMainMenu is cleared so the return plays the opening.
		/// </summary>
		public void LeaveTopScreen(bool animationReady = true, float waitTime = 1f) {
			if (animationReady) {
				Invoke(ReadyOpeningAnime, waitTime);
				isDisplayMainMenu = false;
			}

			// The Tukutama object is enabled and the bar compacted, and polling stops until the
			// top screen returns.
			topBar.TukutamaObjectControl(true);
			topBar.ChangeMode(TopBarSceneWorker.Mode.Compact, false);
			StopEventCheckCycle();

			// Marks the main-menu tutorial guides as not ready while away.
			TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial135); // [UI] Main_bnr_014_YuHiPanel
			TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial87);	// [UI] Main_hdr_000_HelpButton
			TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial22);	// [UI] Main_hdr_000_MenuButton
			TutorialUtility.NotifyGuideNotReady(GuideSequence.MainMenuTutoStart); // [UI] Main_gmn_014_HomeTownButtonBL
		}
		//=========================================================================
		//
		//  ビュー操作
		//

		public void OnClickPennantSchedule() {
			// pennantSceneType is set right after AddScene; OnAddedWorker reads it when the
			// Pennant worker arrives.
			SceneManager.AddScene(ScenePattern.Pennant_New);
			pennantSceneType = PennantSceneType.Schedule;
			LeaveTopScreen();
		}

		/// <summary>
		/// Opens team organization in pennant mode; returning to team One triggers a player refresh
		/// in BackTopWindow.
		/// </summary>
		public void OnClickTeamOrganization() {
			SceneManager.AddScene(ScenePattern.TeamOrganization, CommonDefine.GameBattleType.PENNANT);
			LeaveTopScreen();
		}

		public void OnClickTraining() {
			SceneManager.AddScene(ScenePattern.Training_New);
			LeaveTopScreen();
		}

		public void OnClickScout() {
			SceneManager.AddScene(ScenePattern.Scout_New);
			LeaveTopScreen();
		}

		public void OnClickStudyAbroad() {
			SceneManager.AddScene(ScenePattern.StudyAbroad_New);
			LeaveTopScreen();
		}

		/// <summary>
		/// Opens the same scene as OnClickScout, with no parameter.
		/// </summary>
		public void OnClickYpScout() {
			SceneManager.AddScene(ScenePattern.Scout_New);
			LeaveTopScreen();
		}

		public void OnClickSkillSetting() {
			SceneManager.AddScene(ScenePattern.Skill);
			LeaveTopScreen();
		}

		public void OnClickSupportCenter() {
			SceneManager.AddScene(ScenePattern.SupportCenter_New);
			LeaveTopScreen();
		}
		/// <summary>
		/// Opens the support center with the Revival panel preselected.
		/// </summary>
		public void OnClickRevival() {
			SceneManager.AddScene(ScenePattern.SupportCenter_New, SupportSceneWorker.DefaultPanel.Revival);
			LeaveTopScreen();
		}
		public void OnClickExtendContract() {
			SceneManager.AddScene(ScenePattern.Contract_New);
			LeaveTopScreen();
		}

		public void OnClickPresent() {
			SceneManager.AddScene(ScenePattern.Present);
			LeaveTopScreen();
		}

		/// <summary>
		/// Opens daily quests as an AppUISystem scene. Top-screen cleanup is done here by hand
		/// instead of through LeaveTopScreen.
		/// </summary>
		public void OnClickQuestDaily() {
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if( appUISystem != null ) {
				topBar.ChangeMode(TopBarSceneWorker.Mode.Compact, false);

				QuestDailySceneManager nextScene = QuestDailySceneManager.CreateSceneManager( null );

				appUISystem.AddUIScene( nextScene );
				StopEventCheckCycle();

				TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial135); // [UI] Main_bnr_014_YuHiPanel
				TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial87);	// [UI] Main_hdr_000_HelpButton
				TutorialUtility.NotifyGuideNotReady(GuideSequence.Tutorial22);	// [UI] Main_hdr_000_MenuButton
				TutorialUtility.NotifyGuideNotReady(GuideSequence.MainMenuTutoStart); // [UI] Main_gmn_014_HomeTownButtonBL

				// Closing with null args reloads the top screen; with non-null args nothing is
				// done here.
				nextScene.onClosed += ( sender, args ) => {
					if( args == null ) {
						OnLoadedTopScreen();
					}
				};
			}
		}

		/// <summary>
		/// Resets the effect panel's scroll and compacts the bar, without leaving the top screen.
		/// </summary>
		public void OnClickEventEffect() {
			EffectPanel.ScrollView.GetComponent<UIScrollView>().ResetPosition();
			topBar.ChangeMode(TopBarSceneWorker.Mode.Compact, false);
		}
		public void OnClickOriginalPlayer() {
			SceneManager.AddScene(ScenePattern.OriginalPlayer_New);
			LeaveTopScreen();
		}

		public void OnClickFanClub() {
			SceneManager.AddScene(ScenePattern.FanClub_New);
			LeaveTopScreen();
		}

		public void OnClickFreeAgent() {
			SceneManager.AddScene(ScenePattern.ContractFree);
			LeaveTopScreen();
		}

		public void OnClickQuestAchievements() {
			SceneManager.AddScene(ScenePattern.Quest);
			LeaveTopScreen();
		}

		public void OnClickOwnerInformation() {
			SceneManager.AddScene(ScenePattern.OwnerInformation);
			LeaveTopScreen();
		}

		/// <summary>
		/// Leaves the top screen, fetches the pennant reward, then both news types in sequence, and
		/// posts them together to the news panel.
		/// </summary>
		IEnumerator OnClickNews() {
			LeaveTopScreen();

			yield return StartCoroutine(CoRequestGetPennantReward());
			//　お知らせを見ておき、NewsPanelへ送る
			List<MainMenuCue.NewsParam> paramList = new List<MainMenuCue.NewsParam>();

			//ペナントイベントだよりを取得
			var task = RequestGetPennantNews((int)MainMenuCue.NewsType.News);
			yield return WaitTask(task);
			paramList.Add(new MainMenuCue.NewsParam() { newsType = MainMenuCue.NewsType.News, newsList = task.response.newsInfos });

			//育成配信を取得
			var task2 = RequestGetPennantNews((int)MainMenuCue.NewsType.Enforce);
			yield return WaitTask(task2);
			// The list order is News then Enforce, matching the order of the requests.
			paramList.Add(new MainMenuCue.NewsParam() { newsType = MainMenuCue.NewsType.Enforce, newsList = task2.response.newsInfos });

			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.NewsPanelOpen).With(paramList));
			// Set only after posting, so EventPlayer removals during the fetch still return to the
			// top.
			openNews = true;
		}

		/// <summary>
		/// Clears the color-change flag and starts the polling that was held back while the dialog
		/// showed.
		/// </summary>
		public void OnClickTeamColorDialogCloseButton() {
			isChangedTeamColor = false;
			StartEventCheckCycle();
		}

		public void OnClickExciteMatch() {
			SceneManager.AddScene(ScenePattern.ExciteMatch);
			LeaveTopScreen();
		}

		public void OnClickShop() {
			SceneManager.AddScene(ScenePattern.Shop,CommonDefine.Transition.SHOP_KEY);
			LeaveTopScreen();
		}

		public void OnClickEventLog() {
			SceneManager.AddScene(ScenePattern.EventLog);
			LeaveTopScreen();
		}
		/// <summary>
		/// Opens the friend screen without queuing the opening animation.
		/// </summary>
		public void OnClickFriend() {
			SceneManager.AddScene(ScenePattern.Friend);
			LeaveTopScreen(false);
		}

		/// <summary>
		/// Opens the item inventory UI scene and pauses polling until CloseItemInventory.
		/// </summary>
		public void OnClickItemInventory() {
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if( appUISystem != null ) {
				ItemInventorySceneManager nextScene = ItemInventorySceneManager.CreateSceneManager( null );

				appUISystem.AddUIScene( nextScene );
				nextScene.closeHandler += CloseItemInventory;
				StopEventCheckCycle();
			}
		}

		/// <summary>
		/// Resumes polling; non-null args hold a boxed int QuestLink to jump to.
		/// </summary>
		private void CloseItemInventory( object sender, object args ) {
			StartEventCheckCycle();

			if( args != null ) {
				QuestDefines.GotoQuestLinkScene( (CommonDefine.QuestLink)(int)args );
			}
		}
		//

		public void StartEventCheckCycle() {
			// No polling, rotation or town movement starts during the tutorial.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				return;

			// The polling loop runs only on non-mobile platforms, and only when none is active.
			if (!ApplicationCore.isMobile && coEventCheckCycle == null) {
				coEventCheckCycle = CoEventCheck();
				StartCoroutine(coEventCheckCycle);
			}
			// Resumes the rotation without posting at once; the first change comes when the timer
			// ends.
			if (SucessPlayerTimer != null &&
				SucessPlayerTimer.IsRunning == false &&
				SuccessPlayers.Count > 0) {
				RoutineUpdateSuccessPlayer(false);
			}
			// Town movement restarts only when neither an event player nor an excite match is
			// present.
			if (SceneManager.FindWorker<EventPlayerSceneWorker>() == null &&
				SceneManager.FindWorker<ExciteMatchSceneWorker>() == null) {
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StartMoving).With(false));
			}
		}

		/// <summary>
		/// Stops the polling loop, clears the success-player timer and stops town movement.
		/// </summary>
		public void StopEventCheckCycle() {
			if (coEventCheckCycle != null) {
				StopCoroutine(coEventCheckCycle);
				coEventCheckCycle = null;
			}
			if (SucessPlayerTimer != null) {
				SucessPlayerTimer.Clear();
			}
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StopMoving).With(false));
		}

		/// <summary>
		/// Endless polling loop: after each wait it fetches event and notice info, updates points,
		/// level-up and news, and runs a full refresh when events exist.
		/// </summary>
		private IEnumerator CoEventCheck() {
			while (true) {
				yield return new WaitForSeconds(EventCheckCycleSecond);

				// While events are ignored (tutorial or a throttled refresh), the request is
				// skipped for that cycle.
				if (IsEventIgnore()) {
					continue;
				}

				ProtocolServiceList services = new ProtocolServiceList();
				services.Add(new GetEventInfo());
				services.Add(new GetMainNoticeInfo());
				var multiApi = ProtocolManager.RequestMulti(services, false);
				yield return WaitTask(multiApi);
				// A failed request ends the loop. The handle is left set, so StartEventCheckCycle
				// starts no new loop until StopEventCheckCycle clears it.
				if (!multiApi.isSuccess) {
					yield break;
				}
				// タイムアウト後をチェック
				if (coEventCheckCycle == null) {
					yield break;
				}

				if (!multiApi.isSuccess) {
					yield break;
				}
				PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateInfoIcon));

				GetEventInfo.Response eventInfo = services.GetServiceResponse<GetEventInfo>() as GetEventInfo.Response;
				// Banner time, icons and points are stored only on a zero status.
				if (eventInfo != null && eventInfo.status == 0) {
					MonoBehaviourSingleton<ApplicationModel>.Instance.updateBannerTime = eventInfo.updateBannerTime;
					MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo = eventInfo.mainIconInfo;

					SimpleTask taskPoint = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(eventInfo.pointInfo));
					yield return WaitTask(taskPoint);
				}
				SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
				yield return WaitTask(ownerLevelUp);

				GetMainNoticeInfo.Response mainNoticeInfo = (GetMainNoticeInfo.Response)services.GetServiceResponse<GetMainNoticeInfo>();
				yield return StartCoroutine(CoUpdateNews(mainNoticeInfo));

				// With a valid event-info response, any event group causes a full status refresh
				// with isStopEvent set.
				if (eventInfo != null && eventInfo.status == 0 && eventInfo.eventGroupInfo.Count > 0) {
					yield return StartCoroutine(CoUpdateUserStatus(true));
				}
			}
		}

		// WEBコード

		private IEnumerator CoWebCode() {
			// Webコードが保存されていなければ何もしない
			if(string.IsNullOrEmpty(MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code)) {
				// Without a saved web code, nothing is shown.
				yield break;
			}

			string strButtonOK = GetText(TextId.COMM_OK);
			string strButtonCancel = GetText(TextId.COMM_CANCEL);

			// The handler sets is_takeover, and clickDialogButton is reset so the wait below
			// blocks until a dialog button is pressed.
			bool is_takeover = false;
			clickDialogButton = SystemDialogManager.Button.None;
			ConfirmCategoryId service = new ConfirmCategoryId();
			service.request.serial = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code;
			ProtocolManager.Request(service);
			service.onReceiveResponse += delegate(ProtocolServiceBase s) {
				ConfirmCategoryId.Response res = s.responseObject as ConfirmCategoryId.Response;
				if (res.status == 0) {
					// Category ids 1 and 2 lead to the takeover reward; any other id leads to the
					// normal reward.
					if (res.categoryId == 1 || res.categoryId == 2) {
						is_takeover = true;
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
						GetText(TextId.TITLE_WEBCODE_OK_TITLE),
						GetText(TextId.TITLE_WEBCODE_OK),
						strButtonOK,
						strButtonCancel,
						OnClickDialogButton,
						false,
						true);
					} else {
						is_takeover = false;
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
						GetText(TextId.TITLE_WEBCODE_CONFIRM_TITLE),
						GetText(TextId.TITLE_WEBCODE_CONFIRM),
						strButtonOK,
						strButtonCancel,
						OnClickDialogButton,
						false,
						true);
					}
				} else {
					// The status error dialog also reports its button, which ends the wait below.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)res.status, OnClickDialogButton);
				}
			};

			while (clickDialogButton == SystemDialogManager.Button.None) {
				yield return null;
			}
			// Right (Cancel) discards the saved code and shows the canceled dialog.
			if (clickDialogButton == SystemDialogManager.Button.Right) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code = null;
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
				GetText(TextId.TITLE_WEBCODE_CANCELED_TITLE),
				GetText(TextId.TITLE_WEBCODE_CANCELED),
				strButtonOK,
				OnClickDialogButton,
				false);
				yield break;
			}
			else if (clickDialogButton == SystemDialogManager.Button.Center) {
					yield break;
			}

			if (is_takeover) {
				yield return StartCoroutine(CoWebCodeGetTakeoverReward());
			} else {
				yield return StartCoroutine(CoWebCodeGetReward());
			}
		}

		/// <summary>
		/// Registers the code as a takeover. On success the saved code is cleared; the coroutine
		/// ends once the result or error dialog is answered.
		/// </summary>
		private IEnumerator CoWebCodeGetTakeoverReward() {
			string strButtonOK = GetText(TextId.COMM_OK);
			clickDialogButton = SystemDialogManager.Button.None;
			RegistSerialCode service = new RegistSerialCode();
			service.request.serial = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code;
			ProtocolManager.Request(service);
			service.onReceiveResponse += delegate(ProtocolServiceBase s) {
				RegistSerialCode.Response res = s.responseObject as RegistSerialCode.Response;
				if (res.status == 0) {
					MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code = null;
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					GetText(TextId.TITLE_WEBCODE_COMPLETED_TITLE),
					GetText(TextId.TITLE_WEBCODE_COMPLETED),
					strButtonOK,
					OnClickDialogButton);
				} else {
					WebCodeError((ErrorCode.StatusCode)res.status);
				}
			};
			while (clickDialogButton == SystemDialogManager.Button.None) {
				yield return null;
			}
		}

		/// <summary>
		/// Same flow as the takeover, using GetReward.
		/// </summary>
		private IEnumerator CoWebCodeGetReward() {
			string strButtonOK = GetText(TextId.COMM_OK);
			clickDialogButton = SystemDialogManager.Button.None;
			GetReward service = new GetReward();
			service.request.serial = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code;
			ProtocolManager.Request(service);
			service.onReceiveResponse += delegate(ProtocolServiceBase s) {
				GetReward.Response res = s.responseObject as GetReward.Response;
				if (res.status == 0) {
					MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Code = null;
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					GetText(TextId.TITLE_WEBCODE_COMPLETE_TITLE),
					GetText(TextId.TITLE_WEBCODE_COMPLETE),
					strButtonOK,
					OnClickDialogButton);
				} else {
					WebCodeError((ErrorCode.StatusCode)res.status);
				}
			};
			while (clickDialogButton == SystemDialogManager.Button.None) {
				yield return null;
			}
		}

		private void WebCodeError(ErrorCode.StatusCode code) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(code, OnClickDialogButton);
		}

		private void OnClickDialogButton(SystemDialogManager.Button button) {
			clickDialogButton = button;
		}


		/// <summary>
		/// Starts the purchase retry and polls a flag that its completion callback clears.
		/// </summary>
		private IEnumerator CoRetryBuyTransaction() {
			// 非同期で未消費の課金を呼び出し....
			bool isBusy = true;
			IAPHelper.Retry(delegate {
				isBusy = false;
			});
			// 終了を待つ
			while (isBusy) yield return null;
			yield break;
		}

		/// <summary>
		/// Stores the notice info, splits out tournament banners, refreshes tournament status, then
		/// sends news to the top bar; a null response resets the news.
		/// </summary>
		private IEnumerator CoUpdateNews(GetMainNoticeInfo.Response response = null) {
			if (response != null) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.flowTextInfoList = response.flowTextInfoList;
				// Example: banners [A(tournament), B, C] put A in the model's list and leave [B,
				// C] in the response.
				MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentBannarInfoList.Clear();
				foreach(BannerInfo tournamentData in response.bannerInfoList.Where(b => b.transition1 == (Int32)CommonDefine.Transition.TOURNAMENT)) {
					MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentBannarInfoList.Add(tournamentData);
				}
				response.bannerInfoList.RemoveAll(b => b.transition1 == (Int32)CommonDefine.Transition.TOURNAMENT);
				GetTournamentMainStatus service = new GetTournamentMainStatus();
				ProtocolManager.Request(service);
				service.onReceiveResponse += delegate(ProtocolServiceBase s) {
					GetTournamentMainStatus.Response res = (s as GetTournamentMainStatus).response;
					List<ApplicationModel.TournamentStatus> list = new List<ApplicationModel.TournamentStatus>();
					if (res.status == 0) {
						// Entries are paired up to the shorter list; 3 entry flags and 2 statuses
						// give 2 items. A non-zero status stores an empty list.
						for (int i = 0; i < res.entryStatus.Count && i < res.tournamentStatus.Count; i++ ) {
							ApplicationModel.TournamentStatus status;
							status.status = res.tournamentStatus[i];
							status.isEntry = res.entryStatus[i] == (Int32)ConstValue.Judge.True;
							list.Add(status);
						}
					}
					MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList = list;
				};
				yield return WaitTask(service);
					// The banner list is sent only when it differs from the last one sent;
					// otherwise null is sent with the flow text.
					List<BannerInfo> _bannerInfoList = IsChangeBannerInfo(response.bannerInfoList) ? response.bannerInfoList : null;
					TopBarCue.UpdateNewsParam param = new TopBarCue.UpdateNewsParam() {
						bannerInfoList = _bannerInfoList, flowTextInfoList = response.flowTextInfoList
					};
					PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateNews).With( param ));
			} else {
				PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.ResetNews));
			}
		}

		// メインメニューの更新を通知します
		private void UpdateMainMenu() {
                        // Asks the main menu to redraw from the current model.
                        PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateMenu));
		}

		/// <summary>
		/// A null response posts nothing, so the power-up menu keeps its content.
		/// </summary>
		private void UpdatePowerUpMenu( GetStrengtheningMenuInfo.Response updateUserStatus ) {
			if( updateUserStatus != null ) {
				PostCue( new MainMenuCue( Cue.Category.Data, MainMenuCue.Id.UpdatePowerUpMenu ).With( updateUserStatus ) );
			}
		}

		/// <summary>
		/// Full status refresh. Unless throttled, it batch-requests user, hometown, menu, news,
		/// tournament, time, guild and GvG data, imports them, and then runs CoUpdateAll.
		/// </summary>
		private IEnumerator CoUpdateUserStatus(bool isStopEvent = false) {
			isSkipUpdate = false;
			// 前回の取得から一定時間経過していなければスキップ
			if (lastCommunicationTime>0 && skipUpdateSecond > 0 && (ApplicationCore.SinceStartup - lastCommunicationTime) < skipUpdateSecond) {
				isSkipUpdate = true;
			}
			
			UpdateUserStatus.Response updateUserStatus;
			
			if(!isSkipUpdate){
				//前回の取得から一定時間経過で通信
				serviceList = new ProtocolServiceList();
				serviceList.Add(new UpdateUserStatus());
				serviceList.Add(new GetHomeTownInfo());
				serviceList.Add(new GetStrengtheningMenuInfo());
				if ( isNeededUpdatePlayers ) {
					isNeededUpdatePlayers = false;
					serviceList.Add( new GetSuccessPlayers() );
				}
				serviceList.Add(new GetMainNoticeInfo());
				serviceList.Add(new GetTournamentEventConfirm());
				serviceList.Add(new GetGameDateTime());
				if (!isWebViewOpened) {
				//WebView
					serviceList.Add(GetInformationURLProtocol());
				}

				GetGuildSummaryInfo service = new GetGuildSummaryInfo();
				service.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
				serviceList.Add( service );
				GetGvgEventInfo serviceGvg = new GetGvgEventInfo();
				serviceList.Add( serviceGvg );

				var multiApi = ProtocolManager.RequestMulti(serviceList, false);
				yield return WaitTask(multiApi);

				// A failed batch ends the refresh with no model changes.
				if (!multiApi.isSuccess) {
					yield break;
				}

				updateUserStatus = (UpdateUserStatus.Response)serviceList.GetServiceResponse<UpdateUserStatus>();

				if (serviceList.CheckError<UpdateUserStatus>()) {
					yield break;
				}

				lastCommunicationTime = ApplicationCore.SinceStartup;
				//フル情報取得成功後余計な更新に備え、前回取得時間を更新

				skipUpdateSecond = updateUserStatus.updateInterval;				
				
				// メインメニュー情報取得
				SimpleTask task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(updateUserStatus.pointInfo));
				yield return WaitTask(task);

				//メインメニュー情報取得
				ImportUpdateUserStatus(updateUserStatus);
				
				// オーナーレベルアップイベント 
				SimpleTask task2 = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
				yield return WaitTask(task2);
				//メインメニュー更新

				SimpleTask task3 = PostCue( new MainMenuCue( Cue.Category.UI, MainMenuCue.Id.UpdateDreamScoutMenu ) );
				yield return WaitTask( task3 );
			} else {
				// Throttled path: the previous batch's responses are reused without a new request.
				updateUserStatus = (UpdateUserStatus.Response)serviceList.GetServiceResponse<UpdateUserStatus>();

				if (serviceList.CheckError<UpdateUserStatus>()) {
					yield break;
				}
			}
			// 他の画面から戻った場合はシーン切り替え時のBGM選択を行い、読み込みを待つ
			if (isFromOtherScreen) {
				MonoBehaviourSingleton<BgmSelector>.Instance.OnSceneSwitched(ScenePattern.Top);
				while (BgmSelector.IsLoading) {
					yield return null;
				}
			}

			// A stored asset version that differs from a positive server version (unless
			// VersionFree) forces a restart from Login.
			if (!string.IsNullOrEmpty(MonoBehaviourSingleton<PrefsManager>.Instance.AssetVersion) && updateUserStatus != null && updateUserStatus.assetVer > 0 && !MonoBehaviourSingleton<SystemSetting>.Instance.VersionFree && MonoBehaviourSingleton<PrefsManager>.Instance.AssetVersion != updateUserStatus.assetVer.ToString()) {
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(
				GetText(TextId.DATA_CAUTION_CAPTION),
				GetText(TextId.ERROR_NEW_ASSET_BUNDLE),
				GetText(TextId.ERROR_BUTTON_GOTO_TITLE),
				delegate(SystemDialogManager.Button button)
				{
					SceneManager.ResetScene(ScenePattern.Login);
				});
				yield break;
			}

            // 情報アイコン更新
            var town = SceneManager.FindWorker<TownDrawSceneWorker>();
            // Information icons are refreshed only while the town root is active.
            if (town != null && town.Root.gameObject.activeSelf) {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixInformationIcon).With(MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo));
            }

			GetMainNoticeInfo.Response mainNoticeInfo = (GetMainNoticeInfo.Response)serviceList.GetServiceResponse<GetMainNoticeInfo>();
			yield return StartCoroutine(CoUpdateNews(mainNoticeInfo));

			yield return StartCoroutine(CoUpdateAll(isStopEvent));

			TutorialUtility.NotifyGuideReady(GuideSequence.Tutorial135); // [UI] Main_bnr_014_YuHiPanel

			isFromOtherScreen = false;
		}

		/// <summary>
		/// Pushes the given data to the top bar, menu, hometown and success players; any null
		/// argument is skipped.
		/// </summary>
		private IEnumerator CoUpdateOutline(GetStrengtheningMenuInfo.Response strengtheningMenuInfo, GetSuccessPlayers.Response getSuccessPlayers, GetHomeTownInfo.Response homeTownInfo) {
			PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));
			UpdateMainMenu();

			// メインメニュー更新
			if (strengtheningMenuInfo != null) {
				UpdatePowerUpMenu(strengtheningMenuInfo);
			}
			
			// HomeTown
			if (homeTown != null) {
				if (homeTownInfo != null) {
					homeTown.UpdateHometownOutline(homeTownInfo);
				}

				homeTown.OnUpdateUserStatus();
			}

			// 成功選手更新
			if (getSuccessPlayers != null) {
				// Started without waiting, so this coroutine finishes immediately.
				StartCoroutine(CoUpdateSuccessPlayers(getSuccessPlayers.successPlayers));
			}

			yield break;
		}

		/// <summary>
		/// Applies the stored batch responses to the model, refreshes GvG data and notifications,
		/// updates the display, then decides on events, tournament, color dialog and web view.
		/// </summary>
		private IEnumerator CoUpdateAll(bool isStopEvent) {
			// 時間を更新
			GetGameDateTime.Response gameDateTime = (GetGameDateTime.Response)serviceList.GetServiceResponse<GetGameDateTime>();
			if (serviceList.CheckError<GetGameDateTime>()) {
				yield break;
			}
            // ※サーバが指定の時刻を返すように設定しているため
            //   返却されなかった場合は接続先が間違ってるとみなして
            //   現在の時刻を取得するような処理はやめる
            if (gameDateTime != null && !isSkipUpdate) {
            	RealServerTime.SetRealServerTime(gameDateTime.gameDateTime);    	
            }

			// 時間が決まってから設定する
			StartCoroutine(EffectPanel.SetData(MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo));

			// メインメニュー情報更新
			GetStrengtheningMenuInfo.Response strengtheningMenuInfo = (GetStrengtheningMenuInfo.Response)serviceList.GetServiceResponse<GetStrengtheningMenuInfo>();
			if (serviceList.CheckError<GetStrengtheningMenuInfo>()) {
				yield break;
			}
			// Only non-null responses replace the stored data, so a batch without success players
			// keeps the previous list.
			if (strengtheningMenuInfo != null) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.StrengtheningMenuInfo = strengtheningMenuInfo;
			}

			// 成功選手更新
			GetSuccessPlayers.Response getSuccessPlayers = (GetSuccessPlayers.Response)serviceList.GetServiceResponse<GetSuccessPlayers>();
			if (serviceList.CheckError<GetSuccessPlayers>()) {
				yield break;
			}
			if (getSuccessPlayers != null) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.SuccessPlayers = getSuccessPlayers;
			}

			// HomeTown情報取得
			GetHomeTownInfo.Response homeTownInfo = (GetHomeTownInfo.Response)serviceList.GetServiceResponse<GetHomeTownInfo>();
			if (serviceList.CheckError<GetHomeTownInfo>()) {
				yield break;
			}
            if (homeTownInfo != null) {
            	MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo = homeTownInfo;
            }

			GetGuildSummaryInfo.Response guildSummaryInfo = (GetGuildSummaryInfo.Response)serviceList.GetServiceResponse<GetGuildSummaryInfo>();
			if (serviceList.CheckError<GetGuildSummaryInfo>()) {
				yield break;
			}

			if( guildSummaryInfo != null ) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = guildSummaryInfo;
			}
			// Stored even when null. A positive event id triggers three more requests keyed by it,
			// and a failure there ends this method.
			MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse = (GetGvgEventInfo.Response)serviceList.GetServiceResponse<GetGvgEventInfo>();
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse != null) {
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse.eventId > 0) {
					ProtocolServiceList _service_list = new ProtocolServiceList();
					GetGvgBoostTimeRemainingSec serviceDrive = new GetGvgBoostTimeRemainingSec();
					serviceDrive.request.eventId = MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse.eventId;
					_service_list.Add( serviceDrive );
					GetGvgBonusTimeRemainingSec serviceBonus = new GetGvgBonusTimeRemainingSec();
					serviceBonus.request.eventId = MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse.eventId;
					_service_list.Add( serviceBonus );
					GetGuildPointInfo serviceGp = new GetGuildPointInfo();
					serviceGp.request.eventId = MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse.eventId;
					_service_list.Add( serviceGp );

					var _multi_api = ProtocolManager.RequestMulti( _service_list, false );
					yield return WaitTask( _multi_api );

					if( !_multi_api.isSuccess ) {
						yield break;
					}
					MonoBehaviourSingleton<ApplicationModel>.Instance.gvgBonusTimeRemainingSecResponse = (GetGvgBonusTimeRemainingSec.Response)_service_list.GetServiceResponse<GetGvgBonusTimeRemainingSec>();
					MonoBehaviourSingleton<ApplicationModel>.Instance.gvgBoostTimeRemainingSecResponse = (GetGvgBoostTimeRemainingSec.Response)_service_list.GetServiceResponse<GetGvgBoostTimeRemainingSec>();
					MonoBehaviourSingleton<ApplicationModel>.Instance.gvgGuildPointInfoResponse = (GetGuildPointInfo.Response)_service_list.GetServiceResponse<GetGuildPointInfo>();
				}
				PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.UpdateOwnerGuild));
			}

			// The GP notification is scheduled only while both GvG responses are present;
			// otherwise it is removed.
			if( MonoBehaviourSingleton<ApplicationModel>.Instance.gvgGuildPointInfoResponse != null
				&& MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse != null ) {
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set( LocalNotificationHelper.NotifyKey.GP,
					MonoBehaviourSingleton<ApplicationModel>.Instance.gvgGuildPointInfoResponse.recoverySec,
					MonoBehaviourSingleton<ApplicationModel>.Instance.gvgEventInfoResponse.endAt,
					GetText( TextId.OPTION_NOTICE_GP_RECOVERY ) );
			} else {
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset( LocalNotificationHelper.NotifyKey.GP );
			}

			if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo != null ) {
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set( LocalNotificationHelper.NotifyKey.Trainer,
					MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.campEventInfo.trainerTotalAppearanceTime,
					MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.campEventInfo.trainingCampEndTime,
					GetText( TextId.OPTION_NOTICE_TRAINER_RECOVERY ) );
			} else {
				MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Reset( LocalNotificationHelper.NotifyKey.Trainer );
			}

			yield return StartCoroutine(CoUpdateOutline(strengtheningMenuInfo, getSuccessPlayers, homeTownInfo));

			// チーム変色チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.isChangedColor != 0 && !isSkipUpdate) {
				isChangedTeamColor = true;
			}

			// イベントチェックが止まっていればここで終了
			if (isStopEvent && coEventCheckCycle == null) {
				yield break;
			}

			// チュートリアル直後なので例外でスキップするフラグを落とす
			isAfterTutorialFinish = false;
			
			// 演出再生
			if (SceneManager.FindWorker<EventPlayerSceneWorker>()==null) {
				if (!IsEventIgnore()) {
					if (MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.FindAll(x=>!x.eventInfoList.IsNullOrEmpty()).Count > 0) {
						StartEventPlayer();
						yield break; // 終了
					}
				}

			   // トーナメントチェック
				if (!isSkipUpdate) {
					GetTournamentEventConfirm.Response tournamentEventConfirm = (GetTournamentEventConfirm.Response)serviceList.GetServiceResponse<GetTournamentEventConfirm>();
					yield return StartCoroutine(ShowTournamentEvent(tournamentEventConfirm));
				}

				// Polling starts here unless the color dialog is pending.
				if (isChangedTeamColor) {
					StartCoroutine(playTween.CoAnimationPlay(teamColorChangeDialog, TeamColorDialogAnimation));
				}
				else {
					StartEventCheckCycle();
				}

				// Same ending as the login flow; outside the tutorial the banner mode is also
				// reset after the web view.
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.isBeginnerSecretary == 0 && ! MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {        
					PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.StartBeginnersLeagueAfterTutorial));
				} else {
					//WebView
					yield return StartCoroutine(OpenInformationWebView());
					if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
						topBar.ChangeBannerMode(TopBarSceneWorker.Mode.Main, false);
					}
					PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.Operational));
				}
			}
		}

		/// <summary>
		/// Invoked with a delay from LeaveTopScreen so the menu is reset for its next opening.
		/// </summary>
		private void ReadyOpeningAnime() {
			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.OpeningReady));
		}

		//演出を入れない条件はここに
		private bool IsEventIgnore() {
			// Events are suppressed during the tutorial and on throttled refreshes.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial ||
				isSkipUpdate) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Builds the information URL request for the platform id Apptopia.
		/// </summary>
		private ProtocolServiceBase GetInformationURLProtocol() {
			GetInformationURL getInformationURL = new GetInformationURL();
			getInformationURL.request.platformId = (int)GetInformationURL.Platform.Apptopia;
			return getInformationURL;
		}

		//Webview
		private IEnumerator OpenInformationWebView()
		{
			//1日１度も表示しないはずが、次の日もターゲットになる問題の対処
			if(MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore)
			{
				// 確認時刻が保存されていない場合は初回起動時として扱う
				if (MonoBehaviourSingleton<PrefsManager>.Instance.WebViewInformationConfirmTime == string.Empty) {
					// An empty confirm time is treated as a first run and clears the do-not-show
					// flag.
					MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore = false;
					MonoBehaviourSingleton<PrefsManager>.Instance.Save();
				}
				else {
					// The flag holds only for the calendar day it was set; a different year, month
					// or day of server time clears it.
					DateTime confirmTime = DateTime.Parse(MonoBehaviourSingleton<PrefsManager>.Instance.WebViewInformationConfirmTime);
					DateTime serverTime = RealServerTime.GetCurrentRealTime();
					if ( (confirmTime.Year != serverTime.Year)
						|| (confirmTime.Month != serverTime.Month)
						|| (confirmTime.Day != serverTime.Day) ) {
							MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore = false;
							MonoBehaviourSingleton<PrefsManager>.Instance.Save();
					}
				}
			}

			// Opens the first information URL from the last batch, at most once per static flag,
			// and waits until the web view closes.
			if (isWebViewOpened) {
				yield break;
			}

			if(MonoBehaviourSingleton<PrefsManager>.Instance.WebViewNoMore) {
				yield break;
			}

			GetInformationURL.Response response = (GetInformationURL.Response)serviceList.GetServiceResponse<GetInformationURL>();
			if(response != null) {
				if(response.urlList!=null && (response.urlList.Count>0)) {
					//表示
					bool isBusy = true;
					WebViewHelper.Open(response.urlList[0], true, () => { isBusy = false; }, true);
					while (isBusy) {
						yield return null;
					}
				}
			}
			// Set even when no URL was returned, so later batches stop requesting it.
			isWebViewOpened = true;
		}
		
		//情報更新時の情報取り込みを別関数で行う
		private static void ImportUpdateUserStatus(UpdateUserStatus.Response response) {
			// A non-zero status imports nothing, so the model keeps its previous values.
			if (response.status != 0) {
				return;
			}
			//ユーザ情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
			//チーム情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
			//コイン枚数情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
			//マップ情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.mapInfo = response.mapInfo;
			//道情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.roadInfo = response.roadInfo;
			//建物情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo = response.facilityInfo;
			//タスク情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = response.taskInfo;
			//演出情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo = response.effectInfo;
			//ビギナーズリーグ状態
			MonoBehaviourSingleton<ApplicationModel>.Instance.beginnersLeagueState = response.beginnersLeagueState;
			//FC情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.functionConrolInfoList = response.functionControlInfoList;
			//YC販売中フラグ
			MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale = response.isYCSale == 1 ? true : false;

			MonoBehaviourSingleton<ApplicationModel>.Instance.scheduleUpdating = response.scheduleUpdating == 1 ? true : false;

			//イベント
			if(!IsEventIgnoreByTutorial()) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = response.eventGroupInfo;
			}

			//ドリスカボーナス
			MonoBehaviourSingleton<ApplicationModel>.Instance.scoutBonusInfo = response.scoutBonusInfo;
			//次ゲーム情報
			MonoBehaviourSingleton<ApplicationModel>.Instance.nextGameInfo = response.nextGameInfo;
			//メインアイコン
			MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo = response.mainIconInfo;
			//バナー
			MonoBehaviourSingleton<ApplicationModel>.Instance.updateBannerTime = response.updateBannerTime;
			//秘書
			MonoBehaviourSingleton<ApplicationModel>.Instance.hideSecretary = response.hideSecretary == 1 ? true : false;

			MonoBehaviourSingleton<ApplicationModel>.Instance.exciteMatchEventStatus = (CommonDefine.EventStatus)response.exciteMatchEventStatus;
			MonoBehaviourSingleton<ApplicationModel>.Instance.exciteEventEndTime = response.exciteMatchEventRemaingSec;

			// A null summary gives an end time of 0.
			MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutEndTime = response.dreamScoutSummary != null ? response.dreamScoutSummary.endTime : 0;
			MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary = response.dreamScoutSummary;

			MonoBehaviourSingleton<ApplicationModel>.Instance.exciteMatchEventOverSoon = response.exciteMatchEventOverSoon == 1 ? true : false;

			MonoBehaviourSingleton<ApplicationModel>.Instance.pennantMedalInfo = response.pennantMedalInfo;

			// Empty event groups are removed so later non-empty checks match the stored groups.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo != null) {
				MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo.RemoveAll(x=>x.eventInfoList.IsNullOrEmpty());
			}
		}

		//===========================================
		//
		// イベント休止条件に、チュートリアル中かを加えた
		//
		public static bool IsEventIgnoreByTutorial() {
			// Events are ignored during the tutorial, or right after it while the top worker's
			// isAfterTutorialFinish is set.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial){
				return true;
			}
			TopSceneWorker worker = SceneManager.FindWorker<TopSceneWorker>();
			if (worker != null && worker.isAfterTutorialFinish) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the service so callers can WaitTask on it; the callback is skipped once this
		/// worker is destroyed, and the request type is fixed at 1.
		/// </summary>
		private ProtocolService.GetPennantReward RequestGetPennantReward(int rank, Action<ProtocolService.GetPennantReward.Response> onAction = null) {
			var service = new ProtocolService.GetPennantReward();
			service.request.leagueRank = rank;
			service.request.type = 1;
			ProtocolManager.RequestUsual(service, s => {
				if(IsDestroied()) return;
				var result = service.response;
				onAction.Call(result);
			});
			return service;
		}

		/// <summary>
		/// Same pattern as RequestGetPennantReward, for the given news type.
		/// </summary>
		private ProtocolService.GetPennantNews RequestGetPennantNews(int type, Action<ProtocolService.GetPennantNews.Response> onAction = null) {
			var service = new ProtocolService.GetPennantNews();
			service.request.newsType = type;
			ProtocolManager.RequestUsual(service, s => {
				if(IsDestroied()) return;
				var result = service.response;
				onAction.Call(result);
			});
			return service;
		}

		/// <summary>
		/// Fetches tournament events into eventInfoList. On a non-zero status the previous value is
		/// kept.
		/// </summary>
		private IEnumerator GetTournamentEvent() {
			var service = new ProtocolService.GetTournamentEvent();
			ProtocolManager.RequestUsual(service, delegate (ProtocolService.GetTournamentEvent s) {
				var response = service.response;

				if (response.status == 0) {
					MainIconInfo info = MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo;
					// While a rookie quest is active outside the tutorial, tournaments of type 1
					// are left out.
					if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial &&
						info.rookieQuestId > 0 && info.rookieQuestNum > 0) {
						eventInfoList = response.tournamentEventInfoList.Where(t => t.tournamentType != 1).ToList();
					} else {
						eventInfoList = response.tournamentEventInfoList;
					}
				}
			});
			yield return WaitTask(service);
		}

		/// <summary>
		/// Runs SetSecretaryData only when not in the tutorial, the confirm response is valid with
		/// a non-zero eventFlag, and at least one tournament event remains.
		/// </summary>
		private IEnumerator ShowTournamentEvent(GetTournamentEventConfirm.Response response) {
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				yield break;
			}
			if (response == null || response.status != 0) {
				yield break;
			}
			if (response.eventFlag == 0) {
				yield break;
			}
			yield return StartCoroutine(GetTournamentEvent());
			if (eventInfoList == null || eventInfoList.Count <= 0) {
				yield break;
			}
			yield return StartCoroutine(SetSecretaryData());
		}

		/// <summary>
		/// Reports whether the banners changed since the last call. The first call or a different
		/// count stores the new list and returns true.
		/// </summary>
		private bool IsChangeBannerInfo(List<BannerInfo> bannerInfos) {
			if(currentBannerInfos == null) {
				currentBannerInfos = bannerInfos;
				return true;
			}
			if(currentBannerInfos.Count != bannerInfos.Count) {
				currentBannerInfos = bannerInfos;
				return true;
			}
			// Example: stored [A, B] and new [A, C] returns true because B has no match. In this
			// case the stored list is kept. A reordering of the same banners returns false.
			foreach(BannerInfo banner in currentBannerInfos) {
				List<BannerInfo> list = bannerInfos.FindAll(x=>banner.isEqual(x));
				if(list.Count == 0) {
					return true;
				}
			}
			return false;
		}
	}
}
