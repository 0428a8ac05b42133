/*
 * Moves the app into and out of the baseball playback scene, and shows or hides the score board
 * over it. ChangeScene(Param) reuses a running BaseballPlaybackEngine when its gameId matches and
 * sends it a play request. Otherwise it exits the engine, decodes the scene data into the static
 * sceneInfo, tears down the menu workers and switches to ScenePattern.Baseball. Tutorial data must
 * be built beforehand with CreateTutorialSceneData, because the load path reads tutorialSceneData
 * directly. ChangeToOperation reverses the switch: it refreshes user status, returns to the Top
 * scene, reactivates the menu workers and clears sceneInfo and onFinishGameScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Zentenix.ProtocolService;
using static Zentenix.ConstBaseballCommon;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using TeamSide = Zentenix.ConstBaseballCommon.TeamSide;
using Zentenix;
using RosterType = Zentenix.ConstBaseballCommon.RosterType;
using BattingOrder = Zentenix.ConstBaseballCommon.BattingOrder;

namespace Zentenix
{
	public class UIBaseballHelper
	{
		public static bool IsStub = false;

		private const float BGM_FADEOUT_SPEED = 1f;
		/// <summary>
		/// Invoked at the end of OpenScoreBoard when set. ExitBaseBallScene resets it to null, so a
		/// subscriber stays attached until the player leaves the game scene.
		/// </summary>
		public static System.Action onFinishGameScene;

		public enum SceneType
		{
			Normal,
			Digest,
			Inning,
			Visual,
		}

		public enum GameType
		{
			Pennant,
			Interleague,
			ClimaxTournament,
			ChampionSeries,
			Strengthening,
			ExciteMatch,
		}

		public enum CTRound
		{
			None,
			First,
			Second,
			Final,
		}

		public enum VictoryType
		{
			None,
			Pennant,
			ClimaxTournament,
			ChampionSeries,
			InterLeague,
		}

		public enum VictoryTeam
		{
			None,
			Home,
			Visitor,
		}

		/// <summary>
		/// Request for one game. Only data, gameId, type and inning are read here; the whole object
		/// is kept in sceneInfo.param for other readers.
		/// </summary>
		public class Param
		{
			public GetBaseballSceneInfo.Response data;
			public long gameId;
			public SceneType type;
			public Inning inning;
			public string seasonName;
			public int pennantDay;
			public GameType GameType;
			public CTRound ctRound;
			public int gameCount;
			public Uniform homeUniform = new Uniform();
			public Uniform visitorUniform = new Uniform();
			public VictoryType victoryType;
			public VictoryTeam victoryTeam;
			public int ownerLevel;
			public int homeTeamLogo;
			public int visitorTeamLogo;
			public bool isNpbMatch;
		}

		public class Uniform
		{
			public int homeType;
			public List<int> homeColor;
			public int visitorType;

			public List<int> visitorColor;

			public int capType;
			public List<int> capColor;
			public string teamName;
			public int initial;

			public int teamNameFont;
			public int playerFont;
		}

		public class SceneInfo
		{
			public BaseballSceneData sceneData;
			public Param param;
		}

		public class Inning
		{
			public ConstBaseballCommon.Inning inning;
			public ConstBaseballCommon.TeamSide teamSide;
		}

		/// <summary>
		/// Set by ChangeSceneInternal, and its param is swapped when the same game is replayed.
		/// ClearScneInfo and the end of ExitBaseBallScene set it to null; a failed load only nulls
		/// its fields.
		/// </summary>
		public static SceneInfo sceneInfo { get; private set; }

		public static bool ChangeScene(Param param)
		{
			MonoBehaviourSingleton<EventSkipHelper>.Instance.Disable();

			WindowManager.UndoTopBarDepth();
			if (BaseballPlaybackEngine.Instance != null)
			{
				// Same game already loaded: the loaded engine is kept, menu workers are hidden and
				// only a play request is sent. A different game makes the engine Exit, then runs
				// the full load below.
				if (BaseballPlaybackEngine.Instance.baseballSceneData.rawData.gameId == param.gameId)
				{
					SceneManager.ChangeActiveWorker<ExciteMatchSceneWorker>(active: false);
					SceneManager.ChangeActiveWorker<ResultSceneWorker>(active: false);
					SceneManager.ChangeActiveWorker<PennantSceneWorker>(active: false);
					SceneManager.ChangeActiveWorker<TournamentSceneWorker>(active: false);
					SceneManager.ChangeActiveWorker<TopBarSceneWorker>(active: false);
					// Relies on sceneInfo still holding the object created when this game was
					// first loaded.
					sceneInfo.param = param;
					return PlaySceneInternal(param.data, param.gameId, param.type, param.inning);
				}
				BaseballPlaybackEngine.Instance.Exit();
			}
			return ChangeSceneInternal(param);
		}

		private static bool ChangeSceneInternal(Param param)
		{
			// Inning requests skip the transition screen. Normal requests screen type 7; Digest
			// and Visual request 8.
			if (param.type != SceneType.Inning)
			{
				int type = (param.type == SceneType.Normal) ? 7 : 8;
				ProtocolCommon.RequestTransitionScreen(type);
			}
			// Both teams are built from the response's player lists and named before the binary
			// decode, which takes them as arguments.
			BaseballSceneTeamData visitorTeamData = GetTeamData(param.data.visitorPlayerList, TeamSide.Visitor);
			visitorTeamData.setTeamName(param.data.visitorTeamName);
            BaseballSceneTeamData homeTeamData = GetTeamData(param.data.homePlayerList, TeamSide.Home);
			homeTeamData.setTeamName(param.data.homeTeamName);

			sceneInfo = new SceneInfo();
			sceneInfo.param = param;

			// Tutorial mode uses data prepared earlier by CoCreateTutorialSceneData. If that has
			// not finished, the value is null and the failure branch below runs.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
			{
				sceneInfo.sceneData = tutorialSceneData;
			}
			else
			{
				sceneInfo.sceneData = BaseballSceneDataUtility.LoadFromBinary(param.data.sceneData, param.gameId, param.data.staduimType, visitorTeamData, homeTeamData);
			}

			bool retValue = false;
			// Success path, in order: terminate the home and top workers, hide the other menu
			// workers, turn off the root UI camera, fade out BGM and the screen, release inactive
			// draw calls and unused assets, then switch scenes.
			if (sceneInfo.sceneData != null)
			{
				MonoBehaviourSingleton<ApplicationModel>.Instance.IsUpdateBanner = true;
				SceneManager.TerminateWorker<HomeTownSceneWorker>();
				SceneManager.TerminateWorker<TopSceneWorker>();
				DestroyAtlas();
				SceneManager.ChangeActiveWorker<ResultSceneWorker>(active: false);
				SceneManager.ChangeActiveWorker<PennantSceneWorker>(active: false);
				SceneManager.ChangeActiveWorker<ExciteMatchSceneWorker>(active: false);
				SceneManager.ChangeActiveWorker<EventPlayerSceneWorker>(active: false);
				SceneManager.ChangeActiveWorker<TournamentSceneWorker>(active: false);
				SceneManager.ChangeActiveWorker<TopBarSceneWorker>(active: false);

				WindowManager.SetActiveRootCamera(false);
				BGMHandler.FadeOutBGM(BGM_FADEOUT_SPEED);

				// The 0.4-second fade runs as a coroutine on ApplicationCore and is not awaited,
				// so the scene change below starts in the same frame.
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(MonoBehaviourSingleton<FadeManager>.Instance.FadeOut(0.4f));
				
				//BaseballPlay後処理
                UIDrawCall.ReleaseInactive();
                Resources.UnloadUnusedAssets();

				SceneManager.ChangeScene(ScenePattern.Baseball);
                retValue = true;
            }
			else
			{
				// On failure the sceneInfo object stays but is emptied. A serializer
				// IllegalVersion error shows the version dialog; any other error shows the generic
				// load error; the method returns false.
				sceneInfo.sceneData = null;
				sceneInfo.param = null;
				if (BaseballSceneDataUtility.LastErrorType == BaseballSceneDataSerializer.ErrorType.IllegalVersion)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(
						MonoBehaviourSingleton<TextManager>.Instance.GetText(
							TextId.E_GAME_VERSION_ERROR));
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(
						MonoBehaviourSingleton<TextManager>.Instance.GetText(
							TextId.E_GAME_LOAD_ERROR));
				}

			}
			return retValue;
		}

		public static BaseballSceneData tutorialSceneData { get; private set; }

		public static Coroutine CreateTutorialSceneData(string visitorTeamName, List<ViewMatchPlayer> visitorPlayerList, string homeTeamName, List<ViewMatchPlayer> homePlayerList)
		{
			return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoCreateTutorialSceneData(visitorTeamName, visitorPlayerList, homeTeamName, homePlayerList));
		}

		/// <summary>
		/// tutorialSceneData is nulled first, so callers see null until the asynchronous TSV load
		/// completes. If the asset is missing it stays null. The tutorial game always uses id
		/// 12345.
		/// </summary>
		public static IEnumerator CoCreateTutorialSceneData(string visitorTeamName, List<ViewMatchPlayer> visitorPlayerList, string homeTeamName, List<ViewMatchPlayer> homePlayerList)
		{
			tutorialSceneData = null;
			ResourceRequest request = Resources.LoadAsync<TextAsset>("Tutorial/baseball_scenedata");
			yield return request;
			TextAsset tsvData = request.asset as TextAsset;
			if (tsvData != null)
			{
				var visitorTeamData = GetTeamData(visitorPlayerList, TeamSide.Visitor);
				visitorTeamData.setTeamName(visitorTeamName);
				var homeTeamData = GetTeamData(homePlayerList, TeamSide.Home);
				homeTeamData.setTeamName(homeTeamName);
				int gameId = 12345;
				var importer = new BaseballSceneExcelDataImporter();
				tutorialSceneData = importer.createBaseballSceneDataFromBaseballTSVText(tsvData.text, gameId, visitorTeamData, homeTeamData);
			}
		}

		public static void ClearScneInfo()
		{
			sceneInfo = null;
		}

		/// <summary>
		/// Runs the same teardown as the success path of ChangeSceneInternal, without decoding
		/// scene data, requesting a transition screen or fading the screen; it always returns true.
		/// </summary>
		public static bool ChangeScene(SceneType type)
		{
			MonoBehaviourSingleton<ApplicationModel>.Instance.IsUpdateBanner = true;
			SceneManager.TerminateWorker<HomeTownSceneWorker>();
			SceneManager.TerminateWorker<TopSceneWorker>();
			DestroyAtlas();
			SceneManager.ChangeActiveWorker<ResultSceneWorker>(active: false);
			SceneManager.ChangeActiveWorker<PennantSceneWorker>(active: false);
			SceneManager.ChangeActiveWorker<ExciteMatchSceneWorker>(active: false);
			SceneManager.ChangeActiveWorker<EventPlayerSceneWorker>(active: false);
			SceneManager.ChangeActiveWorker<TournamentSceneWorker>(active: false);
			SceneManager.ChangeActiveWorker<TopBarSceneWorker>(active: false);

			WindowManager.SetActiveRootCamera(false);
			BGMHandler.FadeOutBGM(BGM_FADEOUT_SPEED);

			//BaseballPlay後処理
			UIDrawCall.ReleaseInactive();
            Resources.UnloadUnusedAssets();

			SceneManager.ChangeScene(ScenePattern.Baseball);
			return true;
		}
		/// <summary>
		/// BGM fade starts before the switch, so a Visual request, which falls to default and
		/// returns false, still fades the music.
		/// </summary>
		private static bool PlaySceneInternal(GetBaseballSceneInfo.Response data, long gameId, SceneType type, Inning inning)
		{
			BGMHandler.FadeOutBGM(BGM_FADEOUT_SPEED);

			switch (type)
			{
				case SceneType.Normal:
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
						new BaseballEventMessage(BaseballEventMessage.MessageType.RequestPlayAll));
					break;
				case SceneType.Digest:
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
						new BaseballEventMessage(BaseballEventMessage.MessageType.RequestPlayDigest));
					break;
				case SceneType.Inning:
					BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
						new BaseballEventMessage(BaseballEventMessage.MessageType.RequestPlayInning, inning));
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// For each player the spec's MainPosition chooses pitching or batting stats; any other
		/// position gets no stats. The roster slot is the list index cast to RosterType, so list
		/// order decides the slot: the third entry goes to (RosterType)2. The batting order comes
		/// from each player's order field.
		/// </summary>
		public static BaseballSceneTeamData GetTeamData(List<ViewMatchPlayer> playerList, TeamSide teamSide)
		{
			BaseballSceneTeamData teamData = new BaseballSceneTeamData();
			for (int i = 0; i < playerList.Count; i++)
			{
				PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec((int)playerList[i].cardId, playerList[i].originalPlayerId);
				BaseballScenePlayerData player = new BaseballScenePlayerData((int)playerList[i].cardId, playerList[i].playerId, playerList[i].originalPlayerId, teamSide, playerList[i].teamId);
				switch (playerSpec.MainPosition)
				{
					// 先発・中継ぎ・抑え
					case MainPositionType.StartupPitcher:
					case MainPositionType.RelieverPitcher:
					case MainPositionType.SetupmanPitcher:
					case MainPositionType.ClosingPitcher:

						// Several stat ids are filled from fields whose names do not match: SAVE
						// is set from draw, RUN from basesOnBalls, NP from inningsPitched.
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME, playerList[i].gamesPlayed);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN, playerList[i].win);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE, playerList[i].lose);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SAVE, playerList[i].draw);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT, playerList[i].outCount);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER, playerList[i].earnedRuns);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO, playerList[i].strikeouts);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT, playerList[i].hitsAllowed);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK, playerList[i].basesOnBalls);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_RUN, playerList[i].basesOnBalls);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP, playerList[i].inningsPitched);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_BF, playerList[i].battingChance);
						break;
					case MainPositionType.Catcher:
					case MainPositionType.FirstBaseman:
					case MainPositionType.SecondBaseman:
					case MainPositionType.ThirdBaseman:
					case MainPositionType.ShortStop:
					case MainPositionType.Outfielder:
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA, playerList[i].battingChance);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB, playerList[i].atBats);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT, playerList[i].hits);
                        player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR, playerList[i].homeRun);
                        player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI, playerList[i].runsBattedIn);
                        player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SO, playerList[i].strikeouts);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK, playerList[i].basesOnBalls);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_OBPD, playerList[i].onBase);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_TB, playerList[i].hitsTotal);
						player.setStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB, playerList[i].stolenBases);
						break;
				}
				// Roster slot comes only from the loop index, not from any player field.
				RosterType rosterType = (RosterType)i;
                if (rosterType == RosterType.Sp)
                {
                    rosterType = RosterType.Sp;
                }
				
				teamData.setRosterPlayer(rosterType, (BattingOrder)playerList[i].order, player);
			}
			return teamData;
		}
		/// <summary>
		/// Returns at once; the exit sequence continues over later frames in the coroutine.
		/// </summary>
		public static void ChangeToOperation()
		{
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(ExitBaseBallScene());

		}

		private static IEnumerator ExitBaseBallScene()
		{
			WindowManager.SetActiveRootCamera(true);
			// The callback only sets this flag, and the loop polls it each frame. If the callback
			// never fires, the coroutine never proceeds.
			bool finishedUpdateRequest = false;
			HomeTownSceneWorker.RequestGetUpdateUserStatus(() =>
			{
				finishedUpdateRequest = true;
			}, true); // ※裏でランキング報酬を受け取っている可能性がありキャッシュの更新が必要

			while (!finishedUpdateRequest)
			{
				yield return null;
			}
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(HomeTownSceneWorker.CoInitViewWait());
			SceneManager.ChangeScene(ScenePattern.Top, false);
			// Waits until the top bar worker exists after the Top scene change before adjusting
			// top bar depth and reactivating workers.
			while (SceneManager.FindWorker<TopBarSceneWorker>() == null)
			{
				yield return null;
			}
			WindowManager.ChangeTopBarDepth(20, true);
			SceneManager.ChangeActiveWorker<EventPlayerSceneWorker>(active: true);
			SceneManager.ChangeActiveWorker<ResultSceneWorker>(active: true);
			var resultScene = SceneManager.FindWorker<ResultSceneWorker>();
			// When a result worker exists, waits for the end of the frame plus 0.1 seconds before
			// activating the remaining workers.
			if( resultScene != null )
			{
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(0.1f);
			}
			SceneManager.ChangeActiveWorker<EventAllStarsSceneWorker>(active: true);

			SceneManager.ChangeActiveWorker<PennantSceneWorker>(active: true);
			SceneManager.ChangeActiveWorker<ExciteMatchSceneWorker>(active: true);
			SceneManager.ChangeActiveWorker<TournamentSceneWorker>(active: true);
			var tournamentScene = SceneManager.FindWorker<TournamentSceneWorker>();
			if (tournamentScene != null)
			{
				// Shows the tournament result panel's background again on return.
				tournamentScene.resultPanel.Panels.BackGround.SetActive(true);
			}

			// State is cleared only after every worker is reactivated, and the finish callback is
			// dropped last.
			sceneInfo = null;

			BGMHandler.RestartBGM();
			onFinishGameScene = null;
		}

		/// <summary>
		/// Builds a readable dump of team and per-player stats. AppendLine plus an explicit "\n"
		/// leaves a blank line after each header line.
		/// </summary>
		private static string DebugString(BaseballSceneTeamData data)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("---------------------------------\n");
			builder.AppendLine("TeamName : " + data.TeamName + "\n");
			builder.AppendLine("OwnerName : " + data.OwnerName + "\n");

			foreach (BaseballScenePlayerData pdata in data.PlayerData)
			{
				string str = string.Empty;
				str += ".......................\n";
				str += "[ID] PlayerName : [" + pdata.PersonalInfo.getPlayerId() + "]" + pdata.PersonalInfo.getFullName() + "\n";
				str += "POSID : " + pdata.PersonalInfo + "\n";
				str += "POSID : " + pdata.PersonalInfo + "\n";
				str += "STATS_ID_PITCHING_WIN : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN) + "\n";
				str += "STATS_ID_PITCHING_LOSE : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE) + "\n";
				str += "STATS_ID_PITCHING_SAVE : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SAVE) + "\n";
				str += "STATS_ID_PITCHING_OUT : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT) + "\n";
				str += "STATS_ID_PITCHING_ER : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER) + "\n";
				str += "STATS_ID_PITCHING_SO : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SO) + "\n";
				str += "STATS_ID_PITCHING_HIT : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_HIT) + "\n";
				str += "STATS_ID_PITCHING_WALK : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WALK) + "\n";
				str += "STATS_ID_PITCHING_RUN : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_RUN) + "\n";
				str += "STATS_ID_PITCHING_NP : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_NP) + "\n";
				str += "STATS_ID_PITCHING_BF : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_BF) + "\n";
				str += "  \n";
				str += "STATS_ID_BATTING_PA : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA) + "\n";
				str += "STATS_ID_BATTING_AB : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB) + "\n";
				str += "STATS_ID_BATTING_HIT : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT) + "\n";
				str += "STATS_ID_BATTING_HR : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR) + "\n";
				str += "STATS_ID_BATTING_RBI : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI) + "\n";
				str += "STATS_ID_BATTING_SO : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SO) + "\n";
				str += "STATS_ID_BATTING_WALK : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_WALK) + "\n";
				str += "STATS_ID_BATTING_OBPD : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_OBPD) + "\n";
				str += "STATS_ID_BATTING_TB : " + pdata.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_TB) + "\n";
				str += ".......................\n";
				builder.AppendLine(str);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Re-enables the root camera and top bar, adding the TopBar scene and reapplying depth
		/// when no worker exists. Plays BGM 6, or BGM 8 when an EventAllStarsSceneManager UI scene
		/// is present. The first worker found in the order pennant, result, excite match,
		/// tournament is the only one that opens the board.
		/// </summary>
		public static void OpenScoreBoard()
		{
			WindowManager.SetActiveRootCamera(true);
			SceneManager.ChangeActiveWorker<TopBarSceneWorker>(active: true);
            WindowManager.ChangeTopBarDepth(20, true);

			if (SceneManager.FindWorker<TopBarSceneWorker>() == null)
			{
				SceneManager.AddScene(ScenePattern.TopBar);
				WindowManager.ChangeTopBarDepth(20, true);
			}

			var uiScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<EventAllStarsSceneManager>();
			if (uiScene == null)
				BGMHandler.DownloadAndPlayBgm(6);
			else
				BGMHandler.DownloadAndPlayBgm(8);

			var pennantScene = SceneManager.FindWorker<PennantSceneWorker>();
			var resultScene = SceneManager.FindWorker<ResultSceneWorker>();
			var excitescene = SceneManager.FindWorker<ExciteMatchSceneWorker>();
			var ctScene = SceneManager.FindWorker<TournamentSceneWorker>();

			// Set before any worker opens its board, so the flag is already in place whichever
			// branch runs.
			ScoreBoardWorker.CutEffect = true; 

			if (pennantScene != null)
			{
				SceneManager.ChangeActiveWorker<PennantSceneWorker>(active: true);
				pennantScene.OpenScoreBoardMethod();
			}
			else if (resultScene != null)
			{
				SceneManager.ChangeActiveWorker<ResultSceneWorker>(active: true);
				resultScene.OpenScoreBoardMethod();
			}
			else if (excitescene != null)
			{
				SceneManager.ChangeActiveWorker<ExciteMatchSceneWorker>(active: true);
				excitescene.OpenScoreBoardGameScene();
			}
			else if (ctScene != null )
			{
				SceneManager.ChangeActiveWorker<TournamentSceneWorker>(active: true);
				ctScene.OpenScoreBoardGameScene();
			}

			if (onFinishGameScene != null)
			{
				onFinishGameScene();
			}
		}

		/// <summary>
		/// Only pennant and result workers receive a close call. The root camera is turned off
		/// afterwards in every case, returning the view to the game scene.
		/// </summary>
		public static void CloseScoreBoard()
		{
			ScoreBoardWorker.NextScore = false;
			var pennantScene = SceneManager.FindWorker<PennantSceneWorker>();
			var resultScene = SceneManager.FindWorker<ResultSceneWorker>();
			if (pennantScene != null)
			{
				pennantScene.CloseScoreBoardInGameScene();
			}
			else if (resultScene != null)
			{
				resultScene.CloseScoreBoardInGameScene();
			}
			WindowManager.SetActiveRootCamera(false);
		}

		/// <summary>
		/// Tutorial mode returns false whatever the device. Otherwise the result is false only when
		/// the device model is in the exclusion list.
		/// </summary>
		public static bool IsPermitted()
		{
			string deviceModel = SystemInfo.deviceModel;
            bool isPermitted = !MonoBehaviourSingleton<ApplicationModel>.Instance.ContainsInExclusionModels(deviceModel);
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) { return false; }
            return isPermitted;
		}
		
		private static void DestroyAtlas()
		{
		}

		private static IEnumerator CoCheckStatus()
		{
			yield return new WaitForSeconds(3);
			Texture2D[] textures = Resources.FindObjectsOfTypeAll<Texture2D>();
			foreach (Texture2D texture in textures)
			{
				Debug.Log("Texture :" +texture.name);
			}
		}
	}
}
