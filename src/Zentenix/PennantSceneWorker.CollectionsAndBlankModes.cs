/*
 * Groups the pennant scene's inspector object references into serializable holders, holds
 * containers for fetched team, player, excellent-score and MVP results, and moves the worker
 * between the schedule view, an open score board, the game scene score board and the digest scene.
 * Control starts from UI handlers. A result list toggle enables the score board and watch buttons.
 * RequestPlayBaseballDigestSceneConfirmed takes the selected game for the current date mode and
 * changes scene only when scene data comes back. ReturnScorBoard restores what
 * PlayAndHideButtonsToScoreboard hid, and ShiftBlankMode followed by ShiftGameBlankMode empties
 * the schedule into a no-game state. These methods share worker fields such as scoreBoardOpened,
 * DateShowType, BackType, the selected league and team, and dataList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Pennant;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>
	{
		/// <summary>
		/// スコアボードを展開する場面です
		/// </summary>

		[Serializable]
		public class ScoreBoardCollection
		{
			/// <summary>
			/// ReturnScorBoard passes this id to CheckLastGame to decide whether the next button
			/// must also fade out.
			/// </summary>
			public long gameId; // スコアボードを開いている場合、buttonをリリースしたときに使用する

			public GameObject ParentPanel;  // スコアボードを表示しているパネルです
			public GameObject ReturnButton; // スコアボードを閉じて戻るボタンです
			public GameObject ReturnButtonCT; // スコアボードを閉じて戻るボタンです
			public GameObject NextButton;    // 未試合日の場合にいる来ないボタンです
			public GameObject ScoreBoardButton; // スコアボード表示用のボタンです
			public GameObject GameWatchButton; // 試合観戦用のボタンです

			/// <summary>
			/// Not set from the inspector. OnChangeGameResultListToggle and
			/// PlayAndHideButtonsToScoreboard toggle isEnabled on these two, so both must be
			/// assigned before any list toggle fires.
			/// </summary>
			[NonSerialized]
			public UIButton uiScoreBoardButton;
			[NonSerialized]
			public UIButton uiGameWatchButton;
		}

		/// <summary>
		/// Headerの見た目管理です
		/// </summary>
		
		[Serializable]
		public class HeaderCollection
		{
			public GameObject HeaderObject;
			public GameObject selectAreaLeagueTeam; // リーグ名・チーム選択エリア
			public GameObject selectAreaSeasonDate; // シーズン・日付選択エリア
			public GameObject leagueNameLabel;		// リーグ名
			public GameObject teamNameLabel;		// チーム名
			public GameObject seasonLabel;			// シーズン
			public GameObject pennantLabel;			// ペナントレース日付
			public GameObject currentSeasonLabel;	// 現在のペナントシーズン日付
			public GameObject currentPennantLabel;	// 現在のシーズン日付
			public GameObject currentStrengthSeasonLabel;	// 現在の補強シーズン日付
			public GameObject currentStrengthPennantLabel;	// 現在の補強日付
			public UIButton teamChangeButton;		// チーム変更ボタン
			public UIButton todayButton;			// 今日ボタン
			public GameObject headerTeamGrayWindow; // チーム選択時に隠れるウィンドウです
			public GameObject headerLeagueGrayWindow; //リーグ選択時に隠れるウィンドウです
			public GameObject headerPennantGrayWindow; // 日付選択時に隠れるウィンドウです
		}

		[Serializable]
		public class DrumrollWindowCollection
		{
			public UIButton decideButton;		// 決定ボタンです

		}

		[Serializable]
		public class DebugButtonCollection
		{
			public GameObject sampleButton1;	// date/07/13データ
			public GameObject sampleButton2;	// date/07/14データ
			public GameObject sampleButton3;	// date/08/01it_1CTデータ
			public GameObject sampleButton4;	// date/09/01 2CTデータ
			public GameObject sampleButton5;	// date/10/01 ストデータ
		}

		[Serializable]
		public class ScheduleWindowCollection
		{
			public GameObject pennantSchedule;			// 通常シーズン内の試合を表示するためのウィンドウです
			public GameObject testMatchSchedule;		// 開幕前のオープン戦を表示するためのウィンドウです
			public GameObject CTHeadline;				// クライマックストーナメントの見出し。ここから対象者を分岐していく
			public GameObject CTTournament;				// クライマックストーナメントの対戦表を表示するウィンドウです
			public GameObject CTSchedule;				// クライマックストーナメントの試合ごとの情報を表示するウィンドウです
			public GameObject CTResult;					// クライマックストーナメントの試合結果を表示するウィンドウです
			public GameObject championSeries;			// クライマックストーナメント以外の時期に行われるトーナメント戦を表示するウィンドウです
			public GameObject NoGameCaption;            // 選択した年月日に対して、試合がないときに表示するウィンドウです
		}

		/// <summary>
		/// ランキング見出しとランキングを表示する場面です
		/// </summary>

		[Serializable]
		public class RankingWindowCollection
		{
			public GameObject ranking;
			public GameObject headline;
		}

		/// <summary>
		/// Fetched team results with their ctRank. Both start empty (0 and null) until a request
		/// fills them.
		/// </summary>
		public class TeamMatchData
		{
			public int ctRank;
			public List<TeamResultInfo> teamResultList;

			public TeamMatchData()
			{
				ctRank = 0;
				teamResultList = null;
			}
		}

		public class PlayerScoreData
		{
			public List<PlayerResultInfo> playerResultList;

			public PlayerScoreData()
			{
				playerResultList = null;
			}
		}

		public class ExcellentScoreData
		{
			public PlayerScoreType infoType;	//	打者か投手か
			public int rankCount = 3;			//	1コマに載せる人数
			public int scoreNumber = -1;		//	成績の種類
			public List<ExcellentPlayerList> fielderList;	//	リストの文法に合わせるため
			public List<ExcellentPlayerList> pitcherList;	//	リストの文法に合わせるため

			
			public ExcellentScoreData()
			{
				rankCount = 3;
				scoreNumber = -1;
				
				infoType = PlayerScoreType.Fielder;
				fielderList = null;
				pitcherList = null;
			}
		}

		public class DailyMvpData
		{
			public List<MvpScore.DailyReceiver> dailyReceiverList;
		
			public DailyMvpData()
			{
				if(dailyReceiverList != null)
				{
					dailyReceiverList.Clear();
				}
				dailyReceiverList = null;
			}
		}

		public class TitleMvpData
		{
			public MvpScore.TitleReceiver titleReceiver;

			public TitleMvpData()
			{
				titleReceiver = null;
			}
		}

		public class SeasonMvpData
		{
			public MvpScore.SeasonReceiver seasonReceiver;

			public SeasonMvpData()
			{
				seasonReceiver = null;
			}
		}

		/// <summary>
		/// Result cache for one league and team selection. ChangeRequest replaces the whole
		/// instance when either changes, so nothing from the previous selection is reused.
		/// </summary>
		public class DataList
		{
			public TeamMatchData[,] TeamScoreDataList;
			public PlayerScoreData[,] PlayerScoreDataList;
			public ExcellentScoreData ExcellentScoreDataList;
			public MultipleDictionary<PlayerScoreType, int, ExcellentPlayerList> ExcellentPlayerBigDataList;

			public DailyMvpData dailyMvpData;
			public TitleMvpData titleMvpData;
			public SeasonMvpData seasonMvpData;

			public DataList()
			{
				//	リクエストで取得した有効なデータのみ入る
				TeamScoreDataList = new TeamMatchData[3,4];

				// Like TeamScoreDataList, every cell of this 3 by 4 grid starts null and only
				// cells with valid request data get filled, so readers must null-check each cell.
				PlayerScoreDataList = new PlayerScoreData[3,4];

				ExcellentScoreDataList = new ExcellentScoreData();

				ExcellentPlayerBigDataList = new MultipleDictionary<PlayerScoreType, int, ExcellentPlayerList>();

				dailyMvpData = new DailyMvpData();

				titleMvpData = new TitleMvpData();

				seasonMvpData = new SeasonMvpData();
			}
		}

		public class CategoryReceiver
		{
			public int category;
			public int number;
			public int order = -1;
		}

		/// <summary>
		/// 左上のメニューボタンです
		/// </summary>

		[Serializable]
		public class MenuObjectCollection
		{
			public GameObject scheduleObject;
			public GameObject rankingObject;
			public GameObject teamResultObject;
			public GameObject personalResultObject;
			public GameObject excellentResultObject;
		}

		[Serializable]
		public class MenuToggleCollection
		{
			public GameObject menuToggles;
			public UIPanel MenuPanel;
			public UIToggle scheduleToggle;
			public UIToggle rankingToggle;
			public UIToggle personalToggle;
			public UIToggle teamToggle;
			public UIToggle excellentToggle;
		}

		/// <summary>
		/// Switches the score board to digest browsing, then finds the game to play. With the score
		/// board open it matches ScoreBoardWorker.OpenGameId. Otherwise it takes the game id of the
		/// first list object whose UIToggle is on. The result list searched depends on
		/// DateShowType, and each case also records BackType and the window to fade out later.
		/// </summary>
		private void RequestPlayBaseballDigestSceneConfirmed()
		{
			ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.Digest);
			GameResultList gameResultData = null;
			GameObject targetObject = null;

			//	スコアボードが開いていたら、スコアボードで見ていた試合をためす
			switch (DateShowType)
			{
				case CurrentDateShowType.NormalRace:
					if (scoreBoardOpened)
					{
						gameResultData = gameResultList.Find(a => a.gameId == ScoreBoardWorker.OpenGameId);
					}
					else
					{
						// A list item must be toggled on here, because the game id is read from
						// the component of the object Find returns. OnChangeGameResultListToggle
						// enables the buttons only while an item is selected.
						gameResultData = gameResultList.Find(a => a.gameId == gameResultListObjects.Find(x =>
						{
							bool toggleValue = true;
							return (x.GetComponent<UIToggle>().value == toggleValue);

						}).GetComponent<ResultListValues>().gameId);
					}

					BackType = BackButtonType.NormalRace;
					targetObject = scheduleWindowCollection.pennantSchedule;
					break;
				case CurrentDateShowType.CTGameList:
					if (scoreBoardOpened)
					{
						gameResultData = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList.Find(a => a.gameId == ScoreBoardWorker.OpenGameId);
					}
					else
					{
						gameResultData = scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultList.Find(a => a.gameId == scheduleWindowCollection.CTResult.GetComponent<ClimaxTournamentResultValue>().gameResultObjects.Find(x =>
						{
							bool toggleValue = true;
							return (x.GetComponent<UIToggle>().value == toggleValue);

						}).GetComponent<TournamentResultListValue>().gameId);
					}
					BackType = BackButtonType.CTGameList;
					targetObject = scheduleWindowCollection.CTResult;
					break;
				case CurrentDateShowType.CTDate:
					if (scoreBoardOpened)
					{
						gameResultData = climaxTournamentInfo.userGameResultList.Find(a => a.gameId == ScoreBoardWorker.OpenGameId);
					}
					else
					{
						gameResultData = climaxTournamentInfo.userGameResultList.Find(a => a.gameId == scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().gameResultListObjects.Find(x =>
						{
							bool toggleValue = true;
							return (x.GetComponent<UIToggle>().value == toggleValue);

						}).GetComponent<ResultListValues>().gameId);
					}
					BackType = BackButtonType.CTDate;
					targetObject = scheduleWindowCollection.CTSchedule;
					break;
				case CurrentDateShowType.ChampionSeries:
					if (scoreBoardOpened)
					{
						gameResultData = championSeriesInfo.gameResultList.Find(a => a.gameId == ScoreBoardWorker.OpenGameId);
					}
					else
					{
						gameResultData = championSeriesInfo.gameResultList.Find(a => a.gameId == scheduleWindowCollection.championSeries.GetComponent<ChampionSeriesValue>().gameResultObjects.Find(x =>
						{
							bool toggleValue = true;
							return (x.GetComponent<UIToggle>().value == toggleValue);

						}).GetComponent<TournamentResultListValue>().gameId);
					}
					BackType = BackButtonType.ChampionSeries;
					targetObject = scheduleWindowCollection.championSeries;
					break;
				case CurrentDateShowType.FriendlyMatchList:
					if (scoreBoardOpened)
					{
						gameResultData = testMatchInfo.gameResultList.Find(a => a.gameId == ScoreBoardWorker.OpenGameId);
					}
					else
					{
						gameResultData = testMatchInfo.gameResultList.Find(a => a.gameId == scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>().gameResultListObjects.Find(x =>
						{
							bool toggleValue = true;
							return (x.GetComponent<UIToggle>().value == toggleValue);

						}).GetComponent<ResultListValues>().gameId);
					}
					BackType = BackButtonType.FriendlyMatchList;
					targetObject = scheduleWindowCollection.testMatchSchedule;
					break;
			}

			bool isDummy = false;

			// Starts the scene from the selected team when it played in this game, otherwise from
			// the home team. Example: selectedTeamId 5 with home 2 and visitor 5 gives 5, while
			// home 2 and visitor 7 gives 2. Only the five DateShowType cases above set
			// gameResultData.
			long startTeamId = ((gameResultData.homeTeamId == selectedTeamId) || (gameResultData.visitorTeamId == selectedTeamId)) ? selectedTeamId : gameResultData.homeTeamId;
			homeTeamId = gameResultData.homeTeamId;
			visitorTeamId = gameResultData.visitorTeamId;
			// Stored on the worker so OpenScoreBoardInGameScene can build the in-game score board
			// from the same game later.
			ScoreBoardReceiver = new ScoreBoardWorker.ScoreBoardReceiver(gameResultData, selectedSeason, CheckLastGame(gameResultData.gameId));
			RequestGetBaseballSceneInfo(gameResultData.gameId, (response) =>
			{
				// A null or zero-length sceneData marks the response as a dummy. Then the error
				// dialog is shown and no fade or scene change happens.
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
				bool isStateChange = false;

				if (!isDummy)
				{
					//	ウィンドウがあったらフェードアウト処理
					if (targetObject != null)
					{
						PlayTweener(targetObject, PennantSceneAnimationType.FadeOut);
					}

					PlayTweener(headerCollection.HeaderObject, PennantSceneAnimationType.FadeOutSchedulePennant);

					// ChangeScene reports whether the scene state changed, and only then is this
					// worker kept alive across the transition.
					isStateChange = UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, ScoreBoardReceiver, UIBaseballHelper.SceneType.Digest));
				}
				else
				{
					//	ダイジェスト画面に移れない
					MonoBehaviourSingleton<SystemDialogManager>.Instance.Show(GetText(TextId.E_GAME_LOAD_ERROR));
				}

				//	状態変化したら、移行準備
				if (isStateChange)
				{
					DontDestroySceneWorker(this);	//	ペナントシーンを画面外に持っていかない様にする                                                 
				}
			}, startTeamId);
		}

		/// <summary>
		/// In the CT game list or CT tournament modes with a drum roll selection, first re-reads
		/// league and team from pennantTeamList and resets dataList on any change. It then sends
		/// exactly one result request. The beginner season check comes first, so a beginner season
		/// with day 8 still sends the pennant request. Days 3, 8, 9 and 10 pick the interleague,
		/// climax, play-off and strengthening requests, and any other day falls back to pennant.
		/// </summary>
		void ChangeRequest(int season, int day)
		{
			//	チーム情報の取得先を分岐
			if (DateShowType == CurrentDateShowType.CTGameList
				|| DateShowType == CurrentDateShowType.CTournament)
			{
				if (DrumDataType != DrumrollDataType.None)
				{
					// teamInfo.teamId must be in pennantTeamList here. ShiftBlankMode empties that
					// list.
					PennantTeamList value = pennantTeamList.Find(a => a.teamId == teamInfo.teamId);

					selectedLeagueName = value.leagueName;

					// This comparison must run before selectedLeagueId is overwritten below, or a
					// league change would never reset dataList.
					if (selectedLeagueId != value.leagueId)
					{
						//	リーグが変わったらデータを取り直し
						dataList = null;
						dataList = new DataList();
					}

					selectedLeagueId = value.leagueId;

					// The climax schedule button is usable only while the user's own league is
					// selected.
					ClimaxScheduleButton.isEnabled = (selectedLeagueId == ownLeagueId);

					if (selectedTeamId != value.teamId)
					{
						//	同リーグ内でチーム変更したらデータを取り直し
						dataList = null;
						dataList = new DataList();
					}

					selectedTeamName = value.teamName;

					selectedTeamId = value.teamId;

					// Keeps the header labels' element ids in step with the newly selected league
					// and team.
					headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();
					headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();
				}
			}

			//	リクエストバリエーションを、要素から自動分岐
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(season))
			{
				//	復帰者シーズン
				RequestGetScResultPennant(season, selectedTeamId);
			}
			else if (day == 3)
			{
				//	インターリーグ
				RequestGetScResultInterleagueGame(season, selectedTeamId);
			}
			else if (day == 8)
			{
				//	クライマックス
				RequestGetScResultClimax(season, selectedLeagueId);
			}
			else if (day == 9)
			{
				//	プレーオフステージ
				RequestGetScResultPlayOff(season);
			}
			else if(day == 10)
			{
				//	補強期間
				RequestGetScResultStrengthening(season, selectedTeamId);
			}
			else
			{
				//	ペナントレースデフォルト
				RequestGetScResultPennant(season, selectedTeamId);
			}

			// The header shows selectedSeason and selectedDay, not the season and day arguments of
			// this call.
			OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
		}

		/// <summary>
		/// Destroys every object, then empties the list so no destroyed references stay in it. gl
		/// must not be null.
		/// </summary>
		void DeleteGameObjectList(List<GameObject> gl)
		{
			foreach(var go in gl)
			{
				NGUITools.Destroy(go);
			}
			gl.Clear();
		}

		/// <summary>
		/// Grays a drum roll entry only for the current pennant season while pennantDay is 6 or
		/// less. Example: with pennantCnt 12, pennantDay 4 grays season 12, but pennantDay 7 does
		/// not, and season 11 is never grayed.
		/// </summary>
		private void ChangeGrayColorText(DrumrollElementInfo el, int season)
		{
			if(season == teamInfo.pennantCnt && teamInfo.pennantDay <= 6)
			{
				el.colorType = DrumrollElementInfo.Color_Gray;
				el.color = Gray;
			}
		}

		/// <summary>
		/// Same rule as the overload above, applied to an already built element's label, which also
		/// gets an outline effect.
		/// </summary>
		private void ChangeGrayColorText(UIDrumrollElement uiel, int season)
		{
			if(season == teamInfo.pennantCnt && teamInfo.pennantDay <= 6)
			{
				uiel.uiLabel.color = Gray;
				uiel.uiLabel.effectStyle = UILabel.Effect.Outline;				
			}
		}

		/// <summary>
		/// Reads the sender through UIToggle.current. On deselect the score board button is
		/// disabled, while the watch button stays enabled only if the score board is open.
		/// </summary>
		void OnChangeGameResultListToggle()
		{
			if (UIToggle.current.value)
			{
				scoreBoardCollection.uiScoreBoardButton.isEnabled = true;
				scoreBoardCollection.uiGameWatchButton.isEnabled = true;
				gameResultListItemSelected = true;
			}
			else
			{
				scoreBoardCollection.uiScoreBoardButton.isEnabled = false;
				scoreBoardCollection.uiGameWatchButton.isEnabled = scoreBoardOpened;
				gameResultListItemSelected = false;
			}
		}

		/// <summary>
		/// GameSceneで試合スコア一覧呼び出し
		/// </summary>
		public void OpenScoreBoardInGameScene()
		{
			// Guards against building a second in-game score board while one exists.
			if (GameSceneScoreBoard != null)
			{
				return;
			}
			//TopBarを前面に出しているのを戻すために呼び出します
			WindowManager.ChangeTopBarDepth(20,true);
			// Instantiates the score board prefab under the root of the SceneWorker on the
			// ApplicationCore object. It is then filled by a coroutine using the
			// ScoreBoardReceiver saved by RequestPlayBaseballDigestSceneConfirmed.
			GameSceneScoreBoard = NGUITools.AddChild(MonoBehaviourSingleton<ApplicationCore>.Instance.GetComponent<SceneWorker>().Root.gameObject, ScoreBoardPrefab).GetComponent<ScoreBoardWorker>();

			StartCoroutine(ScoreBoardWorker.SetScoreBoard(ScoreBoardReceiver, GameSceneScoreBoard.gameObject, false));
		}

		/// <summary>
		/// GameSceneでスコアボード呼び出し時に使われるキャンセル処理
		/// </summary>
		public void CloseScoreBoardInGameScene()
		{
			// Clearing the reference lets the next OpenScoreBoardInGameScene build a fresh board.
			if (GameSceneScoreBoard == null) return;
			GameSceneScoreBoard.EndScoreBoardCurrent();
			GameSceneScoreBoard = null;
		}

		/// <summary>
		/// Reverses PlayAndHideButtonsToScoreboard. The tween is reset even when no board is open,
		/// and the rest runs only once per open board because scoreBoardOpened is cleared first.
		/// Afterwards the header areas return, the score board buttons fade in (except for
		/// CTournament), and the view recorded in BackType is restored.
		/// </summary>
		public void ReturnScorBoard()
		{
			//	初期化（OnFinished回避）
			PanelGameBrowseOpenTween.ResetToBeginning();

			if (!scoreBoardOpened)
			{
				return;
			}
			scoreBoardOpened = false;
			if (ScoreBoard != null)
			{
				if (!inputedGameIdEnabled)
				{
					// ChaseGameResult gets OpenGameId before the board object is destroyed. It is
					// skipped when the board was opened from an entered game id.
					ChaseGameResult(ScoreBoardWorker.OpenGameId);
				}

				// DestroyImmediate removes the board in this same frame rather than at the end of
				// it.
				DestroyImmediate(ScoreBoard.gameObject);
			}

			//	ヘッダーを表示
			headerCollection.selectAreaLeagueTeam.SetActive(true);			
			headerCollection.selectAreaSeasonDate.SetActive(true);			

			//	次の試合へボタンを非表示
			NGUITools.SetActive(scoreBoardCollection.NextButton, false);

			//	各日付ごとに、直前にいたオブジェクトにまた戻る(現状、シーズンとCTがある)
			if (BackType != BackButtonType.CTournament)
			{
				//	CTタブの時はそもそも押せないので実行しない
				PlayAndShowScoreboardButtons(true);
			}

			// CTGameList is handled after this switch, and ChampionSeries has no case, so no list
			// or window is restored for it here.
			switch (BackType)
			{
				case BackButtonType.NormalRace:
					//	ゲームリストをとじる					
					GameListSetAnimation.SetGameListTweenAnimation(ScrollViewNew.gameObject
					, GameLists
					, GameListPrefab
					, scrollWindowY
					, scrollWindowOffset
					, -1);
					break;
				case BackButtonType.CTournament:
					//	ゲームリストをとじる
					CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);

					//	タブ切替を開くためにボタンを表示
					PlayAndShowScoreboardButtons(false);

					// The tournament tab is turned on first, then DateShowType is set to
					// CTournament so the tab logic runs again for that view.
					scheduleWindowCollection.CTHeadline.transform.FindChild("Tab_Tournament").GetComponent<UIToggle>().value = true;

					//	タブ切替のロジックを再度実行する
					DateShowType = CurrentDateShowType.CTournament;

					break;
				case BackButtonType.CTDate:
					CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);

					break;
				case BackButtonType.FriendlyMatchList:
					//	ゲームリストをとじる
					var testMatchList = scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>();
					GameListSetAnimation.SetGameListTweenAnimation(testMatchList.gameListView
						, testMatchList.gameResultListObjects
						, testMatchList.gameResultListPrefab
						, testMatchList.scrollWindowY
						, testMatchList.scrollWindowOffset
						, -1);
					break;
			}
			//	戻るボタンをフェードアウト
			CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);

			

			// The next button fades out only when the shown game is not the last one.
			if (!CheckLastGame(scoreBoardCollection.gameId))
			{
				CreatePlayTweenAnimation(scoreBoardCollection.NextButton, PennantSceneAnimationType.FadeOut);
			}

			PlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);
			PlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);

			if (BackType == BackButtonType.CTGameList)
			{
				CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);
				SetBackButtonAnimationType(scheduleWindowCollection.CTResult,scheduleWindowCollection.CTTournament);
			}

			//	ダイジェスト遷移フラグを戻す
			if (NoRequestGameScene) NoRequestGameScene = false;

			//	タップしたらダイジェストに行く様にしてあったのを、もとのタップしたらスコアボードが閉じる様に戻す
			MenuButton.GetComponent<UIButton>().onClick.RemoveAll(e => e.methodName == "PostCueNR");

		}

		/// <summary>
		/// Re-lays out the normal game list only while no score board is open and the list has
		/// items. The arguments match the NormalRace branch of ReturnScorBoard.
		/// </summary>
		public void FixScrollWindow()
		{
			if (scoreBoardOpened)
			{
				return;
			}
			if (GameLists.IsNullOrEmpty())
			{
				return;
			}
			GameListSetAnimation.SetGameListTweenAnimation(ScrollViewNew.gameObject
				, GameLists
				, GameListPrefab
				, scrollWindowY
				, scrollWindowOffset
				, -1);
		}

		/// <summary>
		/// Disables the menu button first so repeated responses cannot act on it, then plays its
		/// group 1 tweens, closes the big excellent window and clears the team list and league
		/// selection. The first call only sets Game_Blank_Mode. A call made while the flag is
		/// already true runs ShiftGameBlankMode.
		/// </summary>
		private void ShiftBlankMode()
		{
			//	すぐに、多重Responceを殺すために使う
			if(MenuButton.GetComponent<UIButton>().isEnabled)
			{
				MenuButton.GetComponent<UIButton>().isEnabled = false;
			}

			//	おひらきとするトゥイーンを実行（決定ボタン・リーグチームウィンドウ）
			var tweens = MenuButton.GetComponents<UITweener>();
			foreach (var tween in tweens)
			{
				// Only tweens in group 1 are played. Other groups on the menu button are left
				// alone.
				if(tween.tweenGroup != 1)
				{
					continue;
				}
					tween.PlayForward();
			}

			//	おひらき状態に移行
			if (excellentScore.OpenBig)
			{
				excellentScore.OpenBig = false;
				excellentScore.CloseBigWindow();
			}
			pennantTeamList.Clear();
			// The league name becomes a single space and the id 0, and the header is redrawn with
			// these values.
			selectedLeagueName = " ";
			selectedLeagueId = 0L;
			OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());

			if(!Game_Blank_Mode)
			{
				Game_Blank_Mode = true;
			}
			else
			{
				ShiftGameBlankMode();
			}
		}

		/// <summary>
		/// Shows the no-game window and caption, then empties gameResultList and destroys its list
		/// objects. It forces the schedule scene type, plays the schedule toggle's group 1 tweens,
		/// and hides the vertical scroll bar of the now empty list.
		/// </summary>
		private void ShiftGameBlankMode()
		{
			MenuButton.GetComponent<UIButton>().isEnabled = false;
			FadeInCurrentDateWindow(CurrentDateShowType.NoGame);
			NGUITools.SetActive(scheduleWindowCollection.NoGameCaption,true);

			gameResultList.Clear();
			foreach (var g in gameResultListObjects)
			{
				NGUITools.Destroy(g);
			}
			gameResultListObjects.Clear();
			PSceneType = PennantSceneType.Schedule;
			var tweens = menuToggleCollection.scheduleToggle.GetComponents<UIPlayTween>();
			foreach (UIPlayTween tween in tweens)
			{
				if (tween.tweenGroup != 1)
				{
					continue;
				}
				tween.Play(true);
			}
			//	スクロールバー外し
			NGUITools.SetActive(ScrollViewNew.verticalScrollBar.gameObject, false);
		}

		/// <summary>
		/// スコアボードボタンと券売機ボタンの表示状態を変更する
		/// </summary>
		void PlayAndShowScoreboardButtons(bool visible)
		{
			if (visible)
			{
				CreatePlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeIn);
				CreatePlayTweenAnimation(scoreBoardCollection.GameWatchButton, PennantSceneAnimationType.FadeIn);
			}
			else
			{
				CreatePlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeOut);
				CreatePlayTweenAnimation(scoreBoardCollection.GameWatchButton, PennantSceneAnimationType.FadeOut);
			}
		}

		/// <summary>
		/// ゲームIDを入力してシーンを遷移する券売機入力ボタンの表示状態を変更する
		/// </summary>
		/// <param name="visible"></param>
		void PlayAndShowGameIdInputButton(bool visible)
		{
			if (visible)
			{
				// The game id input button only changes when preview match is active. Otherwise
				// both branches do nothing.
				if (MonoBehaviourSingleton<SystemSetting>.Instance.isPreviewMatchActive)
				{
					CreatePlayTweenAnimation(GameIdScoreBoardButton.gameObject, PennantSceneAnimationType.FadeIn);
				}
			}
			else
			{
				if (MonoBehaviourSingleton<SystemSetting>.Instance.isPreviewMatchActive)
				{
					CreatePlayTweenAnimation(GameIdScoreBoardButton.gameObject, PennantSceneAnimationType.FadeOut);
				}
			}
		}

		/// <summary>
		/// Hides header, menu and score board button, and fades in the return button, which
		/// ReturnScorBoard later reverses. The watch button is enabled and the next button hidden
		/// while the board is shown.
		/// </summary>
		void PlayAndHideButtonsToScoreboard()
		{
			// ナビゲーションも元に戻す
			CreatePlayTweenAnimation(headerCollection.HeaderObject, PennantSceneAnimationType.FadeOutSchedulePennant);
			CreatePlayTweenAnimation(MenuButton, PennantSceneAnimationType.FadeOut);
			// ヘッダーを非表示
			headerCollection.selectAreaLeagueTeam.SetActive(false);			
			headerCollection.selectAreaSeasonDate.SetActive(false);			

			// スコアボード表示/試合観戦ボタンをフェードアウト
			PlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeOut);
			CreatePlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeOut);
			if (MonoBehaviourSingleton<SystemSetting>.Instance.isPreviewMatchActive)
			{
				CreatePlayTweenAnimation(GameIdScoreBoardButton.gameObject, PennantSceneAnimationType.FadeOut);
			}

			// 戻るボタンをフェードイン
			CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);

			scoreBoardCollection.uiGameWatchButton.isEnabled = true;

			// 次の試合へボタンを押せないように
			NGUITools.SetActive(scoreBoardCollection.NextButton, false);

			//	プレイヤーデータ対応で、スコアボード画面からアドバイスページに飛べなくする
			if (ScoreBoard != null) ScoreBoard.EnableAdviceButton(false);
		}

		/// <summary>
		/// シーンに移ったら、上のバーの階層ベースを上げる
		/// </summary>
		/// <param name="addedWorker">シーンワーカー情報</param>
		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
			if (addedWorker is TopBarSceneWorker)
			{
				//TopBarを前面に出せ、ハムバーガーメニュー展開時にスコアボード呼び出すとTopBarが隠れるため、変更する
				WindowManager.ChangeTopBarDepth(20,true);
			}
		}

		public override void OnRemovedWorker(SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);
		}

		/// <summary>
		/// 未確定データを見せない様にする結果画面です
		/// </summary>
		public void OnReceivedUnknownGame()
		{
			//	トゥイーン展開
			var tweens = UnknownAlartWindow.GetComponents<UITweener>();
			// Every tweener on the alert window plays forward, and the return button listener then
			// ends this scene worker.
			foreach (var t in tweens)
			{
				t.PlayForward();
			}

			//	ボタンリスナー
			EventDelegate.Add(UnknownReturnButton.onClick, () => { 
				TerminateSceneWorker();
			});
		}
		
		/// <summary>
		/// シーズン称号名を取得します
		/// ※リーグ名略称の定義はなし
		/// 例）極東2部3位
		/// </summary>
		/// <param name="season"></param>
		/// <returns></returns>

		public static string CreateSeasonName(int season)
		{
			// Returns a single space when either singleton is missing. A beginner season gives the
			// far east class name. A season listed in comeBackLeagueInfo gives the comeback class
			// text with its rank filled in. Any other season gives the numbered season text.
			if (!MonoBehaviourSingleton<ApplicationModel>.IsExist
				|| !MonoBehaviourSingleton<TextManager>.IsExist)
			{
				return " ";
			}

			//	デフォで設定する年度が復帰年度と同じだった時だけ動く
			if (season == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason)
			{
				return MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(CommonDefine.League.GONE_FAR_EAST);
			}

			// With comeBackLeagueInfo null, the ?. gives null and the season falls through to the
			// numbered text.
			var comebackLegInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.comeBackLeagueInfo?.Find(x => x.season == season);
			if (comebackLegInfo == null)
			{
				// The wildcard must be set before GetText so the placeholder in the returned text
				// is filled with the season number.
				Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.PENNANT_SEASON, season.ToString());
				return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.PENNANT_SEASON_NUMBER_WC);
			}
			else
			{
				// comebackLegInfo.leagueRank must be a key of LeagueRankDictionary. Its text fills
				// the comeback wildcard.
				Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.BASIS_RANK_LOW_COMEBACK_WC, Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(LeagueRankDictionary[comebackLegInfo.leagueRank]));
				return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.PENNANT_COMEBACK_CLASS_WC);
			}
		}

	}
}
