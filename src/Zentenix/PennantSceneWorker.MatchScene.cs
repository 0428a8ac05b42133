/*
 * Runs the match side of the pennant screen. It closes an open scoreboard and restores the list it
 * came from, opens a scoreboard for a game id typed into the input window, and starts the 3D game
 * scene for league or tournament games. The game-id flow runs OnClickPlayMatch, then OnClose, then
 * OnReceiveBaseballSceneSummary. Tournament games take a second request,
 * OnReceiveTournamentScoreboard, before RequestOpenScoreboard. The steps share cachedInputParams,
 * cachedSummaryResponse, cachedScoreboardInfo, cachedGameId and inputedGameIdEnabled, and
 * OnClickReturnButton clears all of them. The file also holds the menu toggle handler and a
 * coroutine that reloads season data and fills the header for the current sub-screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.Pennant;

namespace Zentenix
{
	public partial class PennantSceneWorker
		: SceneWorker
		, ICueReceiver<GameResultCue>
		, ICueReceiver<PennantCue>
	{
		/// <summary>
		/// Return button handler that backs out of an open scoreboard. It relies on BackType, set
		/// when the scoreboard opened or by a previous return, to choose which list view to restore
		/// and how to animate it.
		/// </summary>
		private void OnClickReturnButton()
		{
			// CoPushButton disables the pressed button and enables it again 0.2 seconds later, so
			// repeat clicks in that window do nothing.
			StartCoroutine (CoPushButton(UIButton.current, 0.2f));

			scoreBoardOpened = false;

			// ChaseGameResult runs only when the scoreboard was opened from a list, not from the
			// game-id input. It reads ScoreBoardWorker.OpenGameId before the scoreboard object is
			// destroyed on the next line.
			if (ScoreBoard != null) {
				CreatePlayTweenAnimation (headerCollection.HeaderObject, PennantSceneAnimationType.ScoreBoardOpen);
				if (!inputedGameIdEnabled) {
					ChaseGameResult (ScoreBoardWorker.OpenGameId);
				}
				// DestroyImmediate removes the scoreboard at once, so later code in this handler
				// no longer sees it as a live object.
				DestroyImmediate(ScoreBoard.gameObject);
			}

			// The menu button fades back in only for scoreboards opened through the game-id input.
			// After that, the flag and every cached input-flow value are reset, so the next input
			// starts with no leftover summary or scoreboard data.
			if (inputedGameIdEnabled) {
				CreatePlayTweenAnimation(MenuButton, PennantSceneAnimationType.FadeIn);
			}
			inputedGameIdEnabled = false;
			cachedGameId = 0;
			cachedSummaryResponse = null;
			cachedScoreboardInfo = null;

			// The scoreboard and watch buttons become usable again only if a row in the result
			// list is still selected.
			scoreBoardCollection.uiScoreBoardButton.isEnabled = gameResultListItemSelected;
			scoreBoardCollection.uiGameWatchButton.isEnabled = gameResultListItemSelected;

			headerCollection.selectAreaLeagueTeam.SetActive (true);
			headerCollection.selectAreaSeasonDate.SetActive (true);

			// Scoreboard buttons come back in every view except the tournament view. The game-id
			// input button is shown only when returning to the normal race list.
			if (BackType != BackButtonType.CTournament) {
				PlayAndShowScoreboardButtons(true);
			}
			PlayAndShowGameIdInputButton(BackType == BackButtonType.NormalRace);

			bool firstGame = false;

			// Restores the view that was showing before. For list views it finds the selected row
			// and passes its index to the list tween. FindIndex gives -1 when no row is selected.
			switch (BackType) {
			case BackButtonType.NormalRace:
				int index = GameLists.FindIndex (x => x.GetComponent<GameList>().CheckSelected());
				GameListSetAnimation.SetGameListTweenAnimation(ScrollViewNew.gameObject, GameLists, GameListPrefab, scrollWindowY, scrollWindowOffset, index);
				break;

			case BackButtonType.CTournament:
				CreatePlayTweenAnimation (scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);
				PlayAndShowScoreboardButtons(false);

				scheduleWindowCollection.CTHeadline.transform.FindChild ("Tab_Tournament").GetComponent<UIToggle> ().value = true;
				DateShowType = CurrentDateShowType.CTournament;
				break;

			case BackButtonType.CTDate:
				CreatePlayTweenAnimation (scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);

				ClimaxTournamentScheduleValue ctValue = scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>();
				ResultListManager ctManager = scheduleWindowCollection.CTSchedule.GetComponent<ResultListManager> ();
				int ctIndex = ctValue.GameLists.FindIndex (x => x.GetComponent<GameList>().CheckSelected());
				GameListSetAnimation.SetGameListTweenAnimation(ctValue.gameResultListWindow, ctValue.GameLists, ctManager.GameListPrefab, ctValue.scrollWindowY, ctValue.scrollWindowOffset, ctIndex);
				break;

			// Going back from a tournament game list moves BackType to CTournament, so the next
			// return goes to the tournament view. firstGame makes the return button fade in again
			// at the end of this handler.
			case BackButtonType.CTGameList:
				BackType = BackButtonType.CTournament;
				firstGame = true;
				break;

			case BackButtonType.FriendlyMatchList:
				TestMatchValue matchValue = scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>();
				int matchIndex = matchValue.GameListObjects.FindIndex (x => x.GetComponent<GameList>().CheckSelected());
				GameListSetAnimation.SetGameListTweenAnimation(matchValue.gameListView, matchValue.GameListObjects, matchValue.GameListPrefab, matchValue.scrollWindowY, matchValue.scrollWindowOffset, matchIndex);
				break;
			}

			CreatePlayTweenAnimation (UIButton.current.gameObject, PennantSceneAnimationType.FadeOut);

			// The Next button fades out only when a game id was set (greater than 0) and
			// CheckLastGame returns false for it. The id is cleared only after this check has used
			// it.
			if (!CheckLastGame(scoreBoardCollection.gameId) && scoreBoardCollection.gameId > 0) {
				CreatePlayTweenAnimation (scoreBoardCollection.NextButton, PennantSceneAnimationType.FadeOut);
			}

			scoreBoardCollection.gameId = 0;

			PlayTweenAnimation (UIButton.current.gameObject, PennantSceneAnimationType.FadeOut);
			PlayTweenAnimation (UIButton.current.gameObject, PennantSceneAnimationType.FadeIn);

			if(firstGame){
				CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);
			}
			// Clears NoRequestGameScene whenever it was set, so later code no longer sees it as
			// true.
			if (NoRequestGameScene) {
				NoRequestGameScene = false;
			} 
			// Removes each onClick delegate on the menu button whose method name is "PostCueNR".
			// Any other delegates on the button stay.
			MenuButton.GetComponent<UIButton> ().onClick.RemoveAll(new Predicate<EventDelegate>(e => e.methodName == "PostCueNR"));
		}

		/// <summary>
		/// Opens the game-id input window; nothing happens when the window reference is null.
		/// </summary>
		private void OnClickPlayMatch()
		{
			if (gameIdInputWindow != null) {
				gameIdInputWindow.Open ();
			}
		}

		/// <summary>
		/// The window's closing argument is cast with "as". When args is missing, no request is
		/// sent. When args is not a PennantGameIdInputWindow.Argument, cachedInputParams becomes
		/// null and no request is sent either.
		/// </summary>
		private void OnClose(object sender, object args)
		{
			if (args != null) {
				cachedInputParams = args as PennantGameIdInputWindow.Argument;
				if (cachedInputParams != null) {
					// Asks for the scene summary of the entered game id. The reply goes to
					// OnReceiveBaseballSceneSummary, which reads cachedInputParams again to decide
					// what to do.
					ProtocolService.GetBaseballSceneSummary request = new ProtocolService.GetBaseballSceneSummary ();
					request.request.gameId = cachedInputParams.gameId;
					request.onReceiveResponse += OnReceiveBaseballSceneSummary;
					ProtocolManager.Request (request);
				}
			}
		}

		/// <summary>
		/// Status 0 counts as success; any other status shows the error dialog for that code. On
		/// success the game series picks the path: league-type games open the scoreboard directly,
		/// and tournament games need one more request.
		/// </summary>
		private void OnReceiveBaseballSceneSummary(ProtocolService.ProtocolServiceBase res)
		{
			ProtocolService.GetBaseballSceneSummary.Response response = res.responseObject as ProtocolService.GetBaseballSceneSummary.Response;
			if (response.status == 0) {
				CommonDefine.GameSummaryType type = (CommonDefine.GameSummaryType)response.gameSeries;
				switch (type) {
				// For these six series the scoreboard opens with no preloaded scoreboard info
				// (null). The requested action picks the callback run after it opens: the
				// scoreboard animation, or a full or digest 3D scene.
				case CommonDefine.GameSummaryType.SeasonNormal:
				case CommonDefine.GameSummaryType.SeasonCombination:
				case CommonDefine.GameSummaryType.InterLeague:
				case CommonDefine.GameSummaryType.FutureStage:
				case CommonDefine.GameSummaryType.CLimaxFirstStage:
				case CommonDefine.GameSummaryType.CLimaxFinalStage:
					if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.OpenScoreboard) {
						RequestOpenScoreboard (cachedInputParams.gameId, response, null, RequestScoreBoardAnimations);
					} else if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.PlayFull) {
						RequestOpenScoreboard (cachedInputParams.gameId, response, null, ()=>{
							RequestGoToPennant3D (cachedInputParams.gameId, UIBaseballHelper.SceneType.Normal);
						});
					} else if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.PlayDigest) {
						RequestOpenScoreboard (cachedInputParams.gameId, response, null, ()=>{
							RequestGoToPennant3D (cachedInputParams.gameId, UIBaseballHelper.SceneType.Digest);
						});
					}
					break;
				// Tournament games first fetch their scoreboard from the tournament endpoint. The
				// summary is cached because OnReceiveTournamentScoreboard and later
				// RequestGoToTournament3D read it from the field.
				case CommonDefine.GameSummaryType.TournamentNormal:
					cachedSummaryResponse = response;
					ProtocolService.GetTournamentScoreboard request = new ProtocolService.GetTournamentScoreboard ();
					request.request.tournamentId = response.tournamentId;
					request.request.gameId = cachedInputParams.gameId;
					request.onReceiveResponse += OnReceiveTournamentScoreboard;
					ProtocolManager.Request (request);
					break;
				// Friendly, Nothing and any series not listed do nothing, and no dialog is shown.
				case CommonDefine.GameSummaryType.Friendly:
				case CommonDefine.GameSummaryType.Nothing:
				default:
					break;
				}
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog ((ErrorCode.StatusCode)response.status);
			}
		}

		/// <summary>
		/// Second step for tournament games. The converted scoreboard is cached and passed to
		/// RequestOpenScoreboard together with the summary cached in the first step. Full and
		/// digest play go to the tournament 3D path instead of the league one.
		/// </summary>
		private void OnReceiveTournamentScoreboard(ProtocolService.ProtocolServiceBase res)
		{
			ProtocolService.GetTournamentScoreboard.Response response = res.responseObject as ProtocolService.GetTournamentScoreboard.Response;
			if (response.status == 0) {
				cachedScoreboardInfo = ScoreBoardWorker.ConvertScoreBoard (response.scoreboard);
				if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.OpenScoreboard) {
					RequestOpenScoreboard (cachedInputParams.gameId, cachedSummaryResponse, cachedScoreboardInfo, RequestScoreBoardAnimations);
				} else if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.PlayFull) {
					RequestOpenScoreboard (cachedInputParams.gameId, cachedSummaryResponse, cachedScoreboardInfo, ()=>{
						RequestGoToTournament3D(cachedInputParams.gameId, cachedSummaryResponse.tournamentId, cachedScoreboardInfo, UIBaseballHelper.SceneType.Normal);
					});
				} else if (cachedInputParams.request == PennantGameIdInputWindow.RequesType.PlayDigest) {
					RequestOpenScoreboard (cachedInputParams.gameId, cachedSummaryResponse, cachedScoreboardInfo, ()=>{
						RequestGoToTournament3D(cachedInputParams.gameId, cachedSummaryResponse.tournamentId, cachedScoreboardInfo, UIBaseballHelper.SceneType.Digest);
					});
				}
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog ((ErrorCode.StatusCode)response.status);
			}
		}

		/// <summary>
		/// Creates a scoreboard instance under ScoreBoardParent and fills its receiver from the
		/// summary. GameCount stays unset when gameCnt is 0 or less. The shared
		/// ScoreBoardWorker.tournamentId is set to the summary's id for tournament games and to 0
		/// otherwise, so a value left from an earlier game is replaced.
		/// </summary>
		private void RequestOpenScoreboard(long gameId, ProtocolService.GetBaseballSceneSummary.Response summary, ProtocolService.GetScoreboardInfo.Response response, Action action = null)
		{
			cachedGameId = gameId;

			GameObject scoreBoard = NGUITools.AddChild (ScoreBoardParent, ScoreBoardPrefab);
			ScoreBoardWorker worker = scoreBoard.GetComponent<ScoreBoardWorker> ();
			worker.Receiver = new ScoreBoardWorker.ScoreBoardReceiver ();
			CommonDefine.GameSummaryType summaryType = (CommonDefine.GameSummaryType)summary.gameSeries;
			worker.Receiver.GameSeries = summaryType.ConvertToInt();
			worker.Receiver.Season = summary.season;
			worker.Receiver.Day = summary.day;
			worker.Receiver.ClimaxRound = summary.climaxRound;
			if (summary.gameCnt > 0) {
				worker.Receiver.GameCount = summary.gameCnt.ToString ();
			}

			if (summaryType == CommonDefine.GameSummaryType.TournamentNormal) {
				ScoreBoardWorker.tournamentId = summary.tournamentId;
				worker.BattleType = CommonDefine.GameBattleType.Tournament;
			} else {
				ScoreBoardWorker.tournamentId = 0;
				worker.BattleType = CommonDefine.GameBattleType.Normal;
			}

			// ScoreBoard is assigned before the coroutine starts, so OnClickReturnButton,
			// RequestScoreBoardAnimations and RequestGoToPennant3D can reach this instance.
			ScoreBoard = worker;

			// SetScoreBoard reports PreOpen, when the other buttons are hidden, and PostOpen. At
			// PostOpen the scoreboard is marked as opened through input and BackType follows
			// DateShowType; other DateShowType values leave BackType as it was. The action runs
			// only after PostOpen, so a 3D scene change starts after the scoreboard is open.
			StartCoroutine(ScoreBoardWorker.SetScoreBoard (gameId, worker, response, callback =>{
				if (callback == ScoreBoardWorker.CallbackType.PreOpen) {
					PlayAndHideButtonsToScoreboard();
				} else if (callback == ScoreBoardWorker.CallbackType.PostOpen) {
					inputedGameIdEnabled = true;

					switch (DateShowType) {
					case CurrentDateShowType.NormalRace:
						BackType = BackButtonType.NormalRace;
						break;
					case CurrentDateShowType.FriendlyMatchList:
						BackType = BackButtonType.FriendlyMatchList;
						break;
					}

					if (action != null) {
						action ();
					}
				}
				}));
		}

		/// <summary>
		/// Fetches scene info for the game. In the callback this worker is kept across the scene
		/// change, the input guard is lifted, and the finish handler is cleared. OnFinishGameScene
		/// is subscribed only if ChangeScene reports success. The call uses ScoreBoard.Receiver,
		/// which RequestOpenScoreboard set before this action could run.
		/// </summary>
		private void RequestGoToPennant3D(long gameId, UIBaseballHelper.SceneType scenetype)
		{
			RequestGetBaseballSceneInfo (gameId, (res) => {
				DontDestroySceneWorker (this);
				WindowManager.InputGuard (false);

				UIBaseballHelper.onFinishGameScene = null;
				if (UIBaseballHelper.ChangeScene (GameScoreUtility.CreateGameSceneParam (res, ScoreBoard.Receiver, scenetype, 0, null))) {
					UIBaseballHelper.onFinishGameScene += OnFinishGameScene;
				}
			}, -1);
		}

		/// <summary>
		/// Requests tournament scene data and converts it to the league scene-info shape. The
		/// receiver is built from the cached summary and scoreboard fields. Player info for both
		/// teams is registered, and the scene changes only in that registration's callback. A
		/// non-zero status shows the error dialog and no scene change happens.
		/// </summary>
		private void RequestGoToTournament3D(long gameId, int tournamentId, ProtocolService.GetScoreboardInfo.Response scoreboardInfo, UIBaseballHelper.SceneType scenetype)
		{
			ProtocolService.GetTournamentSceneData request = new ProtocolService.GetTournamentSceneData();
			request.request.gameId = gameId;
			request.request.tournamentId = tournamentId;
			request.onReceiveResponse += (ProtocolService.ProtocolServiceBase res) => {
				ProtocolService.GetTournamentSceneData.Response response = res.responseObject as ProtocolService.GetTournamentSceneData.Response;
				if (response.status == 0) {
					ProtocolService.GetBaseballSceneInfo.Response convertedResponse = ConvertTo(response);
					ScoreBoardWorker.ScoreBoardReceiver receiver = ConvertToReceiver(gameId, cachedSummaryResponse, cachedScoreboardInfo);
					MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo(receiver.VisitorTeamId, receiver.HomeTeamId, convertedResponse.visitorPlayerList, convertedResponse.homePlayerList, ()=>
					{
						DontDestroySceneWorker (this);
						WindowManager.InputGuard (false);

						UIBaseballHelper.onFinishGameScene = null;
						if (UIBaseballHelper.ChangeScene (GameScoreUtility.CreateGameSceneParam (convertedResponse, receiver, scenetype, 0, null))) {
							UIBaseballHelper.onFinishGameScene += OnFinishGameScene;
						}
					});
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog ((ErrorCode.StatusCode)response.status);
				}
			};
			ProtocolManager.Request(request);
		}

		/// <summary>
		/// Does nothing when no scoreboard is open, for example after the return button destroyed
		/// it.
		/// </summary>
		private void RequestScoreBoardAnimations()
		{
			if (ScoreBoard != null) {
				ScoreBoard.StartScoreBoardAnimation ();
			}
		}

		/// <summary>
		/// Runs when the game scene ends: the scoreboard animation restarts and the delegate is
		/// cleared, so this handler fires once per launch.
		/// </summary>
		private void OnFinishGameScene()
		{
			RequestScoreBoardAnimations ();
			UIBaseballHelper.onFinishGameScene = null;
		}

		/// <summary>
		/// Maps the tournament response onto a GetBaseballSceneInfo.Response, with firstTeam as
		/// visitor and secondTeam as home. The result can then go to the same CreateGameSceneParam
		/// used for league games.
		/// </summary>
		private ProtocolService.GetBaseballSceneInfo.Response ConvertTo(ProtocolService.GetTournamentSceneData.Response response)
		{
			ProtocolService.GetBaseballSceneInfo.Response info = new ProtocolService.GetBaseballSceneInfo.Response ();
			info.staduimType = response.stadiumLevel;
			info.visitorTeamName = response.firstTeam.teamName;
			info.homeTeamName = response.secondTeam.teamName;
			info.visitorTeamColor = response.firstTeam.teamcolorNos;
			info.homeTeamColor = response.secondTeam.teamcolorNos;
			info.visitorPlayerList = response.firstTeam.players;
			info.homePlayerList = response.secondTeam.players;
			info.sceneData = response.sceneData;
			info.visitorManagerId = response.firstTeam.managerCardId;
			info.homeManagerId = response.secondTeam.managerCardId;
			info.visitorTraining = response.firstTeam.trainingIds;
			info.homeTraining = response.secondTeam.trainingIds;
			info.spectator = response.spectator;
			info.homeOwnerLevel = response.homeOwnerLevel;
			info.visitorUniform = response.visitorUniform;
			info.homeUniform = response.homeUniform;
			info.visitorNpb = response.visitorNpb;
			info.homeNpb = response.homeNpb;
			info.timeZone = response.timeZone;
			return info;
		}

		/// <summary>
		/// Builds a receiver without an open scoreboard. Team ranks are set to -1. GameSeries is
		/// first set from the summary and then overwritten with 0 for tournament games. For
		/// example, a TournamentNormal summary gives GameSeries 0 here, while RequestOpenScoreboard
		/// keeps the converted value.
		/// </summary>
		private ScoreBoardWorker.ScoreBoardReceiver ConvertToReceiver(long gameId, ProtocolService.GetBaseballSceneSummary.Response summary, ProtocolService.GetScoreboardInfo.Response info)
		{
			ScoreBoardWorker.ScoreBoardReceiver receiver = new ScoreBoardWorker.ScoreBoardReceiver ();
			receiver.GameId = gameId;
			receiver.VisitorTeamId = info.visitorTeamId;
			receiver.HomeTeamId = info.homeTeamId;
			receiver.VisitorTeamLogo = info.visitorLogo;
			receiver.HomeTeamLogo = info.homeLogo;
			receiver.VisitorTeamRank = -1;
			receiver.HomeTeamRank = -1;
			CommonDefine.GameSummaryType summaryType = (CommonDefine.GameSummaryType)summary.gameSeries;
			receiver.GameSeries = summaryType.ConvertToInt();
			receiver.Season = summary.season;
			receiver.Day = summary.day;
			receiver.ClimaxRound = summary.climaxRound;
			if (summary.gameCnt > 0) {
				receiver.GameCount = summary.gameCnt.ToString ();
			}

			if (summaryType == CommonDefine.GameSummaryType.TournamentNormal) {
				receiver.GameSeries = 0;
			}
			return receiver;
		}

		/// <summary>
		/// Plays the game browse panel tween forward.
		/// </summary>
		public void OnGameBrowseSelected()
		{
			PanelGameBrowseOpenTween.Play (true);
		}

		/// <summary>
		/// Sends the transition-screen request and waits for it through WaitTask.
		/// </summary>
		IEnumerator CoRequestTransitionScreen()
		{
			var request = ProtocolCommon.RequestTransitionScreen(3, null);
			yield return WaitTask(request);
		}

		/// <summary>
		/// Sets D_League_Mode from whether selectedSeason is a beginner season. With request true,
		/// it fetches that season's team data and polls each frame until the success or failure
		/// callback sets isFinish; with false it goes straight on. It then fills the header and
		/// loads data for the current PSceneType.
		/// </summary>
		IEnumerator CoRequestGetPennantTeam(bool request = true)
		{
			bool isFinish = false;
			D_League_Mode = MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason);
			if(request){
				RequestGetPennantTeam(selectedSeason, (text)=>{
					isFinish = true;
				}, ()=>{
					isFinish = true;
				});
			}else{
				isFinish = true;
			}
			while(!isFinish){
				yield return null;
			}
			headerCollection.seasonLabel.GetComponent<UIElementID>().ID = selectedSeason.ToString();
			// Most sub-screens label the header with selectedDay in a beginner season and with
			// gameSeriesId otherwise.
			switch(PSceneType){
			case PennantSceneType.Schedule :
				headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
				// The schedule reloads for the selected season and day only when Blank_Mode is
				// off.
				if(!Blank_Mode){
					ChangeRequest(selectedSeason, selectedDay);
				}
				break;

			case PennantSceneType.Ranking :
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
				}else{			
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
				}
				RequestGetTeamRankData(selectedSeason, selectedLeagueId, gameSeriesId);
				break;

			// For a beginner season the request gets series 2 and selectedDay. Otherwise it gets
			// gameSeriesId and day -1. Example: beginner season with selectedDay 5 gives (2, 5); a
			// normal season with gameSeriesId 3 gives (3, -1). The response callback is empty.
			case PennantSceneType.MatchResult :
				int day = -1;
				int selectSeries = 0;
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					day = selectedDay;
					selectSeries = 2;
				}else{
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
					selectSeries = gameSeriesId;
				}
				RequestGetConfrontationResult(response=>{
				},selectedSeason, selectedLeagueId, selectSeries, day);
				break;

			// Rank movement builds the same series and day pair as match results and sends the
			// same confrontation request.
			case PennantSceneType.RankMovement :
				int movday = -1;
				int movSeries = 0;
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					movday = selectedDay;
					movSeries = 2;
				}else{
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
					movSeries = gameSeriesId;
				}
				RequestGetConfrontationResult(response=>{
				},selectedSeason, selectedLeagueId, movSeries, movday);
				break;

			// Player, team and excellent-player screens load with -1 for every filter argument and
			// differ only in the loader they call.
			case PennantSceneType.PlayerResult :
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
				}else{
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
				}
				ChangePlayerResult(-1, -1, -1);
				break;

			case PennantSceneType.TeamResult :
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
				}else{
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
				}
				ChangeTeamResult(-1, -1);
				break;

			case PennantSceneType.ExcellentResult :
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason)){
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
				}else{
					headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
				}
				GetExcellentScore(-1, response=>{
				});
				break;

			// MvpInfoType is set to Daily just before the switch, so only the daily MVP request
			// runs from here.
			case PennantSceneType.MvpResult :
				headerCollection.pennantLabel.GetComponent<UIElementID>().ID = gameSeriesId.ToString();
				OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
				mvpScore.MvpInfoType = MvpInfoType.Daily;
				mvpScore.SetData(selectedSeason, teamLogoList);
				switch(mvpScore.MvpInfoType){
				case MvpInfoType.Daily:
					GetDailyMvpScore(response=>{});
					break;
				case MvpInfoType.Title:
					GetTitleMvpScore(selectedSeason, selectedLeagueId, response=>{});
					break;
				case MvpInfoType.Season:
					RequestGetSeasonMvpPlayer(response=>{}, selectedSeason, selectedLeagueId);
					break;
				}
				break;
			}
		}

		/// <summary>
		/// Menu toggle handler. The cover button is hidden first, and only a toggle turning on does
		/// anything more. The first activation plays no sound; later ones play sound 0 when
		/// SeHandler exists.
		/// </summary>
		public void OnChangeMenuToggle()
		{
			NGUITools.SetActive(MenuCoverButton.gameObject, false);
			if(UIToggle.current.value){
				if(!isFirstToggle && SeHandler.Instance != null){
					SeHandler.Instance.Play(0);
				}else{
					isFirstToggle = false;
				}

				// Leaving the schedule while a tournament game list is showing fades out the
				// scoreboard return button.
				if(UIToggle.current.name != "Toggle_Schedule" && PSceneType == PennantSceneType.Schedule && DateShowType == CurrentDateShowType.CTGameList) {
					CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);
				}

				if (isStartPennantScene) {
					PlayTweenAnimation(UIToggle.current.gameObject, PennantSceneAnimationType.FadeIn);
				}

				// The league comes from the player's own team entry in pennantTeamList. The climax
				// schedule button is enabled only when that league is ownLeagueId. If the team is
				// not found, the league fields keep their earlier values.
				PennantTeamList teamInfo = pennantTeamList.Find(x => x.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				if(teamInfo != null){
					selectedLeagueId = teamInfo.leagueId;
					selectedLeagueName = teamInfo.leagueName;
					ClimaxScheduleButton.isEnabled = (selectedLeagueId == ownLeagueId);
				}
				switch(UIToggle.current.name){
				case "Toggle_Schedule" :
					if(PSceneType != PennantSceneType.Schedule){
						PSceneType = PennantSceneType.Schedule;
					}
					// When the selected season is the team's current one (pennantCnt), the
					// schedule jumps to the team's current day.
					if(selectedSeason == this.teamInfo.pennantCnt){
						selectedDay = this.teamInfo.pennantDay;
					}
					break;

				case "Toggle_Ranking" :
					if (isStartPennantScene) {
						PlayTweenAnimation(backgroundWindow, PennantSceneAnimationType.FadeIn);
					}
					// The input guard goes up before the transition-screen request, and the
					// ranking sub-tabs are reset to the ranking tab.
					WindowManager.InputGuard (true);
					StartCoroutine(CoRequestTransitionScreen());

					rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().RankingToggle.value = true;
					rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().MatchToggle.value = false;
					rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().MovementToggle.value = false;
					
					if(PSceneType != PennantSceneType.Ranking){
						PSceneType = PennantSceneType.Ranking;
					}
					break;

				// Record screens always reopen on their batting tab.
				case "Toggle_Team_Record" :
					teamScore.BattingToggle.value = true;
					teamScore.PitchingToggle.value = false;
					teamScore.DefenseToggle.value = false;
					if(PSceneType != PennantSceneType.TeamResult){
						PSceneType = PennantSceneType.TeamResult;
					}
					break;

				case "Toggle_Player_Record" :
					playerScore.BattingToggle.value = true;
					playerScore.PitchingToggle.value = false;
					playerScore.DefenseToggle.value = false;
					if(PSceneType != PennantSceneType.PlayerResult){
						PSceneType = PennantSceneType.PlayerResult;
					}
					break;

				case "Toggle_Excellent_Player" :
					if (isStartPennantScene) {
						PlayTweenAnimation(backgroundWindow, PennantSceneAnimationType.FadeIn);
					}
					excellentScore.BatterToggle.value = true;
					excellentScore.PitcherToggle.value = false;
					if(PSceneType != PennantSceneType.ExcellentResult){
						PSceneType = PennantSceneType.ExcellentResult;
					}
					break;
				}
				// RequestID loads whichever screen PSceneType now names. A toggle name not listed
				// leaves PSceneType unchanged but still reloads. The game-id input button stays
				// visible only on the schedule.
				RequestID(PSceneType, true);
				if (PSceneType != PennantSceneType.Schedule) {
					PlayAndShowGameIdInputButton(false);
				}
			}
		}

		/// <summary>
		/// Disables the button, waits the given seconds, then enables it again.
		/// </summary>
		private IEnumerator CoPushButton(UIButton btn, float seconds)
		{
			btn.isEnabled = false;
			yield return new WaitForSeconds (seconds);
			btn.isEnabled = true;
		}
	}
}
