/*
 * Runs the results screen that lists games the user has not yet confirmed, lets them open each
 * game's scoreboard or a full or digest replay, and confirms the viewed games with the server on
 * close. Start loads the scoreboard prefab and gets a games response, either from the tutorial
 * file or from the static UnknownGameResponse. ProcessUnknownGames then cuts that response down to
 * one day, series and round, fills gameResultList through SetGameResultListData, and assigns
 * ListType, whose setter rebuilds the rows. Buttons reach OnClickButton by name, and other scenes
 * reach OnReceivedCue. Viewing a game marks it checked and adds its points once, ChangeYP sends
 * those points to the top bar, and UpdateCheckedGame selects the next unviewed row. The static
 * lists outlive the scene and shrink as games are confirmed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;
using Zentenix.MessageId;
using Zentenix.ProtocolService;
using Zentenix.Result;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public partial class ResultSceneWorker : SceneWorker, ICueReceiver<GameResultCue>
	{
		/// <summary>
		/// Inspector references for the main list panel. The ListType setter, ShowGameResultList
		/// and the close-list methods fade these buttons in and out as the list is shown or hidden.
		/// </summary>
		[System.Serializable]
		public class GameResultCollection
		{
			public GameObject ParentPanel;
			public PropertyReference Season;
			public PropertyReference Pennant;
			public GameObject ScoreBoardButton;
			public GameObject CollectiveGameButton;
			public GameObject CloseWindowButton;
		}
		
		/// <summary>
		/// Buttons shown over a scoreboard opened from the list. gameNumber holds the id of the
		/// game whose scoreboard was shown last, and CloseScoreBoard reads it to decide whether the
		/// next button still needs a fade-out.
		/// </summary>
		[System.Serializable]
		public class ScoreBoardCollection
		{
			public GameObject ParentPanel;
			public GameObject NextGameButtton;
			public GameObject ReturnButton;

			public long gameNumber;
		}
		
		/// <summary>
		/// Replay choice buttons. Buttons and NextGameButtons are two alternate groups: "Button_3D"
		/// shows Buttons and hides NextGameButtons, and "Button_Next" in replay mode does the
		/// reverse, so that Full or Digest then moves on to the next game.
		/// </summary>
		[System.Serializable]
		public class BaseBallSceneCollection
		{
			public UIButton GameViewButton;
			public UIButton FullSceneButton;
			public UIButton DigestSceneButton;
			public UIButton FullSceneNextGameButton;
			public UIButton DigestSceneNextGameButton;
			public UIButton ScoreBoardNextGameButton;
			
			public GameObject Buttons;
			public GameObject NextGameButtons;
		}
		
		/// <summary>
		/// Side panel that changes as games are confirmed. SetUnknownGameInfo picks mode and
		/// UpdateInfo switches on it: 0 pennant ranking, 1 climax, 3 D league reward (also used for
		/// pennant beginner seasons), 4 interleague ranking. Mode 2, champion, updates nothing in
		/// UpdateInfo.
		/// </summary>
		[System.Serializable]
		public class UnknownGameInfoCollection
		{
			public int mode;
			public UnknownGamePennantRank PennantRank;
			public UnknownGamePennantRank InterLeagueRank;
			public UnknownGameClimaxTornament ClimaxResult;
			public UnknownGameDLeague DLeagueReward;
		}

		/// <summary>
		/// Cut-in effects played over the list. Both coroutines return only after the longest child
		/// tween has had time to finish, so a caller that yields on them resumes after the effect.
		/// </summary>
		[System.Serializable]
		public class CutInCollection
		{
			public GameObject WinningCutInEffect;
			public GameObject NewRecordEffect;
			public GameObject NoHitNoRunText;
			public GameObject MagicText;
			public GameObject PerfectText;
			public GameObject NewRecoredText;

			/// <summary>
			/// Plays the winning cut-in. When the static EffectEnable is false it returns at once,
			/// and playWinning is then left as it was. On the normal path, playWinning is cleared
			/// only after the wait.
			/// </summary>
			public IEnumerator PlayWinning()
			{
				if (!EffectEnable)
				{
					yield break;
				}

				if(SeHandler.Instance != null) SeHandler.Instance.Play(TableId.SE__S_0049);

				float wait = 0f;
				// Each child tween restarts from its beginning, so replaying the cut-in shows the
				// whole animation again rather than its end state.
				foreach (UITweener tween in WinningCutInEffect.GetComponentsInChildren<UITweener>())
				{
					tween.ResetToBeginning();
					tween.PlayForward();
					// Waits for the longest delay + duration among the child tweens, so the cut-in
					// ends only after every tween.
					if (tween.delay + tween.duration > wait)
					{
						wait = tween.delay + tween.duration;
					}
				}

				yield return new WaitForSeconds(wait);
				playWinning = false;
			}

			/// <summary>
			/// Shows exactly one caption: all four are hidden first, then the one for cutin is
			/// turned on. Example: a cutin equal to GameResultCutInType.Perfect shows PerfectText,
			/// and any value that is not Magic, NoHitter or Perfect shows NewRecoredText. Unlike
			/// PlayWinning, this does not touch playWinning.
			/// </summary>
			public IEnumerator PlayNewRecord(int cutin)
			{
				if (!EffectEnable)
				{
					yield break;
				}

				NGUITools.SetActive(NoHitNoRunText, false);
				NGUITools.SetActive(MagicText, false);
				NGUITools.SetActive(PerfectText, false);
				NGUITools.SetActive(NewRecoredText, false);

				switch ((GameResultCutInType)cutin)
				{
				case GameResultCutInType.Magic:
					NGUITools.SetActive(MagicText, true);
					break;
				case GameResultCutInType.NoHitter:
					NGUITools.SetActive(NoHitNoRunText, true);
					break;
				case GameResultCutInType.Perfect:
					NGUITools.SetActive(PerfectText, true);
					break;
				default:
					NGUITools.SetActive(NewRecoredText, true);
					break;
				}

				if(SeHandler.Instance != null) SeHandler.Instance.Play(TableId.SE__S_0045);

				float wait = 0f;
				// Same longest delay + duration wait as PlayWinning. With no child tweens, wait
				// stays 0.
				foreach (UITweener tween in NewRecordEffect.GetComponentsInChildren<UITweener>())
				{
					tween.ResetToBeginning();
					tween.PlayForward();
					if (tween.delay + tween.duration > wait)
					{
						wait = tween.delay + tween.duration;
					}
				}
				yield return new WaitForSeconds(wait);
			}
		}

		
		public GameResultCollection gameResultCollection;
		public ScoreBoardCollection scoreBoradCollection;
		public BaseBallSceneCollection GameSceneCollection;
		public UnknownGameInfoCollection UnknownGameCollection;
		public CutInCollection CutInItems;
		/// <summary>
		/// Champion series panel. The ListType setter shows it in place of the list panel for
		/// Champion lists, and SetDataUnknown builds the champion rows into gameResultListObjects.
		/// </summary>
		public ChampionSeriesValue ChampionValue;
		
		/// <summary>
		/// Its UIPlayTweens are reset to the beginning at the start of Start and played forward at
		/// the end of Start, once the list is built.
		/// </summary>
		public GameObject debugOpenButton;
		public GameObject debugCollectiveOpenButton;
		public UIButton DebugEffectButton;
		
		public GameObject GameListPrefab;
		public UIScrollView ScrollViewNew;
		public GameObject GameResultChampionPrefab;
		public UIScrollView ChampionScrollView;
		public GameObject gameResultListPrefab;
		public GameObject backgroundWindow;
		public GameObject resultWindow;
		public GameObject PlayTweenPrefab;
		public GameObject ResultUIroot;
		public GameObject ResultScene;
		public UIPlayTween PanelGameBrowseOpenTween;
		
		/// <summary>
		/// Loaded from the UI asset "panel_scoreboard_root_new" in Start and cleared in OnDestroy.
		/// Every scoreboard this worker creates, under the list or in the game scene, is a child
		/// made from this prefab.
		/// </summary>
		public GameObject ScoreBoardPrefab { get; private set; }

		public GameObject ScoreBoardParent;

		/// <summary>
		/// Global switch for the cut-in effects. When it is false, both cut-ins return at once and
		/// ShowGameResultList enables the close button. Start sets it back to true on each load.
		/// </summary>
		public static bool EffectEnable = true;
		
		/// <summary>
		/// Receiver for the game last sent to a replay. It is static and is handed to the replay
		/// scene. OpenScoreBoardInGameScene reuses it, and the tutorial scoreboard reuses it too.
		/// </summary>
		public static ScoreBoardWorker.ScoreBoardReceiver ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver();
		/// <summary>
		/// Filled by CreateLatestGameList from today's games. RequestGetUnknownGames falls back to
		/// it when the cached response has no games.
		/// </summary>
		public static List<GameResult> LatestGameList = new List<GameResult>();
		/// <summary>
		/// Source list for CreateLatestGameList and SelectCurrentGames. CreateGameIdList removes
		/// confirmed games from it.
		/// </summary>
		public static List<GameResult> CollectiveGameList = new List<GameResult>();
		private static List<GameResult> CurrentGameList = new List<GameResult>();

		/// <summary>
		/// Static, so it survives scene loads. Start reuses it when it has games,
		/// RequestGetUnkwonGamesUpdate replaces it, and CreateGameIdList and CreateLatestGameList
		/// remove games and ranking snapshots from it.
		/// </summary>
		public static GetUnknownGames.Response UnknownGameResponse = new GetUnknownGames.Response();
		
		/// <summary>
		/// Set to true only when RequestGetUnknownGames fell back to LatestGameList, and reset to
		/// false on every call. With it set, a pennant list of the current day counts as Today
		/// instead of Collective.
		/// </summary>
		public static bool LatestFlag = false;
		
		/// <summary>
		/// Cleared by PlayWinning after its wait and by OnReceived_CutIn when a scoreboard is open.
		/// </summary>
		public static bool playWinning = false;
		
		/// <summary>
		/// Ranking snapshots moved out of UnknownGameResponse by CreateLatestGameList, paired one
		/// to one with the pennant games in LatestGameList. RequestGetUnknownGames copies them back
		/// into the response on fallback.
		/// </summary>
		private static List<PennantRankingList> LatestRankingList = new List<PennantRankingList>();
		
		public ResultListManager ResultManager;
		
		
		// データストア
		private GameScoreCache cacheCollection = new GameScoreCache();

		/// <summary>
		/// Backing field. The ListType setter can store a different value from the one assigned
		/// (ClimaxCol or ChampionCol), and the getter then returns that value.
		/// </summary>
		private ResultListDataType listType;
		
		/// <summary>
		/// Assigning rebuilds the screen even when the value is unchanged. Non-champion types clear
		/// the rows, fade in the background and add rows from gameResultList. Champion instead
		/// shows the champion panel and lets ChampionValue build the rows. Every assignment ends
		/// with ShowGameResultList, so selection, masks and button states are refreshed after each
		/// rebuild.
		/// </summary>
		private ResultListDataType ListType
		{
			get
			{
				return listType;
			}
			set
			{
				NGUITools.SetActive(gameResultCollection.ParentPanel, true);
				NGUITools.SetActive(ChampionValue.gameObject, false);
				listType = value;
				
				switch (value)
				{
				case ResultListDataType.Today:
					// Hidden before the rows are built. AddGameResultListData may show it again
					// for a D league list with more than two groups.
					gameResultCollection.CollectiveGameButton.SetActive(false);
					ClearResultListObjects();
					CreatePlayTweenAnimation(backgroundWindow, ResultSceneAnimationType.FadeIn);
					AddGameResultListData(gameResultList);
					break;
				case ResultListDataType.Climax1st:
				case ResultListDataType.Climax2nd:
				case ResultListDataType.Climax3rd:
					// List<T>.FindAll never returns null, so the first two tests are always true.
					// Because && binds tighter than ||, every climax list therefore becomes
					// ClimaxCol. CollectiveGameButton is left as it was, not hidden.
					if(gameResultList.FindAll(x => x.gameSeries == 1 && x.round == 1) != null && 
					   gameResultList.FindAll(x => x.gameSeries == 1 && x.round == 2) != null || 
					   gameResultList.FindAll(x => x.gameSeries == 1).Count >= 3)
					{
						listType = ResultListDataType.ClimaxCol;
					}
					else
					{
						gameResultCollection.CollectiveGameButton.SetActive(false);
					}
					ClearResultListObjects();
					CreatePlayTweenAnimation(backgroundWindow, ResultSceneAnimationType.FadeIn);
					AddGameResultListData(gameResultList);
					break;
				case ResultListDataType.Collective:
					// Collective lists are the one case where the collective button is turned on
					// before the rows are added.
					gameResultCollection.CollectiveGameButton.SetActive(true);
					ClearResultListObjects();
					CreatePlayTweenAnimation(backgroundWindow, ResultSceneAnimationType.FadeIn);
					AddGameResultListData(gameResultList);
					break;
				case ResultListDataType.Champion:
					NGUITools.SetActive(gameResultCollection.ParentPanel, false);
					NGUITools.SetActive(ChampionValue.gameObject, true);
					CreatePlayTweenAnimation(ChampionValue.gameObject, ResultSceneAnimationType.FadeIn);
					CreatePlayTweenAnimation(backgroundWindow, ResultSceneAnimationType.FadeIn);
					// SetDataUnknown replaces gameResultListObjects through its out argument. When
					// it returns true, the stored type becomes ChampionCol and the collective
					// button fades in.
					if (ChampionValue.SetDataUnknown(gameResultList, out gameResultListObjects))
					{
						listType = ResultListDataType.ChampionCol;
						CreatePlayTweenAnimation(gameResultCollection.CollectiveGameButton, ResultSceneAnimationType.FadeIn);
					}
					break;
				}

				// Runs for every type and plays the return button's fade-in group. That group
				// belongs to the same button whose fade-out Start hooks to ChangeGameResult.
				ShowGameResultList(scoreBoradCollection.ReturnButton);
			}
		}
		
		/// <summary>
		/// The scroll view's starting y position and clip offset, recorded in Start before the old
		/// rows are destroyed. "Button_Return" passes them to GameListSetAnimation.
		/// </summary>
		private float scrollWindowY;
		private Vector2 scrollWindowOffset;

		/// <summary>
		/// Season of the listed games, set in SetGameResultListData. It is pennantCnt, or one less
		/// (at least 1) when the games are dated after the current pennant day.
		/// </summary>
		private int season;

		/// <summary>
		/// Set from checkGame.day in ProcessUnknownGames, then in SetGameResultListData from the
		/// last game that has a result. Update accepts the skip only while it is above 0, and 7
		/// selects the post season caption.
		/// </summary>
		private int _PennantDay;
		public int PennantDay
		{
			get
			{
				return _PennantDay;
			}
			set
			{
				_PennantDay = value;
			}
		}

		/// <summary>
		/// 1 to 3 for Climax1st to Climax3rd, and 0 for every other list. SetGameResultListData
		/// uses it to admit only that round's climax games.
		/// </summary>
		private int climaxCurrentRound;

		/// <summary>
		/// Ranking snapshots, one per pennant game in order. UpdateInfo shows the snapshot at
		/// CheckGameCount when a game is confirmed.
		/// </summary>
		private List<PennantRankingList> pennantRankings = new List<PennantRankingList>();
		
		/// <summary>
		/// Group row objects from ResultManager. These differ from gameResultListObjects, which
		/// hold one object per game, and the scroll animation and the climax next-row reveal both
		/// walk this list.
		/// </summary>
		private List<GameObject> GameLists = new List<GameObject>();

		// 自分のコントロールする「ゲーム一覧」データ
		private List<GameResultList> gameResultList;
		
		// [UI]表示している「ゲーム一覧」データ
		private List<GameResultList> displayResultList;
		
		// [UI]表示しているゲームのオブジェクト
		private List<GameObject> gameResultListObjects;

		/// <summary>
		/// Points of games viewed for the first time, added once per game. ChangeYP sends them to
		/// the top bar and resets this to 0.
		/// </summary>
		private int currentGameYP = 0;

		/// <summary>
		/// Built on the first cue in OnReceivedCue, then reused.
		/// </summary>
		private Cue.CallBackTable<GameResultCue> grCallBackTable;
		
		/// <summary>
		/// Ids of champion games whose win count was already applied.
		/// </summary>
		private List<long> confirmedChampion = new List<long>();

		// homeid
		long homeTeamId;
		// visitorid
		long visitorTeamId;

		/// <summary>
		/// Scoreboard opened over the list. Non-null means one is open. ChangeGameResult and
		/// OnReceived_ConfirmedChampion poll it until it is destroyed, and the replay methods read
		/// ScoreBoardWorker.OpenGameId instead of the chosen row while it exists.
		/// </summary>
		ScoreBoardWorker ScoreBoard;
		
		/// <summary>
		/// Scoreboard opened inside the replay scene, under the core root rather than
		/// ScoreBoardParent. OpenScoreBoardInGameScene builds it only when this is null.
		/// </summary>
		ScoreBoardWorker GameSceneScoreBoard;

		/// <summary>
		/// True while the list is hidden behind a scoreboard or replay. It is set by
		/// "Button_Scoreboad", "Button_Full" and "Button_Digest", and cleared by "Button_Return".
		/// While it is true, champion confirmations play no cut-in.
		/// </summary>
		bool resultListInBackground = false;

		/// <summary>
		/// Index of the next ranking snapshot. UpdateInfo advances it once per confirmed game and
		/// caps it at gameResultList.Count - 1.
		/// </summary>
		private int CheckGameCount;

		/// <summary>
		/// OnReceived_RemoveEmptyGame waits while this is true before removing placeholder games.
		/// </summary>
		private bool collective;

		/// <summary>
		/// Replay kind last opened: Full, Digest or ScoreBoard. "Button_Next" reads it to choose
		/// between stepping the scoreboard and reopening the Full/Digest choice, and None counts as
		/// ScoreBoard there.
		/// </summary>
		private ScoreBoardWorker.BrowseGameType prevBrowseType;

		/// <summary>
		/// Game id last requested for a replay. OpenScoreBoardMethod opens the scoreboard for this
		/// game.
		/// </summary>
		private long viewGameId;
		
		/// <summary>
		/// The lists and Root must exist before Start, because Start and the setter use them.
		/// Browse type starts as None, which "Button_Next" treats as ScoreBoard.
		/// </summary>
		override public void Awake()
		{
			base.Awake();
			AllowInput = true;

			gameResultListObjects = new List<GameObject> ();
			gameResultList = new List<GameResultList> ();
			Root = ResultUIroot.GetComponent<UIRoot>();
			prevBrowseType = ScoreBoardWorker.BrowseGameType.None;
		}
		
		/// <summary>
		/// Unregisters the cue receiver added in Start and clears the help id outside the tutorial.
		/// It also empties ScoreBoardWorker's static cache, since the success path of
		/// GetBaseballSceneInfo fills that cache too.
		/// </summary>
		override public void OnDestroy()
		{
			base.OnDestroy ();
			RemoveCueReceiver(this);
			TopBarSceneWorker top = SceneManager.FindWorker<TopBarSceneWorker>();
			if (top != null && !MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				top.HelpButton.ClearSceneId();
			}
			ScoreBoardWorker.cacheCollection.ClearCache ();
			ScoreBoardPrefab = null;
			gameResultListPrefab = null;

			GameListPrefab = null;
			GameResultChampionPrefab = null;
			PlayTweenPrefab = null;
		}
		
		/// <summary>
		/// Order matters here. The open tweens are reset, then assets, the scoreboard prefab and
		/// the atlases are loaded. After that the cue receiver is registered and the games are
		/// loaded and processed, which sets ListType. Only then is the return button's fade-out
		/// tween looked up for the resulting list type, and the open tweens are played.
		/// </summary>
		private IEnumerator Start()
		{
			var opentweens = debugOpenButton.GetComponents<UIPlayTween> ();
			foreach (var tween in opentweens) {
				tween.ResetToBeginning (tween.tweenTarget, tween.tweenGroup);
			}

			// アセット読み込み
			yield return WaitForLoadAsset();
			
			AssetLoader loader = AssetLoader.Create();
			
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.UI, "panel_scoreboard_root_new");
			ScoreBoardPrefab = loader.GetAsset<GameObject>();
			// The loaded prefab is taken before UnLoadAll, and the loaded GameObject is kept in
			// ScoreBoardPrefab.
			loader.UnLoadAll();
			yield return Resources.UnloadUnusedAssets();

			EffectEnable = true;

			while (AtlasManager.IsLoading)
			{
				yield return null;
			}

			if (isPreview)
			{
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if(topBar == null)
				{
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}
			
			AddCueReceiver(Cue.Stream.GameResult, this);
			
			UIPanel window = ScrollViewNew.GetComponent<UIPanel>();
			scrollWindowY = ScrollViewNew.transform.localPosition.y;
			scrollWindowOffset = window.clipOffset;

			// Old children of the scroll view are removed before any rows are built, after its
			// position and clip offset are recorded.
			ScrollViewNew.gameObject.DestroyChildren();
			
			object[] param = SceneManager.GetParameter(ScenePattern.Result);

			ResultListDataType day = ResultListDataType.Today;
			
			// The first scene parameter, when present, is cast to ResultListDataType and picks the
			// initial list; with no parameter the list is Today.
			if (param != null && param.Length > 0)
			{
				day = (ResultListDataType)param[0];
			}
			
			// Without permission the game view button is hidden, so no full or digest replay can
			// be chosen.
			if (!UIBaseballHelper.IsPermitted())
			{
				NGUITools.SetActive(GameSceneCollection.GameViewButton.gameObject, false);
			}
			
			
			// The tutorial reads a fixed games response from a configuration asset instead of the
			// server, and replaces the first game's home team with the user's team.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				// 試合データを手動で登録
				var textJsonAsset = AssetLoader.ResourcesLoad<TextAsset>(AssetLoader.Type.Configuration, "TutorialGameResults");
				UnknownGameResponse = JsonUtility.ToObject<GetUnknownGames.Response>(textJsonAsset.text);
				UnknownGameResponse.gameResults[0].homeTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId;
				// Tutorial data: the first game's home side is the user's team. A teamId of 0 or
				// an empty name falls back to teamInfo.
				if (UnknownGameResponse.gameResults[0].homeTeamId == 0)
				{
					UnknownGameResponse.gameResults[0].homeTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
				}
				UnknownGameResponse.gameResults[0].homeTeamName = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamName;
				if (UnknownGameResponse.gameResults[0].homeTeamName == null || UnknownGameResponse.gameResults[0].homeTeamName.Length <= 0)
				{
					UnknownGameResponse.gameResults[0].homeTeamName = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;
				}
				UnknownGameResponse.gameResults[0].homeTeamLogo = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamIcon;
				// データストアしない
				ProcessUnknownGames(ResultListDataType.Today, UnknownGameResponse);

				// In the tutorial the collective button is hidden. When replays are allowed, the
				// scoreboard button is also disabled, so the guide leads to the game view button;
				// otherwise the guide points at the scoreboard button.
				NGUITools.SetActive(gameResultCollection.CollectiveGameButton, false);

				if (UIBaseballHelper.IsPermitted())
				{
					gameResultCollection.ScoreBoardButton.GetComponent<UIButton>().isEnabled = false;
					StartCoroutine(CoWaitTutorialGameViewButton());
				}
				else
				{
					StartCoroutine(CoWaitTutorialScoreBoardButton());
				}
			}
			else
			{
				// Set only by the callbacks below. When RequestGetUnknownGames ends the scene
				// instead of calling back, the loop below keeps waiting until the object goes
				// away.
				bool isFinish = false;
				// Pennant results without a before ranking are fetched again from the server
				// before processing.
				if(!(UnknownGameResponse.gameResults.IsNullOrEmpty()) && UnknownGameResponse.gameResults[0].gameSeries == 0)
				{
					if(UnknownGameResponse.pennantRankingBefore == null || UnknownGameResponse.pennantRankingBefore.pennantRankings.IsNullOrEmpty())
					{
						// RequestGetUnkwonGamesUpdate replaces the static response on success, and
						// RequestGetUnknownGames then reads it. On error the older cached response
						// is used, since that callback still runs.
						RequestGetUnkwonGamesUpdate(r => {
							RequestGetUnknownGames(day, response => {
								isFinish = true;
							});
						});
					}
					else
					{
						RequestGetUnknownGames(day, response => {
							isFinish = true;
						});
					}
				}
				else
				{
					RequestGetUnknownGames(day, response => {
						isFinish = true;
					});
				}
				
				while(!isFinish)
				{
					yield return null;
				}
				
				// The help button points at the results page only outside the tutorial and only
				// after the games are loaded.
				TopBarSceneWorker topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topbarScene != null)
				{
					topbarScene.HelpButton.SetSceneId(Define.UnifiedUrl.Id.RESULT);
				}
			}

			// The return button's fade-out tween must exist for the current target. Array.Find
			// returns null otherwise, and onFinished would throw.
			GameObject targetObject = (ListType == ResultListDataType.ChampionCol || ListType == ResultListDataType.Champion) ? ChampionValue.gameObject : gameResultCollection.ParentPanel;
			var pts = scoreBoradCollection.ReturnButton.GetComponents<UIPlayTween>();
			var pt = System.Array.Find (pts, p => p.tweenGroup == (int)ResultSceneAnimationType.FadeOut &&
			                             p.tweenTarget == targetObject);

			// Runs each time the return button's fade-out finishes, which ReturnScoreBoard and
			// CloseScoreBoard play.
			EventDelegate.Add(pt.onFinished, () => {
				StartCoroutine(ChangeGameResult());
			});

			foreach (var tween in opentweens) {
				tween.Play (true);
			}

			// Outside the tutorial the skip helper is enabled, either straight away or after the
			// first-time description closes.
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) {
				if (FirstDescriptionHelper.FirstDescriptionCheck (Define.CommonDefine.SecretaryDescription.RESULT)) {
					FirstDescriptionHelper.FirstDescriptionStart (Define.CommonDefine.SecretaryDescription.RESULT,
						() => {
							MonoBehaviourSingleton<EventSkipHelper>.Instance.Enable ();
						});
				} else {
					MonoBehaviourSingleton<EventSkipHelper>.Instance.Enable ();
				}
			}
		}

		void Update() {
			if (Root != null)
			{
				if (Root.gameObject.activeSelf)
				{
					// The skip is ignored until a pennant day is set. It marks every game viewed,
					// adds their points once, and confirms them with the server.
					if (PennantDay > 0 && MonoBehaviourSingleton<EventSkipHelper>.Instance.InvokeSkip()) {
						// The input guard is lifted before the skip runs.
						WindowManager.InputGuard(false);
						DebugSkipUnkwonGame();
						if(SceneManager.FindWorker<EventPlayerSceneWorker>() != null)
						{
							PostCueNR(new EventPlayerCue(Cue.Category.UI, EventPlayerCue.Id.EndUnknownGame));
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds the points of every unviewed game, marks all games viewed and flushes the points.
		/// The confirm request then removes the games from the static lists and, on success, closes
		/// the result UI.
		/// </summary>
		private void DebugSkipUnkwonGame()
		{
			foreach (var g in gameResultList) {
				if (!g.IsChecked) {
					currentGameYP += g.point;
				}
				g.IsChecked = true;
			}
			ChangeYP ();
			RequestUnknownGameConfirmed ();
		}
		
		/// <summary>
		/// Used to tell how many time slots a day's games span.
		/// </summary>
		private int CountSameTimeGame(List<GameResult> results)
		{
			if (results.IsNullOrEmpty())
			{
				return 0;
			}
			
			// Counts runs of equal schedules, one more each time the schedule changes. Example:
			// A,A,B,A gives 3.
			int count = 1;
			string current = results[0].schedule;
			foreach (var r in results)
			{
				if (r.schedule != current)
				{
					current = r.schedule;
					count++;
				}
			}
			return count;
		}
		
		// シーンがPushされたとき

		override public void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
		}

		// シーンがPopされたとき

		override public void OnRemovedWorker(SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);
		}

		/// <summary>
		/// 未確認試合情報を取得する
		/// </summary>
		public void RequestGetUnknownGames(ResultListDataType type, System.Action<GetUnknownGames.Response> onAction = null, bool update = false)
		{
			// This never sends a request. The handler is fed a stored response through
			// ReceiveResponse, either the cached UnknownGameResponse or one built from
			// LatestGameList, and the update parameter does not change this.
			GetUnknownGames request = new GetUnknownGames();
			
			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetUnknownGames.Response responseData = s.responseObject as GetUnknownGames.Response;
				if (responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					// On success ProcessUnknownGames returns true only when it closed the scene,
					// and then onAction is skipped. A server error still calls onAction.
					if (ProcessUnknownGames(type, responseData))
					{
						return;
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
				if (onAction != null)
				{
					onAction(responseData);
				}
			};

			// Reset on each call, so LatestFlag only stays true when this call used the
			// latest-list fallback.
			LatestFlag = false;
			
			// Reuses a cached response when one exists. Otherwise it falls back to the latest list
			// (LatestFlag makes that a Today list). If neither exists, it ends the unknown games
			// event and closes the scene.
			if(UnknownGameResponse != null && UnknownGameResponse.gameResults != null && UnknownGameResponse.gameResults.Count > 0)
			{
				request.response = UnknownGameResponse;
				request.ReceiveResponse();
			}
			else if(LatestGameList.Count > 0)
			{
				LatestFlag = true;
				// The static response now holds a copy of the latest list. The ranking snapshots
				// are copied too when LatestRankingList is set.
				UnknownGameResponse.gameResults = new List<GameResult>(LatestGameList);
				if (LatestRankingList != null)
				{
					UnknownGameResponse.pennantRankingList = new List<PennantRankingList>(LatestRankingList);
				}
				NGUITools.SetActive(gameResultCollection.CollectiveGameButton, false);
				request.response = UnknownGameResponse;
				request.ReceiveResponse();
			}
			else
			{
				PostCueNR(new EventPlayerCue(Cue.Category.UI, EventPlayerCue.Id.EndUnknownGame));
				TerminateScene();
			}
		}
		
		/// <summary>
		/// Cuts one batch out of response and shows it. First checkGame is chosen from the
		/// requested type and used to refine the type. Then only checkGame's day, series and round
		/// are kept, and the ranking snapshots are trimmed to match. Last, the rows are built and
		/// ListType is assigned, which redraws. Returns true only when response.gameResults[0] is
		/// null, after ending the scene; an empty list also ends the scene but returns false.
		/// </summary>
		private bool ProcessUnknownGames(ResultListDataType type, GetUnknownGames.Response response)
		{
			if (response.gameResults.IsNullOrEmpty())
			{
				PostCueNR(new EventPlayerCue(Cue.Category.UI, EventPlayerCue.Id.EndUnknownGame));
				TerminateScene();
				return false;
			}

			GameResult checkGame = response.gameResults[0];
			// Today and Collective requests are refined from the first game. Example: a first game
			// with gameSeries 1 and round 2 gives Climax2nd, and gameSeries 2 gives Champion. A
			// round outside 1 to 3 keeps the requested type.
			switch (type)
			{
			case ResultListDataType.Collective:
			case ResultListDataType.Today:
				checkGame = response.gameResults[0];
				if (checkGame.gameSeries == 1)
				{
					// round
					if (checkGame.round == 1)
					{
						type = ResultListDataType.Climax1st;
					}
					if (checkGame.round == 2)
					{
						type = ResultListDataType.Climax2nd;
					}
					if (checkGame.round == 3)
					{
						type = ResultListDataType.Climax3rd;
					}
				}
				else if (checkGame.gameSeries == 2)
				{
					type = ResultListDataType.Champion;
				}
				break;
			case ResultListDataType.Climax1st:
				// round
				checkGame = response.gameResults.Find(x => x.gameSeries == 1 && x.round == 1);
				if (checkGame == null)
				{
					checkGame = response.gameResults.Find(x => x.gameSeries == 1);
				}
				break;
			case ResultListDataType.Climax2nd:
				checkGame = response.gameResults.Find(x => x.gameSeries == 1 && x.round == 2);
				if (checkGame == null)
				{
					checkGame = response.gameResults.Find(x => x.gameSeries == 1);
				}
				break;
			case ResultListDataType.Climax3rd:
				checkGame = response.gameResults.Find(x => x.gameSeries == 1 && x.round == 3);
				if (checkGame == null)
				{
					checkGame = response.gameResults.Find(x => x.gameSeries == 1);
				}
				break;
			case ResultListDataType.Champion:
				checkGame = response.gameResults.Find(x => x.gameSeries == 2);
				break;
			}

			// When no game matched, the first game decides the type. A pennant or D league game
			// gives Today when its day is the current pennant day, and Collective otherwise.
			if (checkGame == null)
			{
				checkGame = response.gameResults[0];
				if (checkGame == null)
				{
					PostCueNR(new EventPlayerCue(Cue.Category.UI, EventPlayerCue.Id.EndUnknownGame));
					TerminateScene();
					return true;
				}

				if (checkGame.gameSeries == 1)
				{
					// round
					if (checkGame.round == 1)
					{
						type = ResultListDataType.Climax1st;
					}
					if (checkGame.round == 2)
					{
						type = ResultListDataType.Climax2nd;
					}
					if (checkGame.round == 3)
					{
						type = ResultListDataType.Climax3rd;
					}
				}
				else if (checkGame.gameSeries == 2)
				{
					type = ResultListDataType.Champion;
				}
				else
				{
					if(checkGame.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
					{
						type = ResultListDataType.Today;
					}
					else
					{
						type = ResultListDataType.Collective;
					}
				}
			}
			
			// creR is a new response holding copied lists, so trimming its lists below leaves the
			// static response's lists unchanged. The game and ranking objects themselves are
			// shared.
			GetUnknownGames.Response creR = new GetUnknownGames.Response();
			creR.status = response.status;
			creR.total = response.total;
			creR.pennantRankingList = response.pennantRankingList != null ? new List<PennantRankingList>(response.pennantRankingList) : new List<PennantRankingList>();
			// creR always has a before ranking object. leagueRank is always copied, and the
			// rankings only when the response has them.
			creR.pennantRankingBefore = new PennantRankingList();
			if (response.pennantRankingBefore != null)
			{
				creR.pennantRankingBefore.leagueRank = response.pennantRankingBefore.leagueRank;
				if (response.pennantRankingBefore.pennantRankings != null)
				{
					creR.pennantRankingBefore.pennantRankings = new List<PennantRanking>(response.pennantRankingBefore.pennantRankings);
				}
			}
			if (!(creR.pennantRankingList.IsNullOrEmpty()))
			{
				PennantRankingList tempLog = creR.pennantRankingList[0];
				// If the before ranking does not list the same team set as the first after
				// snapshot, it is swapped for a blank one built from that snapshot. This lets the
				// ranking panel animate from a neutral order.
				if (!(CheckRanking(creR.pennantRankingList[0], creR.pennantRankingBefore)))
				{
					creR.pennantRankingBefore = CreateBlankRanking(tempLog);
				}
			}
			// Day before the current pennant day. If pennantDay - 1 is negative it falls back to
			// 7, the last day. Example: pennantDay 0 gives 7, and pennantDay 4 gives 3.
			int beforeDay = (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay - 1) >= 0 ? MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay - 1 : 7;
			PennantDay = checkGame.day;
			// Keeps the games that match checkGame in day, series and round. Example: a pennant
			// checkGame on day 3 keeps every day-3 pennant game with the same round value, and
			// drops other days and series.
			creR.gameResults = new List<GameResult>(response.gameResults.FindAll(x => x.day == checkGame.day && 
			                                                                       x.gameSeries == checkGame.gameSeries && 
			                                                                       x.round == checkGame.round));
			// The counts below come from the full response, not from creR, so the check compares
			// all pennant games with all snapshots.
			if (checkGame.gameSeries == 0 && !(response.pennantRankingList.IsNullOrEmpty()))
			{
				// Ranking snapshots are kept only when there is one per pennant game, or when the
				// games are from today or yesterday. Otherwise both the before and after rankings
				// are blanked, so no ranking animation plays for stale days.
				if (response.pennantRankingList.Count == response.gameResults.FindAll(x => x.gameSeries == 0).Count
					|| checkGame.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay
					|| checkGame.day == beforeDay)
				{
					// Keeps one snapshot per listed game, taken from the front. Example: 5
					// snapshots with 3 games keeps indices 0..2. With fewer snapshots than games,
					// all of them are kept.
					if (response.pennantRankingList.Count >= creR.gameResults.Count)
					{
						creR.pennantRankingList = new List<PennantRankingList>(response.pennantRankingList.GetRange(0, creR.gameResults.Count));
					}
					else
					{
						creR.pennantRankingList = new List<PennantRankingList>(response.pennantRankingList);
					}
				}
				else
				{
					creR.pennantRankingList = new List<PennantRankingList>();
					creR.pennantRankingBefore = new PennantRankingList();
				}
			}
			// The rows and captions are built before ListType is set, because the setter renders
			// whatever gameResultList holds.
			SetGameResultListData(creR, type, checkGame);
			// Assigning ListType here runs the setter and rebuilds the rows. A climax game whose
			// round is outside 1 to 3, or a series above 3, assigns nothing, and the rows are then
			// not rebuilt here.
			switch (checkGame.gameSeries)
			{
			case 0:
				if (checkGame.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay
				    && LatestFlag)
				{
					ListType = ResultListDataType.Today;
				}
				else
				{
					
					ListType = ResultListDataType.Collective;
				}
				break;
			case 1:
				if (checkGame.round == 1)
				{
					ListType = ResultListDataType.Climax1st;
				}
				else if (checkGame.round == 2)
				{
					ListType = ResultListDataType.Climax2nd;
				}
				else if (checkGame.round == 3)
				{
					ListType = ResultListDataType.Climax3rd;
				}
				break;
			case 2:
				ListType = ResultListDataType.Champion;
				break;
			case 3:
				if (checkGame.day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
				{
					var latestGameDateTime = ConvertGameDate(creR.gameResults.FindLast(x => x.gameSeries == 3).schedule);
					// For D league games shown today, the list counts as Today when the last game
					// is at 13:xx or earlier, or when gameCnt is not 1. Otherwise it is
					// Collective. Hour is read from an "MM/dd HH:mm" schedule.
					ListType = ((latestGameDateTime.Hour <= 13) || checkGame.gameCnt != 1) ? ResultListDataType.Today : ResultListDataType.Collective;
				}
				else
				{
					ListType = ResultListDataType.Collective;
				}
				break;
			}
			return false;
		}
		
		/// <summary>
		/// Unlike RequestGetUnknownGames, this one does send a request to the server. On success
		/// the reply replaces the static UnknownGameResponse. onAction runs after both success and
		/// error.
		/// </summary>
		public void RequestGetUnkwonGamesUpdate(System.Action<GetUnknownGames.Response> onAction = null)
		{
			GetUnknownGames request = new GetUnknownGames();
			
			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetUnknownGames.Response responseData = s.responseObject as GetUnknownGames.Response;
				if(responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					UnknownGameResponse = responseData;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
				if (onAction != null)
				{
					onAction(responseData);
				}
			};
			
			ProtocolManager.Request(request);
		}

		/// <summary>
		/// Returns the sign of a - b, which gives ascending game ids. Example: (5, 9) gives -1, (9,
		/// 5) gives 1, and equal ids give 0.
		/// </summary>
		private int SortGameId(long a, long b)
		{
			if ((a - b) < 0)
			{
				return -1;
			}
			
			if ((a - b) > 0)
			{
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the id list from gameResultList; CreateGameIdList also removes the viewed games
		/// from the static lists. With nothing to send it returns with no request, and CloseResult
		/// does not run. On success the UI is closed and onAction runs, while on error only the
		/// error dialog is shown and the scene stays.
		/// </summary>
		public void RequestUnknownGameConfirmed(System.Action<UnknownGameConfirmed.Response> onAction = null)
		{
			UnknownGameConfirmed request = new UnknownGameConfirmed();
			List<GameIdList> checkedList = new List<GameIdList>(CreateGameIdList(gameResultList));
			if (checkedList.IsNullOrEmpty())
			{
				return;
			}
			checkedList.Sort((a, b) => {
				return SortGameId(a.gameId, b.gameId);
			});
			request.request.gameList = checkedList;
			// The response handler is attached after Request is sent. This relies on the response
			// arriving later, outside this call.
			ProtocolManager.Request(request);
			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				UnknownGameConfirmed.Response responseData = s.responseObject as UnknownGameConfirmed.Response;
				if(responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					StartCoroutine(CloseResult());
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
			};
		}
		
		private IEnumerator CloseResult()
		{
			while(SceneManager.FindWorker<TopSceneWorker>() == null)
			{
				yield return null;
			}
			// Destroys the UI only once the top scene exists, so the screen never goes empty.
			Destroy(ResultUIroot);
			Destroy(ResultScene);
		}

		/// <summary>
		/// Records Full as the browse type, marks the row viewed (its points added once), stores
		/// its teams and builds the static receiver. It then fetches the scene data and changes to
		/// the Normal game scene. The game with _gameId must be in gameResultList. Empty or missing
		/// scene data returns early: no scene change, no row update and no action.
		/// </summary>
		private void RequestPlayBaseballSceneConfirmed(long _gameId, bool useGameId = false, bool skipCloseAnimation = false, System.Action action = null)
		{
			ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Full);
			prevBrowseType = ScoreBoardWorker.BrowseGameType.Full;
			GameResultList resultList = null;
			resultList = gameResultList.Find(y => y.gameId == _gameId);
			if (!resultList.IsChecked) {
				currentGameYP += resultList.point;
			}
			resultList.IsChecked = true;
			homeTeamId = resultList.homeTeamId;
			visitorTeamId = resultList.visitorTeamId;
			
			ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(resultList, season, CheckLastGame(resultList.gameId));

			bool isDummy = false;
			// With a scoreboard open, the replay plays the scoreboard's game unless useGameId
			// forces the chosen row.
			long gameId = ScoreBoard != null ? ScoreBoardWorker.OpenGameId : resultList.gameId;
			if(useGameId)
			{
				gameId = resultList.gameId;
			}
			viewGameId = gameId;
			// Requests the replay from the user's side when the user is the visitor, otherwise
			// from the home side.
			long teamId = visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId ? visitorTeamId : homeTeamId;
			GetBaseballSceneInfo(gameId, teamId, skipCloseAnimation, response => {
				if (response.sceneData != null)
				{
					if (response.sceneData.Length <= 0)
					{
						isDummy = true;
					}
				}
				else
				{
					isDummy = true;
				}
				bool isSuccess = false;
				if (!isDummy)
				{
					// A false result from ChangeScene still updates the row below, but the scene
					// objects are not kept and action is not called.
					isSuccess = UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, ScoreBoardReceiver, UIBaseballHelper.SceneType.Normal));
				}
				else
				{
					return;
				}

				// The row's visible score is only updated from here when no scoreboard is open.
				// The scoreboard path does that update itself in ShowScoreBoard or
				// ShowNextScoreBoard.
				if (ScoreBoard == null)
				{
					if (ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
					{
						UnknownChampionResultValues unknownChamValues = gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == resultList.gameId).GetComponent<ResultListValues>().GetComponent<UnknownChampionResultValues>();
						unknownChamValues.ChangeVisibleScoreNew(resultList, false);
					}
					else
					{
						gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == resultList.gameId).GetComponent<ResultListValues>().ChangeVisibleScoreNew(resultList);
					}
				}
				if (isSuccess)
				{
					// A scene change succeeded: the list scene and its UI root are kept across the
					// load so they can be returned to after the replay.
					DontDestroyOnLoad(this.gameObject);
					DontDestroyOnLoad(Root.gameObject);
				}
				if(isSuccess)
				{
					if(action != null)
					{
						action.Call();
					}
				}

			});
		}
		/// <summary>
		/// Same flow as RequestPlayBaseballSceneConfirmed, but it records Digest, changes to the
		/// Digest scene type, and returns with no effect when _gameId is not in the list.
		/// </summary>
		private void RequestPlayBaseballDigestSceneConfirmed(long _gameId, bool useGameId = false, bool skipCloseAnimation = false, System.Action action = null)
		{
			ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Digest);
			prevBrowseType = ScoreBoardWorker.BrowseGameType.Digest;
			GameResultList resultList = null;
			resultList = gameResultList.Find(y => y.gameId == _gameId);
			if (resultList == null)
			{
				return;
			}
			if (!resultList.IsChecked) {
				currentGameYP += resultList.point;
			}
			resultList.IsChecked = true;
			homeTeamId = resultList.homeTeamId;
			visitorTeamId = resultList.visitorTeamId;
			
			ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(resultList, season, CheckLastGame(resultList.gameId));

			bool isDummy = false;
			long gameId = ScoreBoard != null ? ScoreBoardWorker.OpenGameId : resultList.gameId;
			if(useGameId)
			{
				gameId = resultList.gameId;
			}
			viewGameId = gameId;
			long teamId = visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId ? visitorTeamId : homeTeamId;
			GetBaseballSceneInfo(gameId, teamId, skipCloseAnimation, response => {
				if (response.sceneData != null)
				{
					if (response.sceneData.Length <= 0)
					{
						isDummy = true;
					}
				}
				else
				{
					isDummy = true;
				}
				bool isSuccess = false;
				if (!isDummy)
				{
					isSuccess = UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
				}
				else
				{
					return;
				}
				
				if (ScoreBoard == null)
				{
					if (ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
					{
						UnknownChampionResultValues unknownChamValues = gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == resultList.gameId).GetComponent<ResultListValues>().GetComponent<UnknownChampionResultValues>();
						unknownChamValues.ChangeVisibleScoreNew(resultList, false);
					}
					else
					{
						gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == resultList.gameId).GetComponent<ResultListValues>().ChangeVisibleScoreNew(resultList);
					}
				}
				if (isSuccess)
				{
					DontDestroyOnLoad(this.gameObject);
					DontDestroyOnLoad(Root.gameObject);
				}
				if(isSuccess)
				{
					if(action != null)
					{
						action();
					}
				}
				
			});
		}

		/// <summary>
		/// Tutorial digest replay of the selected row. It marks the row viewed without adding
		/// points, and asks the server for game 0. The response is then filled with the user's team
		/// name and level, tutorial scene data is built, and the pitchers and DH are set. The scene
		/// change uses receiver GameId 0 and locks input until OnReceived_EndTutorialGame.
		/// </summary>
		private IEnumerator PlayBaseBallDigestSceneTutorial()
		{
			GameResultList resultList = null;
			resultList = gameResultList.Find(y => y.gameId == gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
			resultList.IsChecked = true;
			homeTeamId = resultList.homeTeamId;
			visitorTeamId = resultList.visitorTeamId;
			
			ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(resultList);

			GetBaseballSceneInfo request = RequestPlayBaseballDigestSceneTutorial();
			yield return WaitTask(request);
			// The response is read from the request once the wait ends, because
			// RequestPlayBaseballDigestSceneTutorial passes no callback.
			GetBaseballSceneInfo.Response response = request.responseObject as GetBaseballSceneInfo.Response;
			response.homeTeamName = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName;
			response.homeOwnerLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel;

			long playerId = 0;
			if(response.homePlayerList != null)
			{
				foreach(var player in response.homePlayerList)
				{
					if(player.playerId > playerId)
					{
						playerId = player.playerId;
					}
				}
			}
			// Gives visitor players with id 0 new ids above the largest home id, so tutorial ids
			// are unique. Example: home max 25 gives 26, 27 and so on.
			if(response.homePlayerList != null)
			{
				foreach(var player in response.visitorPlayerList)
				{
					if(player.playerId == 0)
					{
						playerId++;
						player.playerId = playerId;
					}
				}
			}

			yield return UIBaseballHelper.CreateTutorialSceneData(response.visitorTeamName, response.visitorPlayerList, response.homeTeamName, response.homePlayerList);
			
			// Index 14 of each player list is taken as the win or loss pitcher. Lists shorter than
			// 15 throw.
			ScoreBoardReceiver.WinPitcherCardId = (int)response.homePlayerList[14].cardId;
			ScoreBoardReceiver.LosePitcherCardId = (int)response.visitorPlayerList[14].cardId;
			foreach(var teamPlayer in response.homePlayerList)
			{
				// The first home player with order 4 becomes the tutorial DH batter. With no such
				// player the receiver's value is left unchanged.
				if(teamPlayer.order == 4)
				{
					ScoreBoardReceiver.TutorialDHBatterCardId = (int)teamPlayer.cardId;
					break;
				}
			}

			ScoreBoardReceiver.GameId = 0;
			bool isSuccess = false;
			isSuccess = UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));

			gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == resultList.gameId).GetComponent<ResultListValues>().ChangeVisibleScoreNew(resultList);
			if (isSuccess)
			{
				DontDestroyOnLoad(this.gameObject);
				DontDestroyOnLoad(Root.gameObject);
				TutorialUtility.SetInputGuard(true);
			}
		}

		/// <summary>
		/// The list buttons are faded out before the request. onAction would run only on success,
		/// and the request object is returned so the caller can wait on it and read its response.
		/// </summary>
		private GetBaseballSceneInfo RequestPlayBaseballDigestSceneTutorial(System.Action<GetBaseballSceneInfo.Response> onAction = null)
		{
			CloseGameResultList(gameResultCollection.ScoreBoardButton);
			GetBaseballSceneInfo request = new GetBaseballSceneInfo();
			request.request.gameId = 0;
			ProtocolManager.RequestUsual(request, s =>
			{
				GetBaseballSceneInfo.Response responseData = s.responseObject as GetBaseballSceneInfo.Response;
				if (responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS && onAction != null)
				{
					onAction(responseData);
				}
			});
			return request;
		}

		/// <summary>
		/// Stores the teams and asks for the scoreboard of rl's game as seen from the user's team.
		/// A cached reply is delivered straight away through ReceiveResponse, so the next button is
		/// enabled again in the same call.
		/// </summary>
		private void RequestGetScoreboardInfo(GameResultList rl, System.Action<GetScoreboardInfo.Response> onAction = null)
		{
			homeTeamId = rl.homeTeamId;
			visitorTeamId = rl.visitorTeamId;
			GetScoreboardInfo request = new GetScoreboardInfo();
			// The next button stays disabled until the scoreboard data arrives, and stays disabled
			// on error.
			scoreBoradCollection.NextGameButtton.GetComponent<UIButton>().enabled = false;
			request.request.gameId = rl.gameId;
			request.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;

			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetScoreboardInfo.Response responseData = s.responseObject as GetScoreboardInfo.Response;
				if (responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					if (!cacheCollection.ScoreBoardCache.ContainsKey(rl.gameId))
					{
						cacheCollection.ScoreBoardCache.Add(rl.gameId, responseData);
					}
					scoreBoradCollection.NextGameButtton.GetComponent<UIButton>().enabled = true;
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
			};

			if (cacheCollection.ScoreBoardCache.ContainsKey(rl.gameId))
			{
				request.responseObject = cacheCollection.ScoreBoardCache[rl.gameId];
				request.ReceiveResponse();
			}
			else
			{
				ProtocolManager.Request(request);
			}
		}

		/// <summary>
		/// Fetches replay data for gameId, seen from teamId. Replies are cached under gameId, not
		/// per team, so a later request for the same game from the other side gets the cached
		/// reply.
		/// </summary>
		private void GetBaseballSceneInfo(long gameId, long teamId, bool skipCloseAnimation, System.Action<GetBaseballSceneInfo.Response> onAction = null)
		{
			GetBaseballSceneInfo request = new GetBaseballSceneInfo();
			request.request.gameId = gameId;
			request.request.teamId = teamId;

			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetBaseballSceneInfo.Response response = s.responseObject as GetBaseballSceneInfo.Response;
				if (response.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					if (!cacheCollection.BaseballSceneCache.ContainsKey(gameId))
					{
						cacheCollection.BaseballSceneCache.Add(gameId, response);
					}
					if (!ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
					{
						ScoreBoardWorker.cacheCollection.BaseballSceneCache.Add(gameId, response);
					}

					// Pairs each original player id with a team id, index for index, using the
					// homeTeamId and visitorTeamId fields the caller set, not the response.
					// Example: two home originals and one visitor original give team ids [home,
					// home, visitor].
					List<long> originalPlayerIds = new List<long>();
					List<long> homeOriginalIds = response.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
					List<long> visitorOriginalIds = response.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
					List<long> originalTeamIds = new List<long>();
					for (int i = 0; i < homeOriginalIds.Count; i++)
					{
						originalTeamIds.Add(homeTeamId);
					}
					for (int i = 0; i < visitorOriginalIds.Count; i++)
					{
						originalTeamIds.Add(visitorTeamId);
					}
					originalPlayerIds.AddRange(homeOriginalIds);
					originalPlayerIds.AddRange(visitorOriginalIds);

					// Original players are fetched before the callback runs. On this path an empty
					// sceneData shows no load error dialog.
					if (!originalPlayerIds.IsNullOrEmpty())
					{
						ProtocolCommon.GetOriginalPlayerInfo(originalPlayerIds, originalTeamIds, res => {
							onAction.Call(response);
						});
						return;
					}

					if (response.sceneData.IsNullOrEmpty())
					{
						// The dialog is shown but the callback still runs. Callers treat the empty
						// sceneData as no data and return.
						MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
					}
					onAction.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};

			// Cached replays answer at once from this scene's cache or ScoreBoardWorker's. The
			// success path adds each reply to both caches.
			if (cacheCollection.BaseballSceneCache.ContainsKey(gameId))
			{
				request.responseObject = cacheCollection.BaseballSceneCache[gameId];
				request.ReceiveResponse();
			}
			else if (ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
			{
				request.responseObject = ScoreBoardWorker.cacheCollection.BaseballSceneCache[gameId];
				request.ReceiveResponse();
			}
			else
			{
				ProtocolManager.Request(request);
			}

			// The error handler is attached after the request and never runs for cached replies.
			// On error it drops both cache entries and passes an empty response, which callers
			// treat as no scene data.
			request.onReceiveResponseError += (s) =>
			{
				if (cacheCollection.BaseballSceneCache.ContainsKey(gameId))
				{
					cacheCollection.BaseballSceneCache.Remove(gameId);
				}
				if (ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
				{
					ScoreBoardWorker.cacheCollection.BaseballSceneCache.Remove(gameId);
				}
				GetBaseballSceneInfo.Response emptyResponse = new GetBaseballSceneInfo.Response();
				if (onAction != null)
				{
					onAction(emptyResponse);
				}
			};
		}

		/// <summary>
		/// Fills gameResultList from res and sets the state that depends on it: climax round,
		/// season, victory marks, displayResultList, PennantDay, ranking snapshots, captions and
		/// side panel. Rows are only appended, so a second call adds to the rows already there.
		/// </summary>
		private void SetGameResultListData(GetUnknownGames.Response res, ResultListDataType type, GameResult checkGame)
		{
			switch (type)
			{
			case ResultListDataType.Climax1st:
				climaxCurrentRound = 1;
				break;
			case ResultListDataType.Climax2nd:
				climaxCurrentRound = 2;
				break;
			case ResultListDataType.Climax3rd:
				climaxCurrentRound = 3;
				break;
			case ResultListDataType.ClimaxCol:
				climaxCurrentRound = res.gameResults.Find(x => x.gameSeries == 1).round;
				break;
			default:
				climaxCurrentRound = 0;
				break;
			}

			season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt;
			// Games dated after the current pennant day belong to the previous season. The season
			// number never drops below 1.
			if (checkGame.day > MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
			{
				season = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt - 1;
				if (season <= 0)
				{
					season = 1;
				}
			}

			long championHomeTeamId = checkGame.homeTeamId;
			// Rows keep the response's order, which UpdateCheckedGame and the next-game lookups
			// rely on.
			foreach (var result in res.gameResults)
			{
				// For climax lists, only games of the current round are added. Other series are
				// added in full.
				if (climaxCurrentRound > 0 && (result.gameSeries != 1 || result.round != climaxCurrentRound))
				{
					continue;
				}
				long ownTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId;
				// In the champion series the win and lose sides are seen from checkGame's home
				// team, not from the user's team.
				if (type == ResultListDataType.Champion || type == ResultListDataType.ChampionCol)
				{
					ownTeamId = championHomeTeamId;
				}
				gameResultList.Add(new GameResultList(result, ownTeamId, false, true));
			}

			// With no rows, the captions, rankings and side panel keep their earlier state.
			if (gameResultList.IsNullOrEmpty())
			{
				return;
			}

			if (checkGame.gameSeries == 2)
			{
				GameResultList victoryGame = null;
				// Marks the decisive champion series game. If own wins reach VictoryCount, it is
				// the last own win. If all FinalGameCount games have a result and wins exceed
				// losses, it is the last decided game. Games with winTeamId 0 count for neither
				// side.
				int winCount = gameResultList.Count(x => x.winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				if (winCount >= ChampionSeriesValue.VictoryCount)
				{
					victoryGame = gameResultList.FindLast(x => x.winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
				else if (gameResultList.Count(x => x.result != 0) >= ChampionSeriesValue.FinalGameCount)
				{
					int loseCount = gameResultList.Count(x => x.winTeamId != 0 && x.winTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
					if (winCount > loseCount)
					{
						victoryGame = gameResultList.Last(x => x.result != 0);
					}
				}
				if (victoryGame != null)
				{
					victoryGame.Victory = true;
				}
			}

			// Keeps checkGame's series and day, and for climax games also the same round. Example:
			// a climax checkGame of round 2 on day 7 keeps the day-7 round-2 climax rows, while a
			// D league checkGame keeps every D league row of that day.
			displayResultList = new List<GameResultList>(gameResultList.FindAll(x => x.gameSeries == checkGame.gameSeries && x.PennantDay == checkGame.day && (x.round == checkGame.round || x.gameSeries != 1)));

			// If no game has a result, FindLastIndex returns -1 and the indexer throws. The
			// exception is swallowed, so PennantDay keeps the value set earlier from
			// checkGame.day.
			try
			{
				int lastIndex = gameResultList.FindLastIndex(x => x.homeResultMessage != GameResultMessageType.Yet);
				PennantDay = gameResultList[lastIndex].PennantDay;
			}
			catch (System.Exception)
			{
			}

			// Replaced only when res has snapshots, so an empty list keeps the previous snapshots
			// for UpdateInfo.
			if (res.pennantRankingList != null && res.pennantRankingList.Count > 0)
			{
				pennantRankings = new List<PennantRankingList>(res.pennantRankingList);
			}

			bool isPostSeason = false;
			// Day 7 is treated as post season for the pennant caption.
			if (PennantDay == 7)
			{
				isPostSeason = true;
			}

			// The season and day values are set before the caption texts are fetched below.
			SetWildCard(TextWildCard.PENNANT_DAY, PennantDay.ToString());
			SetWildCard(TextWildCard.SEASON, season.ToString());
			gameResultCollection.Season.Set(GetText(TextId.PENNANT_SEASON_NUMBER_WC));
			// Caption order: a season equal to beginnerSeason shows the C league name with the day
			// count and a blank pennant line. Other beginner seasons show the season name.
			// Otherwise the regular season with the day count is shown, or the post season text on
			// day 7. The tutorial overrides both lines last.
			if (season == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason)
			{
				gameResultCollection.Season.Set(MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(CommonDefine.League.C) + GetText(TextId.PENNANT_DAY_COUNT_WC));
				gameResultCollection.Pennant.Set(" ");
			}
			else if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(season))
			{
				gameResultCollection.Pennant.Set(PennantSceneWorker.CreateSeasonName(season));
			}
			else if (!isPostSeason)
			{
				gameResultCollection.Pennant.Set(GetText(TextId.PENNANT_REGULAR_SEASON) + GetText(TextId.PENNANT_DAY_COUNT_WC));
			}
			else
			{
				gameResultCollection.Pennant.Set(GetText(TextId.PENNANT_POST_SEASON));
			}

			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				gameResultCollection.Season.Set(GetText(TextId.TUTORIAL_FIRST_GAME_TITLE));
				gameResultCollection.Pennant.Set(string.Empty);
			}

			// ProcessUnknownGames always passes a non-null before ranking, so on that path the
			// side panel is always set up.
			if (res.pennantRankingBefore != null)
			{
				SetUnknownGameInfo(gameResultList, res.pennantRankingBefore);
			}
		}
		
		private IEnumerator CoWaitTutorialGameViewButton()
		{
			// Waits while any tween in group 1 on the button is still enabled, that is while its
			// fade-in runs, so the guide points at a button that has finished moving.
			UITweener[] tweeners = GameSceneCollection.GameViewButton.GetComponents<UITweener>();
			while (System.Array.Exists(tweeners, tweener => tweener.tweenGroup==1 && tweener.enabled))
			{
				yield return(null);
			}
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.ENQ_F16_START,GameSceneCollection.GameViewButton.gameObject);
		}


		private IEnumerator CoWaitTutorialScoreBoardButton()
		{
			UITweener[] tweeners =  gameResultCollection.ScoreBoardButton.GetComponents<UITweener>();
			while (System.Array.Exists(tweeners, tweener => tweener.tweenGroup==1 && tweener.enabled))
			{
				yield return(null);
			}
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.ENQ_F16_START,gameResultCollection.ScoreBoardButton.gameObject);
		}
		private IEnumerator CoWaitTutorialCloseButton()
		{
			UITweener[] tweeners =	gameResultCollection.CloseWindowButton.GetComponents<UITweener>();
			while (System.Array.Exists(tweeners, tweener => tweener.tweenGroup==1 && tweener.enabled))
			{
				yield return(null);
			}
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.ENQ_F20_START,gameResultCollection.CloseWindowButton.gameObject);
		}

		private IEnumerator ChangeGameResult()
		{
			// Waits until no scoreboard is open, then refreshes every row's result display.
			while(ScoreBoard != null)
			{
				yield return null;
			}
			foreach (var go in gameResultListObjects)
			{
				go.GetComponent<ResultListValues>().ChangeGameResult();
			}
		}

		/// <summary>
		/// Leaves GameLists alone. AddGameResultListData clears both lists itself.
		/// </summary>
		public void ClearResultListObjects()
		{
			foreach (var obj in gameResultListObjects)
			{
				Destroy (obj);
			}
			gameResultListObjects.Clear ();
		}
		
		/// <summary>
		/// Destroys every existing row and group object before ResultManager builds new ones from
		/// gr, so the visible rows always match gr.
		/// </summary>
		private void AddGameResultListData(List<GameResultList> gr)
		{
			foreach (var go in gameResultListObjects)
			{
				NGUITools.Destroy(go);
			}
			gameResultListObjects.Clear();

			foreach (var go in GameLists)
			{
				NGUITools.Destroy(go);
			}
			GameLists.Clear();
			
			// ResultManager builds the row objects. The lists are then copied from its properties,
			// so later edits do not touch ResultManager's lists.
			ResultManager.AddGameResultListData(gr, out GameLists, out gameResultListObjects);
			GameLists = new List<GameObject>(ResultManager.GameListObjects);
			gameResultListObjects = new List<GameObject>(ResultManager.GameResultObjects);

			// D league lists with more than two entries show the collective button.
			if (GameLists.Count > 2 && gr[0].gameSeries == 3)
			{
				NGUITools.SetActive(gameResultCollection.CollectiveGameButton, true);
			}
			// Non-champion lists play the list panel's FadeOut-group TweenAlpha forward from its
			// start.
			if (ListType != ResultListDataType.Champion && ListType != ResultListDataType.ChampionCol)
			{
				var tween = System.Array.Find (gameResultCollection.ParentPanel.GetComponents<TweenAlpha>(), x => x.tweenGroup == (int)ResultSceneAnimationType.FadeOut);
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}
		
		#region コールバック
		
		#region 更新情報

		/// <summary>
		/// Hides all four side panels, then picks one from the first row's series and sets mode for
		/// UpdateInfo. results must not be empty.
		/// </summary>
		private void SetUnknownGameInfo(List<GameResultList> results, PennantRankingList beforeRanking)
		{
			var checkGame = results[0];
			
			NGUITools.SetActive(UnknownGameCollection.PennantRank.gameObject, false);
			NGUITools.SetActive(UnknownGameCollection.InterLeagueRank.gameObject, false);
			NGUITools.SetActive(UnknownGameCollection.ClimaxResult.gameObject, false);
			NGUITools.SetActive(UnknownGameCollection.DLeagueReward.gameObject, false);
			
			UnknownGameCollection.mode = checkGame.gameSeries;
			
			switch (checkGame.gameSeries)
			{
			case 0: // PENNANT MODE
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(season))
				{
					// The reward panel is shown only after the reward reply arrives.
					// RequestRewardInfo has already set its caption by then.
					RequestRewardInfo(res => {
						NGUITools.SetActive(UnknownGameCollection.DLeagueReward.gameObject, true);
					});
					// Mode is rewritten after the series value: 3 makes pennant beginner seasons
					// update the D league reward, and 4 marks the interleague day (day 3).
					// UpdateInfo switches on these values.
					UnknownGameCollection.mode = 3;
				}
				else if(checkGame.PennantDay == 3)
				{
					UnknownGameCollection.InterLeagueRank.InterLeague = true;
					NGUITools.SetActive(UnknownGameCollection.InterLeagueRank.gameObject, true);
					UnknownGameCollection.InterLeagueRank.SetRanking(beforeRanking.pennantRankings, season, beforeRanking.leagueRank);
					UnknownGameCollection.mode = 4;
				}
				else
				{
					NGUITools.SetActive(UnknownGameCollection.PennantRank.gameObject, true);
					UnknownGameCollection.PennantRank.SetRanking(beforeRanking.pennantRankings, season, beforeRanking.leagueRank);
				}
				break;
			case 1: // CLIMAX
				RequestClimaxTeamInfo(res => {
					// The panel fills its counters and team list from the server reply before the
					// final-result check below reads them.
					UnknownGameCollection.ClimaxResult.SetTeamInfo(res.teamList, checkGame, res.resultList);
					// The climax final result adds the round-2 wins in this batch to the counts
					// the panel already holds. The player wins at FinalWinCount wins, or, once all
					// FinalRoundMax games are played, by more wins. A tie goes to the team with
					// the lower teamRank.
					int tempPlayerWin = UnknownGameCollection.ClimaxResult.playerWin + results.FindAll(x => x.gameSeries == 1 && x.round == 2 && x.winTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId).Count;
					int count = results.FindAll(x => x.gameSeries == 1 && x.round == 2).Count;
					int tempOpponetWin = UnknownGameCollection.ClimaxResult.opponentWin + results.FindAll(x => x.gameSeries == 1 && x.round == 2 && x.winTeamId != 0 && x.winTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId).Count;
					int playerIndex = UnknownGameCollection.ClimaxResult.TournamentTeamList.Find(x=>x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId).teamRank;
					int opponentIndex = UnknownGameCollection.ClimaxResult.TournamentTeamList.Find(x=>x.teamId == UnknownGameCollection.ClimaxResult.opponentcurrentTeamId).teamRank;
					bool isWin = false;
					if(tempPlayerWin >= UnknownGameClimaxTornament.FinalWinCount)
					{
						isWin = true;
					}
					else if(count == UnknownGameClimaxTornament.FinalRoundMax)
					{
						if(tempPlayerWin > tempOpponetWin)
						{
							isWin = true;
						}
						else if(tempPlayerWin == tempOpponetWin
							    && playerIndex < opponentIndex)
						{
							isWin = true;
						}
					}
					if(isWin)
					{
						// The last climax row in results is marked as the winning game.
						results.FindLast(x => x.gameSeries == 1).Victory = true;
					}
				});
				break;
			case 2: // CHAMPION

				break;
			case 3: // D LEAGUE
				RequestRewardInfo(res => {
					NGUITools.SetActive(UnknownGameCollection.DLeagueReward.gameObject, true);
				});
				break;
			}
		}
		
		/// <summary>
		/// Runs once per confirmed game, from the ConfirmedGame cue, and updates the side panel for
		/// the current mode. In mode 0, running out of snapshots returns before the counter moves;
		/// every other path advances CheckGameCount.
		/// </summary>
		private void UpdateInfo(long gameId)
		{
			switch (UnknownGameCollection.mode)
			{
			case 0:
				// Pennant mode steps through the ranking snapshots one per confirmed game, and
				// stops once the snapshots run out.
				if (pennantRankings == null || pennantRankings.Count <= CheckGameCount)
				{
					return;
				}
				if(pennantRankings != null && pennantRankings.Count > CheckGameCount)
				{
					UnknownGameCollection.PennantRank.UpdateRanking(pennantRankings[CheckGameCount].pennantRankings, season, pennantRankings[CheckGameCount].leagueRank);
				}
				break;
			case 1:
				bool targetFlag = false;
				// Climax mode shows the row that follows the confirmed game's row.
				foreach (var go in GameLists)
				{
					var list = go.GetComponent<GameList>();
					if (targetFlag)
					{
						list.ChangeVisible(0);
						break;
					}
					targetFlag = list.ChangeVisibleValue(gameId);
				}
				// The game must be in gameResultList, since its winTeamId is read without a null
				// check.
				UnknownGameCollection.ClimaxResult.UpdateWinCount(gameResultList.Find(x => x.gameId == gameId).winTeamId);
				break;
			case 3:
				GameResultList gameResults = gameResultList.Find(x => x.gameId == gameId);
				if (gameResults == null)
				{
					break;
				}
				UnknownGameCollection.DLeagueReward.AddWinCount(gameResults.winTeamId);
				break;
			case 4:
				if(pennantRankings != null && pennantRankings.Count > CheckGameCount)
				{
					UnknownGameCollection.InterLeagueRank.UpdateRanking(pennantRankings[CheckGameCount].pennantRankings, season, pennantRankings[CheckGameCount].leagueRank);
				}
				break;
			default:
				break;
			}
			// Example: with 3 rows the counter goes 1, 2, then stays at 2, so mode 4 keeps showing
			// the snapshot at index 2.
			CheckGameCount++;
			// カウント補正
			if (CheckGameCount >= gameResultList.Count)
			{
				CheckGameCount = gameResultList.Count - 1;
			}
		}
		
		#endregion

		private System.DateTime ConvertGameDate(string schedule)
		{
			// Throws FormatException unless the schedule is exactly "MM/dd HH:mm". The year comes
			// from the current date, since none is parsed.
			return System.DateTime.ParseExact(schedule, "MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
		}
		
		#region latest list
		/// <summary>
		/// Static: rebuilds LatestGameList and LatestRankingList from today's games in
		/// CollectiveGameList. It also removes the pennant games it takes, with their snapshots,
		/// from CollectiveGameList and UnknownGameResponse.
		/// </summary>
		public static void CreateLatestGameList()
		{
			List<GameResult> TodayGameList = new List<GameResult>(CollectiveGameList);
			TodayGameList.RemoveAll(x => x.day != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay);
			// Keeps only games of the series of the last game today. With none left, indexing
			// TodayGameList[Count - 1] inside the predicate is never reached.
			TodayGameList.RemoveAll(x => x.gameSeries != TodayGameList[TodayGameList.Count - 1].gameSeries);

			LatestGameList = new List<GameResult>();
			LatestRankingList = new List<PennantRankingList>();
			// Both latest lists were already reset above, so no game today leaves them empty.
			if (TodayGameList.Count <= 0)
			{
				return;
			}
			// After the series filter every game left shares one series, so a series-2 hit means a
			// champion day: all of its games are taken, and nothing is removed from the static
			// lists.
			if (TodayGameList.Find(x => x.gameSeries == 2) != null)
			{
				LatestGameList = new List<GameResult>(TodayGameList);
				return;
			}
			string schedule = TodayGameList.FindLast(x => x != null).schedule;
			bool bFlag = false;
			// Walks backwards from the last game and copies games until a second change of
			// schedule is seen. The latest time slot is copied whole, along with the slot before
			// it, except that slot's earliest entry. Example schedules A,B,B,C,C give C,C,B,B; A
			// is left out.
			for (int i = TodayGameList.Count - 1; i >= 0; i--)
			{
				if (TodayGameList[i].schedule != schedule)
				{
					schedule = TodayGameList[i].schedule;
					if (bFlag)
					{
						break;
					}
					bFlag = true;
				}
				LatestGameList.Insert(0,TodayGameList[i]);
				// These removals run inside the loop, so each game copied into LatestGameList
				// leaves the static collective list and the unknown-games response. Running this
				// method a second time finds fewer pennant games.
				CollectiveGameList.RemoveAll(x => x.gameId == TodayGameList[i].gameId && x.gameSeries == 0);
				UnknownGameResponse.gameResults.RemoveAll(x => x.gameId == TodayGameList[i].gameId && x.gameSeries == 0);
				// Runs on every step of the loop, so only gameSeries 0 games stay in
				// LatestGameList. This holds even though the walk stops on schedule changes over
				// all series.
				LatestGameList.RemoveAll(x => x.gameSeries != 0);

				// Each pennant game taken from the end also moves the last ranking snapshot, so
				// the rankings stay paired one to one with those games and in the same order.
				if (UnknownGameResponse.pennantRankingList != null && TodayGameList[i].gameSeries == 0)
				{
					// Takes the last non-null snapshot, so the snapshot list is consumed from its
					// end as games are taken from the end.
					var temp = UnknownGameResponse.pennantRankingList.FindLast(x => x != null);
					LatestRankingList.Insert(0, temp);
					UnknownGameResponse.pennantRankingList.Remove(temp);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Static: CurrentGameList becomes the given day's games from CollectiveGameList.
		/// gameSeries 0 or less leaves the series unfiltered. Example: day 5 with series 3 keeps
		/// day-5 D league games.
		/// </summary>
		private static void SelectCurrentGames(int day, int gameSeries = -1)
		{
			if (CollectiveGameList != null)
			{
				// Any gameSeries above 0 filters the day's games. With no match the selection
				// falls back to the latest list.
				CurrentGameList = new List<GameResult>(CollectiveGameList.FindAll(x => x.day == day));
				if (gameSeries > 0)
				{
					CurrentGameList.RemoveAll(x => x.gameSeries != gameSeries);
				}
			}
			if (CurrentGameList == null || CurrentGameList.Count <= 0)
			{
				CurrentGameList = new List<GameResult>(LatestGameList);
			}
		}
		
		/// <summary>
		/// Sets ListType from a raw game list the way the end of ProcessUnknownGames does, which
		/// rebuilds the rows. A null list changes nothing.
		/// </summary>
		private void SetListType(List<GameResult> gameResults)
		{
			if (gameResults != null)
			{
				switch (gameResults[0].gameSeries)
				{
				case 0:
					if(gameResults[0].day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay
					   && LatestFlag)
					{
						
						ListType = ResultListDataType.Today;
					}
					else
					{
						
						ListType = ResultListDataType.Collective;
					}
					break;
				case 1:
					if (gameResults[0].round == 1)
					{
						ListType = ResultListDataType.Climax1st;
					}
					else if (gameResults[0].round == 2)
					{
						ListType = ResultListDataType.Climax2nd;
					}
					else if (gameResults[0].round == 3)
					{
						ListType = ResultListDataType.Climax3rd;
					}
					break;
				case 2:
					ListType = ResultListDataType.Champion;
					break;
				case 3:
					if(gameResults[0].day == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay)
					{
						var latestGameDateTime = ConvertGameDate(gameResults.FindLast(x => x.gameSeries == 3).schedule);
						ListType = ((latestGameDateTime.Hour <= 13) || gameResults[0].gameCnt != 1) ? ResultListDataType.Today : ResultListDataType.Collective;
					}
					else
					{
						ListType = ResultListDataType.Collective;
					}
					break;
				}
			}
			else
			{
				return;
			}	
		}
		

		/// <summary>
		/// Opens the scoreboard for viewGameId, the game last sent to a replay. If one is already
		/// open it only clears ScoreBoardWorker.CutEffect. The tutorial reuses the static receiver
		/// built from tutorial data, and any other case builds a new receiver.
		/// </summary>
		public void OpenScoreBoardMethod()
		{
			if(ScoreBoard != null)
			{
				ScoreBoardWorker.CutEffect = false;
				return;
			}
			GameResultList resultList = gameResultList.Find(y => y.gameId == viewGameId);
			homeTeamId = resultList.homeTeamId;
			visitorTeamId = resultList.visitorTeamId;
			
			GameObject obj = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
			ScoreBoard = obj.GetComponent<ScoreBoardWorker>();
			
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				StartCoroutine(ScoreBoardWorker.SetScoreBoard(ScoreBoardReceiver, obj, false, () => {
					ShowScoreBoard(gameResultCollection.ScoreBoardButton, resultList);
				}));
			}
			else
			{
				StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver(resultList, season, CheckLastGame(resultList.gameId)), obj, false, () => {
					ShowScoreBoard(gameResultCollection.ScoreBoardButton, resultList);
				}));
			}
		}
		/// <summary>
		/// Dispatches on the clicked button's name, so renaming a button in the scene breaks its
		/// case. The close button plays a different sound from the others.
		/// </summary>
		public void OnClickButton()
		{
			if (SeHandler.Instance != null)
			{
				if(UIButton.current.name != "Button_Close")
				{
					SeHandler.Instance.Play(TableId.SE__UI_0042);
				}
				else
				{
					SeHandler.Instance.Play(TableId.SE__UI_0043);
				}
			}
            switch (UIButton.current.name)
            {
			case "Button_Scoreboad":
				// Recorded before anything else, so "Button_Next" later steps scoreboards.
				prevBrowseType = ScoreBoardWorker.BrowseGameType.ScoreBoard;

				// The list is hidden first. If there are no rows or no game matches the selection,
				// nothing more happens.
				CloseGameResultList(UIButton.current.gameObject);
				GameResultList resultList = null;
				if(!gameResultList.IsNullOrEmpty())
				{
					resultList = gameResultList.Find(y => y.gameId == gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
				}

				if(resultList == null)
				{
					break;
				}

				resultListInBackground = true;
				homeTeamId = resultList.homeTeamId;
				visitorTeamId = resultList.visitorTeamId;

				// フルシーンプレハブ生成
				GameObject obj = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
				ScoreBoard = obj.GetComponent<ScoreBoardWorker>();

				StartCoroutine(ScoreBoardWorker.SetScoreBoard( new ScoreBoardWorker.ScoreBoardReceiver(resultList, season, CheckLastGame(resultList.gameId)), obj, false, () => {
					ShowScoreBoard(gameResultCollection.ScoreBoardButton, resultList);
				}));
				break;
			// Reselects the scoreboard's game and destroys the scoreboard. It then flushes points,
			// moves the selection to the next unviewed game, and shows the list again.
			case "Button_Return":
				if(ScoreBoard != null)
				{
					// Reselects the row of the game the closing scoreboard showed before it is
					// destroyed.
					gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == ScoreBoardWorker.OpenGameId).GetComponent<UIToggle>().value = true;
					DestroyImmediate(ScoreBoard.gameObject);
				}
				ChangeYP();
				UpdateCheckedGame();
				ReturnScoreBoard();

				resultListInBackground = false;

				if(ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
				{
				}
				else
				{
					// The group scroll animation starts from the group holding the selected row,
					// or from -1 when none is selected.
					var lastIndex = GameLists.FindIndex(x => x.GetComponent<GameList>().CheckSelected());
					GameListSetAnimation.SetGameListTweenAnimation(ScrollViewNew.gameObject, GameLists, GameListPrefab, scrollWindowY, scrollWindowOffset, lastIndex);
				}
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				{
					gameResultCollection.CloseWindowButton.GetComponent<UIButton>().isEnabled = true;
					StartCoroutine(CoWaitTutorialCloseButton());
				}
				break;
			case "Button_Next":
				if (prevBrowseType == ScoreBoardWorker.BrowseGameType.None || prevBrowseType == ScoreBoardWorker.BrowseGameType.ScoreBoard)
				{
					prevBrowseType = ScoreBoardWorker.BrowseGameType.ScoreBoard;
					ChangeYP();
					UpdateCheckedGame();
					ShowNextScoreBoard();
				}
				else
				{
					// Swaps to the next-game buttons and replays the game view tween, so the user
					// picks Full or Digest for the next game.
					GameSceneCollection.Buttons.SetActive(false);
					GameSceneCollection.NextGameButtons.SetActive(true);
					var tweens = GameSceneCollection.GameViewButton.gameObject.GetComponent<UIPlayTween>();
					tweens.Play(true);
				}
				break;
			case "Button_Collective":
				if (ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
				{
					StartCoroutine(CollectiveCheckChampion());
				}
				else
				{
					StartCoroutine(CollectiveCheck());
				}
				break;
			case "Button_Collective_OPEN":
				NGUITools.SetActive(scoreBoradCollection.NextGameButtton, false);
				NGUITools.SetActive(scoreBoradCollection.ReturnButton, false);
				// Hides the scoreboard buttons and shows the collective button fully opaque,
				// whatever alpha a fade left it at.
				gameResultCollection.CollectiveGameButton.SetActive(true);
				gameResultCollection.CollectiveGameButton.GetComponent<UISprite>().alpha = 1f;
				break;
			case "Button_OPEN":
				// Rebuilds the list as Today through the ListType setter.
				ListType = ResultListDataType.Today;
				break;

			// 以下は戦績画面終了時に通る
			case "Button_Close":
				// Outside the tutorial the UI closes only after the server confirms the viewed
				// games. The tutorial closes directly without confirming. The exit message is sent
				// at once in both cases.
				if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				{
					RequestUnknownGameConfirmed();
				}
				else
				{
					StartCoroutine(CloseResult());
				}
				
				if (BaseballMessageManager.Instance != null)
				{
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.RequestExit, null));
				}
				break;
			case "Button_3D":	// GameView[Full]
				GameSceneCollection.Buttons.SetActive(true);
				GameSceneCollection.NextGameButtons.SetActive(false);
				// In the tutorial the game view button is disabled. Once this button's tween
				// finishes, the guide points at the digest button; the true argument makes that
				// callback run only once.
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				{
					GameSceneCollection.GameViewButton.isEnabled = false;
					UIPlayTween pt = UIButton.current.GetComponent<UIPlayTween>();
					EventDelegate.Add(pt.onFinished, TutorialNofityDigestButton, true);
				}
				break;
			case "Button_Full":
				PanelGameBrowseOpenTween.ResetToBeginning();
				// The list buttons jump straight to their hidden state, with no animation, before
				// the replay of the selected row is requested.
				CloseGameResultListForce (gameResultCollection.ScoreBoardButton);
				resultListInBackground = true;
				RequestPlayBaseballSceneConfirmed(gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
				break;
			case "Button_Digest":
				PanelGameBrowseOpenTween.ResetToBeginning();
				CloseGameResultListForce (gameResultCollection.ScoreBoardButton);
				resultListInBackground = true;
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
				{
					StartCoroutine(PlayBaseBallDigestSceneTutorial());
				}
				else
				{
					RequestPlayBaseballDigestSceneConfirmed(gameResultListObjects.Find(x => x.GetComponent<UIToggle>().value == true).GetComponent<ResultListValues>().gameId);
				}
				break;
			case "Button_Full_Next":
				// Points and selection are updated before ShowNextGame looks up the game after
				// ScoreBoardWorker.OpenGameId.
				ChangeYP();
				UpdateCheckedGame();
				PanelGameBrowseOpenTween.ResetToBeginning();
				ShowNextGame(ScoreBoardWorker.BrowseGameType.Full);
				break;
			case "Button_Digest_Next":
				ChangeYP();
				UpdateCheckedGame();
				PanelGameBrowseOpenTween.ResetToBeginning();
				ShowNextGame(ScoreBoardWorker.BrowseGameType.Digest);
				break;
			case "Button_Scoreboard_Next":
				prevBrowseType = ScoreBoardWorker.BrowseGameType.ScoreBoard;
				ChangeYP();
				UpdateCheckedGame();
				PanelGameBrowseOpenTween.ResetToBeginning();
				ShowNextScoreBoard();
				break;
            }
        }

		public void OnGameBrowseSelected()
		{
			// Opens the Full/Digest choice panel that the replay buttons reset before each replay.
			PanelGameBrowseOpenTween.Play(true);
		}

		
		#region ScoreBoard
		
		/// <summary>
		/// Runs when SetScoreBoard finishes. It marks the game viewed, adding its points once,
		/// remembers its id for CloseScoreBoard and updates its row. The next button is hidden on
		/// the last game and faded in otherwise.
		/// </summary>
		private void ShowScoreBoard(GameObject go, GameResultList rl)
		{
			if (!rl.IsChecked) {
				currentGameYP += rl.point;
			}
			rl.IsChecked = true;

			scoreBoradCollection.gameNumber = rl.gameId;
			
			GameObject obj = gameResultListObjects.Find (y => y.GetComponent<ResultListValues>().gameId == rl.gameId);

			if (ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
			{
				UnknownChampionResultValues unknownChamValues = obj.GetComponent<UnknownChampionResultValues>();
				unknownChamValues.ChangeVisibleScoreNew(rl, false);
			}
			else
			{
				obj.GetComponent<ResultListValues> ().ChangeVisibleScoreNew (rl);
			}
			
			if (CheckLastGame(rl.gameId))
			{
				NGUITools.SetActive(scoreBoradCollection.NextGameButtton, false);
			}
			else
			{
				CreatePlayTweenAnimation(scoreBoradCollection.NextGameButtton, ResultSceneAnimationType.FadeIn);
			}
			
			CreatePlayTweenAnimation(scoreBoradCollection.ReturnButton, ResultSceneAnimationType.FadeIn);
		}
		
		//Button_Next
		// 試合結果詳細画面で「次へ」ボタンを押した時の処理
		private void ShowNextScoreBoard(bool GameScene = false)
		{
			// gameList skips id-0 placeholders, but gameResultListObjects is indexed by the same
			// index. This assumes row objects line up with nonzero-id games.
			var gameList = gameResultList.FindAll(x => x.gameId != 0);
			// A missing OpenGameId gives -1 + 1 = 0, the first game. Example: the open game at
			// index 2 gives next index 3.
			int nextGameId = gameList.FindIndex(x => x.gameId == ScoreBoardWorker.OpenGameId) + 1;
			// Stops at the end of the list, or when the next game has no result yet (Yet). The
			// open scoreboard is then left in place.
			if (nextGameId > gameList.Count - 1)
			{
				return;
			}
			if (gameList[nextGameId].homeResultMessage == GameResultMessageType.Yet)
			{
				return;
			}
			if (ScoreBoard != null && !GameScene)
			{
				DestroyImmediate(ScoreBoard.gameObject);
			}
			if (ListType == ResultListDataType.Champion || ListType == ResultListDataType.ChampionCol)
			{
				UnknownChampionResultValues unknownChamValues = gameResultListObjects[nextGameId].GetComponent<UnknownChampionResultValues>();
				unknownChamValues.ChangeVisibleScoreNew(gameList[nextGameId], false);
			}
			else
			{
				gameResultListObjects[nextGameId].GetComponent<ResultListValues>().ChangeVisibleScoreNew(gameList[nextGameId]);
			}

			// Points are added only the first time a game is viewed, so revisits do not count
			// twice. ChangeYP later sends the total to the top bar.
			currentGameYP += gameList[nextGameId].IsChecked ? 0 : gameList[nextGameId].point;
			gameList[nextGameId].IsChecked = true;
			
			scoreBoradCollection.gameNumber = gameList[nextGameId].gameId;
			GameObject obj = null;
			bool isChakan = CheckLastGame(gameList[nextGameId].gameId);
			// Outside the game scene the scoreboard is built under this scene's parent. Inside it,
			// the scoreboard goes under the core root and the receiver is replaced so later cues
			// see the new game.
			if (!GameScene)
			{
				// フルシーンプレハブ生成
				obj = NGUITools.AddChild(ScoreBoardParent, ScoreBoardPrefab);
				ScoreBoard = obj.GetComponent<ScoreBoardWorker>();
			}
			else
			{
				WindowManager.SetActiveRootCamera(true);
				obj = NGUITools.AddChild(MonoBehaviourSingleton<ApplicationCore>.Instance.GetComponent<SceneWorker>().Root.gameObject, ScoreBoardPrefab);

				GameSceneScoreBoard = obj.GetComponent<ScoreBoardWorker>();
				// This stored receiver is for later cues in the game scene. SetScoreBoard below
				// gets its own new receiver for the same game.
				ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(gameList[nextGameId], season, isChakan);
			}
			StartCoroutine(ScoreBoardWorker.SetScoreBoard(new ScoreBoardWorker.ScoreBoardReceiver(gameList[nextGameId], season, CheckLastGame(gameList[nextGameId].gameId)), obj, GameScene, null));
			if (GameScene)
			{
				if (isChakan)
				{
					CreatePlayTweenAnimation(GameSceneScoreBoard.NextButton.gameObject, ResultSceneAnimationType.FadeOut);
				}
			}
			else
			{
				if (isChakan)
				{
					CreatePlayTweenAnimation(scoreBoradCollection.NextGameButtton, ResultSceneAnimationType.FadeOut);
				}
			}

		}
		/// <summary>
		/// Called from the replay scene. The open scoreboard there is closed and NextScore is set
		/// even when no next game exists. The next game is chosen as in ShowNextScoreBoard and
		/// replayed by its own id with the close animation skipped. The list scoreboard is
		/// destroyed only after the scene change succeeds.
		/// </summary>
		private void ShowNextGame(ScoreBoardWorker.BrowseGameType type)
		{
			UIBaseballHelper.CloseScoreBoard();
			ScoreBoardWorker.NextScore = true;

			var gameList = gameResultList.FindAll(x => x.gameId != 0);
			int nextGameId = gameList.FindIndex(x => x.gameId == ScoreBoardWorker.OpenGameId) + 1;
			if(nextGameId > gameList.Count - 1)
			{
				return;
			}
			if (gameList[nextGameId].homeResultMessage == GameResultMessageType.Yet)
			{
				return;
			}
			
			CreatePlayTweenAnimation(scoreBoradCollection.NextGameButtton, ResultSceneAnimationType.FadeOut);
			CreatePlayTweenAnimation(scoreBoradCollection.ReturnButton, ResultSceneAnimationType.FadeOut);

			// 打席結果シーンを生成
			if(type == ScoreBoardWorker.BrowseGameType.Full)
			{
				prevBrowseType = ScoreBoardWorker.BrowseGameType.Full;
				RequestPlayBaseballSceneConfirmed(gameList[nextGameId].gameId, true, true, () => {
					if (ScoreBoard != null)
					{
						DestroyImmediate(ScoreBoard.gameObject);
					}
				});
			}
			else if(type == ScoreBoardWorker.BrowseGameType.Digest)
			{
				prevBrowseType = ScoreBoardWorker.BrowseGameType.Digest;
				RequestPlayBaseballDigestSceneConfirmed(gameList[nextGameId].gameId, true, true, () => {
					if (ScoreBoard != null)
					{
						DestroyImmediate(ScoreBoard.gameObject);
					}
				});
			}
		}
		
		// scoreBoradCollection.NextGameButtton, scoreBoradCollection.ReturnButton
		private void CloseScoreBoard()
		{
			// The next button is faded out only when gameNumber is not the last game, because
			// ShowScoreBoard hid it for the last game.
			if (!CheckLastGame(scoreBoradCollection.gameNumber))
			{
				CreatePlayTweenAnimation(scoreBoradCollection.NextGameButtton, ResultSceneAnimationType.FadeOut);
			}
			
			CreatePlayTweenAnimation(scoreBoradCollection.ReturnButton, ResultSceneAnimationType.FadeOut);

			// The button's own FadeOut tweens are played as well. Start hooked one of them to
			// ChangeGameResult.
			PlayTweenAnimation(scoreBoradCollection.ReturnButton, ResultSceneAnimationType.FadeOut);
		}
		
		#endregion

		#region GameResultList

		/// <summary>
		/// Order: masks first, then button fade-ins, then the collective button by list type, then
		/// go's own fade-in, then the selection update, and last the close button state.
		/// </summary>
		private void ShowGameResultList(GameObject go = null)
		{
			UpdateListMask();

			CreatePlayTweenAnimation(gameResultCollection.CloseWindowButton, ResultSceneAnimationType.FadeIn);
			CreatePlayTweenAnimation(gameResultCollection.ScoreBoardButton, ResultSceneAnimationType.FadeIn);

			// Today and the two collected types fade the collective button in. Other lists hide
			// it, except D league lists with more than two groups.
			if (ListType == ResultListDataType.Today || ListType == ResultListDataType.ChampionCol || ListType == ResultListDataType.ClimaxCol)
			{
				CreatePlayTweenAnimation(gameResultCollection.CollectiveGameButton, ResultSceneAnimationType.FadeIn);
			}
			else
			{
				gameResultCollection.CollectiveGameButton.SetActive(false);
				if (GameLists.Count > 2 && gameResultList[0].gameSeries == 3)
				{
					NGUITools.SetActive(gameResultCollection.CollectiveGameButton, true);
				}
			}
			if (go != null)
			{				
				PlayTweenAnimation(go, ResultSceneAnimationType.FadeIn);
			}

			UpdateCheckedGame();
			if (!EffectEnable)
			{
				gameResultCollection.CloseWindowButton.GetComponent<UIButton>().isEnabled = true;
			}
			// Closing stays disabled while any finished game is still unviewed. This overrides the
			// enable made just above when effects are off.
			if (gameResultList.FindAll(x => x.homeResultMessage != GameResultMessageType.Yet && !x.IsChecked).Count != 0)
			{
				gameResultCollection.CloseWindowButton.GetComponent<UIButton>().isEnabled = false;
			}
		}

		public void UpdateCheckedGame(System.Action action = null)
		{
			// Drops rows whose objects were destroyed, then deselects every row and re-enables
			// toggles for real games, so only the choice below sets a selection.
			gameResultListObjects.RemoveAll (x => x == null);

			foreach (var obj in gameResultListObjects)
			{
				obj.GetComponent<UIToggle>().value = false;
				if (obj.GetComponent<ResultListValues> ().gameId != 0) {
					obj.GetComponent<UIToggle> ().enabled = true;
				}
			}
			
			int lastIndex = gameResultList.FindIndex(x => !x.IsChecked && x.homeResultMessage != GameResultMessageType.Yet && x.gameId != 0);
			// In the tutorial, id-0 rows can also be selected.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				lastIndex = gameResultList.FindIndex(x => !x.IsChecked && x.homeResultMessage != GameResultMessageType.Yet);
			}

	        // No unviewed finished game is left, or it has no row object. Collective viewing is
	        // disabled, the event player is told the unknown games are done, and the open
	        // scoreboard's row stays selected.
	        if (lastIndex == -1 || lastIndex >= gameResultListObjects.Count)
	        {
				if (ListType == ResultListDataType.Today || ListType == ResultListDataType.ChampionCol || ListType == ResultListDataType.ClimaxCol)
				{
					gameResultCollection.CollectiveGameButton.GetComponent<UIButton>().isEnabled = false;
				}

				if(SceneManager.FindWorker<EventPlayerSceneWorker>() != null)
				{
					PostCueNR(new EventPlayerCue(Cue.Category.Data, EventPlayerCue.Id.EndUnknownGame));
				}
				
				if (action != null)
				{
					action();
				}
				
				if (ScoreBoard != null)
				{
					gameResultListObjects.Find(x => x.GetComponent<ResultListValues>().gameId == ScoreBoardWorker.OpenGameId).GetComponent<UIToggle>().value = true;
				}
	            return;
	        }
	        // Selects the first unviewed finished game and disables the toggles of every row after
	        // it, so games must be viewed in order.
	        gameResultListObjects[lastIndex].GetComponent<UIToggle>().value = true;
	        for (var index = lastIndex + 1; index < gameResultListObjects.Count; index++)
	        {
	            gameResultListObjects[index].GetComponent<UIToggle>().enabled = false;
	        }

			if (action != null)
			{
				action();
			}
		}
		
		/// <summary>
		/// Fades out the close, collective (for the same types as ShowGameResultList) and
		/// scoreboard buttons through the shared tween, then plays go's own FadeOut tweens.
		/// </summary>
		private void CloseGameResultList(GameObject go)
		{
			CreatePlayTweenAnimation(gameResultCollection.CloseWindowButton, ResultSceneAnimationType.FadeOut);

			if (ListType == ResultListDataType.Today || ListType == ResultListDataType.ChampionCol || ListType == ResultListDataType.ClimaxCol)
			{
				CreatePlayTweenAnimation(gameResultCollection.CollectiveGameButton, ResultSceneAnimationType.FadeOut);
			}
			
			CreatePlayTweenAnimation(gameResultCollection.ScoreBoardButton, ResultSceneAnimationType.FadeOut);
			
			PlayTweenAnimation(go, ResultSceneAnimationType.FadeOut);
		}
		
		private void CloseGameResultListForce(GameObject go)
		{
			// go's own tweens jump to their end with no animation, and the shared tween is forced
			// to its end for each button below.
			var tweens = go.GetComponents<UIPlayTween>();
			foreach (var tween in tweens) 
			{
				tween.ResetToEnding (false);
			}

			CreatePlayTweenAnimation(gameResultCollection.CloseWindowButton, ResultSceneAnimationType.FadeOut, true);
			
			if (ListType == ResultListDataType.Today || ListType == ResultListDataType.ChampionCol || ListType == ResultListDataType.ClimaxCol)
			{
				CreatePlayTweenAnimation(gameResultCollection.CollectiveGameButton, ResultSceneAnimationType.FadeOut, true);
			}
			
			CreatePlayTweenAnimation(gameResultCollection.ScoreBoardButton, ResultSceneAnimationType.FadeOut, true);
		}

		/// <summary>
		/// For each row with a matching game, the viewed marker shows while the game is unviewed
		/// and the row is not selected, and CheckedFlag copies IsChecked. Rows without a matching
		/// game are left as they are.
		/// </summary>
		public void UpdateListMask()
		{
			var list = gameResultList;
			GameResultList target = null;
			if(gameResultListObjects.IsNullOrEmpty()) { return; }
			foreach (var go in gameResultListObjects)
			{
				if(go == null || go.GetComponent<ResultListValues>() == null) { continue; }
				target = list.Find(y => y.gameId == go.GetComponent<ResultListValues>().gameId);
				if (target != null)
				{
					var obj = go.GetComponent<ResultListValues>();
					NGUITools.SetActive(obj.resultValues.IsChecked.target.gameObject, !target.IsChecked);
					if (obj.SelectedFlag)
					{
						NGUITools.SetActive(obj.resultValues.IsChecked.target.gameObject, false);
					}
					obj.CheckedFlag = target.IsChecked;
				}
			}
		}
		
		private bool CheckLastGame(long gameId)
		{
			// Last game means the last game with a nonzero id that has a row object. An id not in
			// that list gives index -1, which is only the last game when the list has at most one
			// entry.
			var list = gameResultList.FindAll(x => x.gameId != 0 && gameResultListObjects.Find(y => y.GetComponent<ResultListValues>().gameId == x.gameId) != null);
			// Example: rows for ids 10, 11 and 12 give true for 12 (index 2 ≥ 2) and false for 11.
			int index = list.FindIndex(x => x.gameId == gameId);
			if (index >= list.Count - 1)
			{
				return true;
			}
			return false;
		}
		#endregion
		#region TweenAnimation
		
		/// <summary>
		/// Plays only go's own UIPlayTweens of the given group, forward; tweens of other groups are
		/// left alone.
		/// </summary>
		private void PlayTweenAnimation(GameObject go, ResultSceneAnimationType tweenGroup, System.Action onAction = null)
		{
			var tweens = go.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				if (tween.tweenGroup == (int)tweenGroup)
				{
					tween.Play(true);
				}
			}
		}
		
		private UIPlayTween CreatePlayTweenAnimation(GameObject go, ResultSceneAnimationType tweenGroup, bool force = false)
		{
			// A fade-out on an inactive object just deactivates it. A fade-in activates the target
			// first.
			if (tweenGroup == ResultSceneAnimationType.FadeOut && !go.activeInHierarchy)
			{
				NGUITools.SetActive (go, false);
				// Returns null here, so callers must not rely on a tween coming back.
				return null;
			}
			if (tweenGroup == ResultSceneAnimationType.FadeIn && !go.activeSelf)
			{
				go.SetActive (!go.activeSelf);
			}

			// All animations share the one UIPlayTween on PlayTweenPrefab, retargeted on each
			// call. A later call changes the tween that an earlier call returned.
			UIPlayTween tween = PlayTweenPrefab.GetComponent<UIPlayTween>();
			tween.includeChildren = true;
			tween.tweenTarget = go;
			tween.tweenGroup = (int)tweenGroup;
			// The target is disabled after playing forward, except after a fade-in, and force jumps
			// straight to the end state with no animation.
			tween.disableWhenFinished = (tweenGroup == ResultSceneAnimationType.FadeIn) ? AnimationOrTween.DisableCondition.DoNotDisable : AnimationOrTween.DisableCondition.DisableAfterForward;
			tween.resetIfDisabled = true;

			if (!force)
			{
				tween.Play(true);
			}
			else
			{
				tween.ResetToEnding (false);
			}
			return tween;
		}
		#endregion

		/// <summary>
		/// If the user's team played none of the listed games, the pending points are dropped.
		/// Otherwise they play once as a top bar animation and reset to 0.
		/// </summary>
		public void ChangeYP()
		{
			// Checks the user's team through teamInfo.teamId, in home or visitor.
			if (gameResultList.Find (x => x.homeTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId || x.visitorTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId) == null) {
				currentGameYP = 0;
			}
			if (currentGameYP == 0) {
				return;
			}
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBar != null)
			{
				topBar.ChangeYPAnimation(currentGameYP);
			}
			currentGameYP = 0;
		}
		/// <summary>
		/// Static entry point so that other scenes can flush the pending points. It does nothing
		/// when no result scene exists.
		/// </summary>
		public static void EndScoreBoard()
		{
			ResultSceneWorker script = SceneManager.FindWorker<ResultSceneWorker>();
			if(script == null)
			{
				return;
			}
			script.ChangeYP();
		}
		
		/// <summary>
		/// Builds the game scene scoreboard under the core root from the static receiver, that is
		/// the last replayed game or the one ShowNextScoreBoard set.
		/// </summary>
		public void OpenScoreBoardInGameScene()
		{
			if (GameSceneScoreBoard != null)
			{
				return;
			}
			GameSceneScoreBoard = NGUITools.AddChild(MonoBehaviourSingleton<ApplicationCore>.Instance.GetComponent<SceneWorker>().Root.gameObject, ScoreBoardPrefab).GetComponent<ScoreBoardWorker>();
			StartCoroutine(ScoreBoardWorker.SetScoreBoard(ScoreBoardReceiver, GameSceneScoreBoard.gameObject));
		}
		public void CloseScoreBoardInGameScene()
		{
			if (GameSceneScoreBoard == null)
			{
				return;
			}
			// Clears the game scene scoreboard so a later open builds a new one.
			GameSceneScoreBoard.EndScoreBoardCurrent();
			GameSceneScoreBoard = null;
		}
		
		
		
		/// <summary>
		/// Resets the browse panel, destroys the list scoreboard, hides the next button and fades
		/// the return button out. It then shows the list and plays the return button's fade-in.
		/// </summary>
		public void ReturnScoreBoard()
		{
			PanelGameBrowseOpenTween.ResetToBeginning();
			if(ScoreBoard != null)
			{
				DestroyImmediate(ScoreBoard.gameObject);
			}
			NGUITools.SetActive(scoreBoradCollection.NextGameButtton, false);
			CloseScoreBoard();
			ShowGameResultList(scoreBoradCollection.ReturnButton);
		}
		#endregion
		
		#region TUTORIAL	return basic BaseballMessage
		private void TutorialNofityDigestButton()
		{
			// Guide step that points at the digest button, added as a one-shot callback by
			// "Button_3D".
			TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.ENQ_F17_START,GameSceneCollection.DigestSceneButton.gameObject);
		}
		#endregion


		#region Cue
		/// <summary>
		/// Builds the id-to-handler table on the first cue and dispatches each cue through it.
		/// Handlers that wait run as coroutines on this object, so they stop if it is destroyed.
		/// </summary>
		public void OnReceivedCue(GameResultCue cue)
		{
			if (grCallBackTable == null)
			{
				grCallBackTable = new Cue.CallBackTable<GameResultCue>()
				{
					{ (int)GameResultCue.Id.OpenInningScene, OnReceived_OpenInningScene },
					{ (int)GameResultCue.Id.NextScoreboard, OnReceived_NextScoreBoard },
					{ (int)GameResultCue.Id.ConfirmedGame, OnReceived_ConfirmedGame },
					{ (int)GameResultCue.Id.ConfirmedChampion, c => { StartCoroutine(OnReceived_ConfirmedChampion(c)); } },
					{ (int)GameResultCue.Id.CutIn, c => { StartCoroutine(OnReceived_CutIn(c)); } },
					{ (int)GameResultCue.Id.Collective, OnReceived_Collective },
					{ (int)GameResultCue.Id.GroupEnd, OnReceived_GroupEnd },
					{ (int)GameResultCue.Id.EndTutorialGame, OnReceived_EndTutorialGame },
					{ (int)GameResultCue.Id.RemoveEmpty, c => { StartCoroutine(OnReceived_RemoveEmptyGame(c)); } },
				};
			}
			grCallBackTable.Execute(cue);
		}
		/// <summary>
		/// With a scoreboard open the cut-in is skipped: the champion win appears at once and
		/// playWinning is cleared. Otherwise the win appears only after the cut-in ends.
		/// </summary>
		private IEnumerator OnReceived_CutIn(GameResultCue cue)
		{
			if (ScoreBoard != null)
			{
				ChampionValue.AppearWinnig();
				playWinning = false;
				yield break;
			}

			yield return StartCoroutine(CutInItems.PlayWinning());

			ChampionValue.AppearWinnig();
		}
		// GameResultCue
		private void OnReceived_OpenInningScene(GameResultCue cue)
		{
			// Keeps this scene and its UI root through the coming scene load, as the replay paths
			// do after a successful scene change.
			DontDestroyOnLoad(this.gameObject);
			DontDestroyOnLoad(Root.gameObject);
		}
		private void OnReceived_NextScoreBoard(GameResultCue cue)
		{
			// Called from the replay scene. Its scoreboard is closed and the next one is built
			// under the core root, since ShowNextScoreBoard runs in game scene mode.
			UIBaseballHelper.CloseScoreBoard();
			ScoreBoardWorker.NextScore = true;
			UpdateCheckedGame();
			ShowNextScoreBoard(true);
		}

		private IEnumerator OnReceived_ConfirmedChampion(GameResultCue cue)
		{
			// Accepts an int or long parameter, converted to long.
			if (!(cue.parameter is long) && !(cue.parameter is int))
			{
				yield break;
			}
			long gameId = System.Convert.ToInt64(cue.parameter);
			// The winning team is read before the duplicate check, and the game must be in
			// gameResultList.
			long winTeamId = gameResultList.Find(x => x.gameId == gameId).winTeamId;
			
			// Each champion game updates the win count once, even if its cue arrives again.
			if (confirmedChampion.Contains(gameId))
			{
				yield break;
			}
			
			bool cutIn = true;
			// While a scoreboard is open the cut-in is skipped. If that scoreboard shows this
			// game, the update waits until it closes.
			if (ScoreBoard != null)
			{
				cutIn = false;
				if (gameId == ScoreBoardWorker.OpenGameId)
				{
					while (ScoreBoard != null)
					{
						yield return null;
					}
				}
			}

			if(resultListInBackground)
			{
				cutIn = false;
			}
			// The id is recorded after any wait, just before the win count update.
			confirmedChampion.Add(gameId);

			ChampionValue.UpdateWinCount(winTeamId, gameId, cutIn);
		}
		
		private void OnReceived_ConfirmedGame(GameResultCue cue)
		{
			if (!(cue.parameter is long) && !(cue.parameter is int))
			{
				return;
			}
			// Only int or long parameters reach UpdateInfo; other types are ignored.
			long gameId = System.Convert.ToInt64(cue.parameter);
			
			UpdateInfo(gameId);
		}
		
		private void OnReceived_Collective(GameResultCue cue)
		{
			
		}
		
		private void OnReceived_GroupEnd(GameResultCue cue)
		{
			// Enables closing regardless of unviewed games, overriding the disable in
			// ShowGameResultList.
			gameResultCollection.CloseWindowButton.GetComponent<UIButton>().isEnabled = true;
		}

		public void OnReceived_EndTutorialGame (GameResultCue cue)
		{
			// Lifts the input guard set by PlayBaseBallDigestSceneTutorial, then runs the next
			// guide steps, the second pointing at the return button.
			TutorialUtility.SetInputGuard(false);
			TutorialUtility.NotifyGuideReady (TutorialScenario.GuideSequence.ENQ_F18_START, null);
			TutorialUtility.NotifyGuideReady (TutorialScenario.GuideSequence.ENQ_F19_START, scoreBoradCollection.ReturnButton);
		}

		private IEnumerator OnReceived_RemoveEmptyGame(GameResultCue cue)
		{
			while(collective)
			{
				yield return null;
			}
			// Waits for a collective run to finish, then drops destroyed rows and id-0 placeholder
			// games.
			gameResultListObjects.RemoveAll(x => x == null);
			gameResultList.RemoveAll(x => x.gameId == 0);
		}
		
		#endregion
		
		#region Protocol
		
		/// <summary>
		/// 未確認チャンピオンシリーズ大会結果取得
		/// </summary>
		private GetUnknownGameClimaxTeamInfo RequestClimaxTeamInfo(System.Action<GetUnknownGameClimaxTeamInfo.Response> onAction = null)
		{
			// CHAMPIONSHIP_NOT_FIN is treated like success and still calls onAction; any other
			// status only shows the error dialog. The request is returned to the caller.
			GetUnknownGameClimaxTeamInfo request = new GetUnknownGameClimaxTeamInfo();
			
			ProtocolManager.Request(request);
			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetUnknownGameClimaxTeamInfo.Response responseData = s.responseObject as GetUnknownGameClimaxTeamInfo.Response;
				if (responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else if (responseData.status == (int)ServerDefine.ResponseStatus.CHAMPIONSHIP_NOT_FIN)
				{
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
			};
			
			return request;
		}
		
		/// <summary>
		/// On success the D league reward caption is set from the win count and reward items before
		/// onAction. CHAMPIONSHIP_NOT_FIN calls onAction without setting the caption, and any other
		/// status only shows the error dialog.
		/// </summary>
		public GetUnknownGameRewardInfo RequestRewardInfo(System.Action<GetUnknownGameRewardInfo.Response> onAction = null)
		{
			GetUnknownGameRewardInfo request = new GetUnknownGameRewardInfo();
			
			ProtocolManager.Request(request);
			// コールバック設定
			request.onReceiveResponse += (s) =>
			{
				GetUnknownGameRewardInfo.Response responseData = s.responseObject as GetUnknownGameRewardInfo.Response;
				if (responseData.status == (int)ServerDefine.ResponseStatus.SUCCESS)
				{
					UnknownGameCollection.DLeagueReward.SetCaption(responseData.winNum, responseData.rewardItemList);
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else if (responseData.status == (int)ServerDefine.ResponseStatus.CHAMPIONSHIP_NOT_FIN)
				{
					if (onAction != null)
					{
						onAction(responseData);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseData.status);
				}
			};
			
			return request;
		}
		#endregion
		
		#region Utility
		private void CheckClimaxWinFirst(List<GameResultList> results, out long winningTeam)
		{
			// Returns the winner of the last round-1 climax game in list order.
			List<GameResultList> ClimaxFirst = new List<GameResultList>(results.FindAll(x => x.gameSeries == 1 && x.round == 1));
			// Throws when no round-1 climax game exists.
			winningTeam = ClimaxFirst.FindLast(x => x != null).winTeamId;
		}
		#endregion
		
		/// <summary>
		/// Returns the ids to confirm. For each viewed game still in the static response, it also
		/// removes that game from UnknownGameResponse, CollectiveGameList and LatestGameList.
		/// Example: 3 pennant games with 3 snapshots; on confirming the first, 3 equals 3, so
		/// snapshot 0 becomes the before ranking. Removing the game then leaves 2 games and 2
		/// snapshots, still paired.
		/// </summary>
		private List<GameIdList> CreateGameIdList(List<GameResultList> current)
		{
			List<GameIdList> returnList = new List<GameIdList>();
			
			foreach (var rl in current)
			{
				if (rl.IsChecked)
				{
					GameResult tempResult = UnknownGameResponse.gameResults.Find(x => x.gameId == rl.gameId);
					if (tempResult == null)
					{
						continue;
					}
					if (tempResult.gameSeries == 0 && UnknownGameResponse.pennantRankingList != null && UnknownGameResponse.pennantRankingList.Count > 0)
					{
						if (UnknownGameResponse.pennantRankingList.Count == UnknownGameResponse.gameResults.FindAll(x => x.gameSeries == 0).Count)
						{
							UnknownGameResponse.pennantRankingBefore = UnknownGameResponse.pennantRankingList[0];
							UnknownGameResponse.pennantRankingList.RemoveAt(0);
						}
					}

					if (tempResult.gameSeries == 2)
					{
						// Confirming a champion game also removes the id-0 placeholders from the
						// static response.
						UnknownGameResponse.gameResults.RemoveAll(x => x.gameId == 0);
					}
					UnknownGameResponse.gameResults.Remove(tempResult);
					CollectiveGameList.Remove(tempResult);
					LatestGameList.Remove(tempResult);
				}
				// Sends the viewed, not yet confirmed games. Games the user's team did not play
				// are always sent. Id-0 placeholders are never sent.
				if (rl.IsChecked && !rl.Confirmed && rl.gameId != 0)
				{
					returnList.Add(new GameIdList(){ gameId = rl.gameId });
				}
				else if (rl.homeTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId
				         && rl.visitorTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId
				         && rl.gameId != 0)
				{
					returnList.Add(new GameIdList(){ gameId = rl.gameId });
				}
			}
			
			return returnList;
		}
		
		public static PennantRankingList CreateBlankRanking(PennantRankingList target)
		{
			// Copies each team into a new object, so the sorting and re-ranking below leave
			// target's entries unchanged.
			PennantRankingList r = new PennantRankingList();
			r.leagueRank = target.leagueRank;
			r.pennantRankings = new List<PennantRanking>();
			// 防波堤
			foreach (var tr in target.pennantRankings)
			{
				PennantRanking p = new PennantRanking ();
				p.teamId = tr.teamId;
				p.teamName = tr.teamName;
				p.teamIcon = tr.teamIcon;
				p.teamRank = tr.teamRank;
				p.gameBehind = tr.gameBehind;
				p.magicNumber = tr.magicNumber;
				p.leagueNumber = tr.leagueNumber;

				r.pennantRankings.Add(p);
			}
			// Blank ranking: teams sorted by id and ranked 1..n with no magic number (-1) and 0
			// games behind. Subtracting ids and casting to int can overflow for ids more than
			// about 2^31 apart.
			r.pennantRankings.Sort((x, y) =>	(int)(x.teamId - y.teamId));
			// Example: team ids 30, 10, 20 sort to 10, 20, 30 and get ranks 1, 2, 3.
			int rank = 1;
			foreach(PennantRanking rR in r.pennantRankings)
			{
				rR.teamRank = rank;
				rR.magicNumber = -1;
				rR.gameBehind = 0.0;

				rank++;
			}
			return r;
		}
		
		/// <summary>
		/// True only when both lists are non-empty, of equal size, and every team of a appears in
		/// b. Order and ranks are ignored.
		/// </summary>
		public static bool CheckRanking(PennantRankingList a, PennantRankingList b)
		{
			if (a.pennantRankings.IsNullOrEmpty() || b.pennantRankings.IsNullOrEmpty())
			{
				return false;
			}
			if (a.pennantRankings.Count != b.pennantRankings.Count)
			{
				return false;
			}
			// A team of a that is missing from b makes the check fail at once, without looking at
			// the rest.
			foreach (PennantRanking aRank in a.pennantRankings)
			{
				if (b.pennantRankings.Find(x => x.teamId == aRank.teamId) == null)
				{
					return false;
				}
			}
			return true;
		}
	}
}
