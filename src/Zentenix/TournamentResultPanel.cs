/*
 * Drives a tournament results screen: on open it fetches the viewer's browse status, the own-team
 * and block-delegate schedules (only for entered users), the best-16 tree and the final round,
 * then picks a starting panel and enables the right-hand panel buttons from which finished rounds
 * are still unconfirmed. The right-hand buttons switch between the schedule, block, best-16 and
 * final panels through OpenPanel. The left-hand buttons act on the round held in
 * TournamentSceneWorker.currentRoundResult: browsing a game scene, playing a scoreboard, stepping
 * to the next game part, confirming all rounds or going back. Confirming a round posts to the
 * server, which may return a result-event id that PlayEvent then fetches, plays and acknowledges.
 * Shared state lives both in this component's response fields and in static TournamentSceneWorker
 * fields (current game id, round result, final round number), and a small ScreenState queue
 * applied in Update reacts to the return from the baseball scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;
using ProtocolService = Zentenix.ProtocolService;
using Zentenix.Event;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/// <summary>
	/// The base open coroutine runs only after every fetch in CoOpen has succeeded; on any error
	/// the open stops early and base.CoOpen is never reached.
	/// </summary>
	public class TournamentResultPanel : UIElement
	{
		#region Parts
		/// <summary>
		/// Inspector-assigned buttons, except Skip, which Start replaces with a lookup under the
		/// common parts and then hides.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButtonCustom Browse;
			public UIButtonCustom ScoreBoard;
			public UIButtonCustom CheckAll;
			public UIButtonCustom Skip;
			public UIButtonCustom Next;
			public UIButtonCustom Back;
			public UIButtonCustom DailyResult;
			public UIButtonCustom Best16;
			public UIButtonCustom FinalRound;
			public UIButtonCustom Block;
		}

		/// <summary>
		/// Header widgets shared by every panel; TopBar and RightBar are hidden while a scoreboard
		/// or game scene is being prepared or shown, and restored on return to the list.
		/// </summary>
		[System.Serializable]
		public class ResultObjects
		{
			public UISprite TournamentIcon;
			public UILabel TournamentName;
			public UISprite TournamentBlock;
			public UILabel PanelCaption;
			public GameObject TopBar;
			public GameObject RightBar;
		}

		/// <summary>
		/// WCT and Tournament are the list panels Back returns to, chosen by
		/// TournamentSceneWorker.tournamentType; Schedule is reused for the own schedule, block,
		/// best-16 schedule and final lists.
		/// </summary>
		[System.Serializable]
		public class PanelGroup
		{
			public UIElement WCT;
			public UIElement Tournament;
			public GameObject Caption;
			public TournamentSchedule Schedule;
			public UIElement Best16;
			public UIElement GameBrowse;
			public GameObject BackGround;
		}

		/// <summary>
		/// Which content panel OpenPanel shows; currentOpenPanel keeps the last one so that
		/// returning from a scoreboard or a failed scene load can reopen it. Only Best16 is hosted
		/// by Panels.Best16, the rest share Panels.Schedule.
		/// </summary>
		public enum ResultPanelType
		{
			None,
			Schedule,
			Best16,
			Best16Schedule,
			Final,
			Block
		}

		/// <summary>
		/// Used two ways: as the argument to SetLeftSideMenuButtonState, which maps each value to a
		/// left-button layout, and as the queued transition applied in Update, where only
		/// Scoreboard triggers work.
		/// </summary>
		public enum ScreenState
		{
			None,
			Initialize,
			ResultList,
			BlockDelegatesResultList,
			Best16Panel,
			Best16PanelResultList,
			FinalPanelResultList,
			Scoreboard,
			ScoreboardPlaying,
			AllConfirming,
			GameScenePlayModeSetect,
			GameScenePlaying,
		}

		/// <summary>
		/// Startup panel choice derived from the browse status; Num is the count of real categories
		/// and sizes m_resultCategoryEnableList.
		/// </summary>
		private enum ResultCategoryType
		{
			None,
			MyTeamSchedule,
			MyBlcokDelegates,
			PickupBest16,
			PickFinal,

			Num,
		}


		private class RoundGameInfo
		{
			
			private int m_index = -1;

			private List<int> m_gameIdList = new List<int>();

		}

		#endregion

		public ButtonGroup Buttons;
		public ResultObjects resultObjects;
		public PanelGroup Panels;
		/// <summary>
		/// Found in Start rather than serialized; it also supplies the Skip button and the caption
		/// shown when best-16 or final data is not available yet.
		/// </summary>
		TournamentResultCommonParts commonParts;
		[SerializeField] GameObject scrollView;
		[SerializeField] GameObject gameResultPanel;
		public GameObject ScoreBoardParent;
		[SerializeField]
		private TournamentCautionWindow cautionWindow;
		/// <summary>
		/// Parent and prefab for the result-event player that PlayEvent instantiates for each event
		/// it plays.
		/// </summary>
		[SerializeField] GameObject eventPlayerParent;
		[SerializeField] GameObject eventPlayerPrefab;

		/// <summary>
		/// Argument passed to CoOpen; its tournamentId keys every server request here and its
		/// entryStatus decides whether schedule data is fetched.
		/// </summary>
		ProtocolService.Param.TournamentInfo tournamentInfo;
		/// <summary>
		/// Own-team schedule results; null unless the user is entered, and cleared by
		/// InitResultPanel before each fetch. Code paths for entered users expect it to be set.
		/// </summary>
		ProtocolService.GetTournamentScResult.Response myScResultResponse;
		/// <summary>
		/// Block-delegate schedule results, with the same lifetime and expectations as
		/// myScResultResponse.
		/// </summary>
		ProtocolService.GetTournamentRepScResult.Response blockDelegatsScResultResponse;
		/// <summary>
		/// Stays null until the tournament reaches the stage checked in GetBest16Data, or after a
		/// non-zero status.
		/// </summary>
		ProtocolService.GetTournamentTreeResult.Response best16Response;
		/// <summary>
		/// Stays null before the stage checked in GetFinalRoundData or after a non-zero status;
		/// OpenPanel(Final) treats null as the final not having started.
		/// </summary>
		ProtocolService.GetTournamentFinalResult.Response finalRoundResponse;
		/// <summary>
		/// Worker of the instantiated scoreboard; OpenScoreBoardMethod uses its presence to avoid
		/// building a second scoreboard.
		/// </summary>
		ScoreBoardWorker scoreBoardWorker;
		/// <summary>
		/// Instantiated scoreboard object; while it exists Back returns to the list instead of
		/// leaving the screen, and it is destroyed before another game is shown.
		/// </summary>
		GameObject scoreBoard;
		/// <summary>
		/// Last scoreboard fetched by GetScoreBoardData; OpenScoreBorad fills its run totals and
		/// CoChangeBaseballScene reads team ids and logos from it.
		/// </summary>
		ProtocolService.Param.ScoreboardInfo ScoreBoardInfo;
		public ProtocolService.GetTournamentSceneData.Response viewGameData;
		public ProtocolService.GetTournamentResultEvent.Response eventData;
		/// <summary>
		/// Pending result-event id from the server (browse info or a confirmation response);
		/// non-zero makes PlayEvent fetch and play the event, and a successful acknowledgement sets
		/// it back to 0.
		/// </summary>
		private int eventFlag;

		ProtocolService.GetTournamentBrowseInfo.Response browseInfoResponse;

		/// <summary>
		/// Position of TournamentSceneWorker.currentGameId within the current round's part results;
		/// decides whether Next is shown and which part LoadNextGame moves to.
		/// </summary>
		int scoreBoardIndex;

		/// <summary>
		/// Panel shown last; OpenPanel closes the Best16 panel when this is Best16 and the schedule
		/// panel otherwise.
		/// </summary>
		public ResultPanelType currentOpenPanel;

		private bool[] m_resultCategoryEnableList = new bool[(int)ResultCategoryType.Num];

		private RoundGameInfo m_roundGameInfo = new RoundGameInfo();

		/// <summary>
		/// Right-button enable flags: set from the browse status in CheckUserStatus, then narrowed
		/// by CheckConfirmedGameList so that pending confirmations keep the user on the schedule or
		/// block panel.
		/// </summary>
		bool isMySchedule;
		bool isBest16;
		bool isFinal;
		bool isBlock;

		bool isError;	// エラー発生時のフラグ
		bool showErrorWindow; // ゲーム結果確定時にエラーが起きた時にsystemエラー通信中だった場合にウィンドウが二重で開くのを防ぐ

		/// <summary>
		/// changeState and OnFinishGameScene write m_nextState, Update copies it into
		/// m_currentState and runs manageScreenTransition; some coroutines also write
		/// m_currentState directly.
		/// </summary>
		private ScreenState m_prevState = ScreenState.None;
		private ScreenState m_currentState = ScreenState.None;
		private ScreenState m_nextState = ScreenState.None;
		/// <summary>
		/// How the last game was viewed (scoreboard, full or digest scene); NextGame compares it to
		/// decide between opening the next scoreboard directly and offering the browse dialog.
		/// </summary>
		private ScoreBoardWorker.BrowseGameType prevBrowseType;

		/// <summary>
		/// Scene type chosen in CoChangeScene, kept until the scoreboard data arrives and the scene
		/// change is built.
		/// </summary>
		private UIBaseballHelper.SceneType playBaseballType;

		/// <summary>
		/// Wires callbacks once; the five left-side buttons share OnClickLeftSideButton and the
		/// four right-side buttons share OnClickRightSideButton, which tell them apart through
		/// UIButton.current.
		/// </summary>
		protected void Start()
		{
			commonParts = GetComponentInChildren<TournamentResultCommonParts>();
			// Skip is looked up by path under the common parts, so any inspector value is
			// replaced; it is hidden and gets no click handler here.
			Buttons.Skip = UnityExtention.FindChildPath(commonParts.gameObject, "Sidebar_Left/Button_Skip").GetComponent<UIButtonCustom>();
			NGUITools.SetActive(Buttons.Skip.gameObject, false);
			
			EventDelegate.Add(Buttons.Browse.onClick, OnClickLeftSideButton);
			EventDelegate.Add(Buttons.ScoreBoard.onClick, OnClickLeftSideButton);
			EventDelegate.Add(Buttons.CheckAll.onClick, OnClickLeftSideButton);
			EventDelegate.Add(Buttons.Back.onClick, OnClickLeftSideButton);
			EventDelegate.Add(Buttons.Next.onClick, OnClickLeftSideButton);
			EventDelegate.Add(Buttons.DailyResult.onClick, OnClickRightSideButton);
			EventDelegate.Add(Buttons.Best16.onClick, OnClickRightSideButton);
			EventDelegate.Add(Buttons.FinalRound.onClick, OnClickRightSideButton);
			EventDelegate.Add(Buttons.Block.onClick, OnClickRightSideButton);

			// Reacts to the browse dialog's choice (full game, digest, scoreboard) after the
			// dialog closes.
			Panels.GameBrowse.onClose += OnCloseGameBrowsePanel;

			// Selecting a round in the schedule panel refreshes the left buttons.
			Panels.Schedule.onClickRoundPanel += OnClickRoundPanel;
			prevBrowseType = ScoreBoardWorker.BrowseGameType.None;

		}

		/// <summary>
		/// Calls the base first, then drops references to the prefab and to the objects in the
		/// nested groups.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			eventPlayerPrefab = null;
			Buttons.ScoreBoard = null;
			Buttons.Browse = null;
			Buttons.Next = null;
			Buttons.CheckAll = null;
			Buttons.Back = null;
			Buttons.DailyResult = null;
			Buttons.Best16 = null;
			Buttons.FinalRound = null;
			Buttons.Block = null;

			resultObjects.PanelCaption = null;
			resultObjects.RightBar = null;
			resultObjects.TopBar = null;
			resultObjects.TournamentBlock = null;
			resultObjects.TournamentIcon = null;
			resultObjects.TournamentName = null;

			Panels.BackGround = null;
			Panels.Best16 = null;
			Panels.Caption = null;
			Panels.GameBrowse = null;
			Panels.Schedule = null;
			Panels.Tournament = null;
			Panels.WCT = null;
		}

		/// <summary>
		/// Applies a queued state at most once per frame; m_nextState is reset to None after being
		/// taken, so a request made with changeState is handled on the next Update rather than at
		/// the call.
		/// </summary>
		void Update()
		{
			if (m_currentState != m_nextState)
			{
				m_currentState = m_nextState;
				m_nextState = ScreenState.None;

				manageScreenTransition(m_currentState);
			}
		}

		/// <summary>
		/// Only Scoreboard does work, laying out the buttons after returning from the baseball
		/// scene; the other states need nothing on entry.
		/// </summary>
		private void manageScreenTransition(ScreenState state)
		{
			switch (state)
			{
				case ScreenState.ResultList:
					{
						// FUNCTION 1版では遷移時の処理は不要
					}
					break;
				case ScreenState.ScoreboardPlaying:
					{
						// FUNCTION 1版では遷移時の処理は不要
					}
					break;
				case ScreenState.Scoreboard:
					{
						OnFinishGameSceneSetting();
					}
					break;
				case ScreenState.GameScenePlayModeSetect:
					{
						// FUNCTION 1版では遷移時の処理は不要
					}
					break;
				case ScreenState.GameScenePlaying:
					{
						// FUNCTION 1版では遷移時の処理は不要
					}
					break;
				default:
					{
						// FUNCTION 1版では遷移時の処理は不要
					}
					break;
			}
		}

		/// <summary>
		/// Only records the request; the transition runs in the next Update.
		/// </summary>
		public void changeState(ScreenState nextState)
		{
			m_nextState = nextState;
		}

		/// <summary>
		/// Maps the browse status to the panel opened at startup; NOT_TOURNAMNET_ENTRY,
		/// MATCH_START_ALL_CONFIRMED and any unlisted status give None, so CoOpen opens no panel.
		/// The waiting and not-all-confirmed variants both open the matching team or block
		/// schedule.
		/// </summary>
		private ResultCategoryType getResultCategoryTypeFromBrowseStatus(CommonDefine.TournamentBrowseStatus browseStatus)
		{
			ResultCategoryType retType = ResultCategoryType.None;

			switch (browseStatus)
			{
				case CommonDefine.TournamentBrowseStatus.NOT_TOURNAMNET_ENTRY:
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_START_ALL_CONFIRMED:
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_BEST16_ALL_CONFIRMED:
					retType = ResultCategoryType.PickupBest16;
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_FINAL_ALL_CONFIRMED:
					retType = ResultCategoryType.PickFinal;
					break;
				case CommonDefine.TournamentBrowseStatus.TEAM_FIRST_WAITING:
				case CommonDefine.TournamentBrowseStatus.TEAM_NOT_ALL_CONFIRMED:
					retType = ResultCategoryType.MyTeamSchedule;
					break;
				case CommonDefine.TournamentBrowseStatus.BLOCK_FIRST_WAITING:
				case CommonDefine.TournamentBrowseStatus.BLOCK_NOT_ALL_CONFIRMED:
					retType = ResultCategoryType.MyBlcokDelegates;
					break;
				default:
					break;
			}

			return retType;
		}
		
		/// <summary>
		/// Runs the fetches strictly in order and checks isError after each, so a failed or
		/// tournament-not-open response stops the open before later requests and before
		/// base.CoOpen.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			while (!ApplicationCore.dataReady) yield return null;
			
			// The argument must be a TournamentInfo; the cast throws for any other type.
			tournamentInfo = (ProtocolService.Param.TournamentInfo)o;
			TournamentSceneWorker.currentGameRound = tournamentInfo.openRound;
			isError = false;
			// The response handler also runs CheckUserStatus and records eventFlag; any non-zero
			// status sets isError.
			yield return StartCoroutine(GetBrowseInfo());
			if (isError) yield break;	// エラー発生したらこれ以上進まない
			// After a successful browse fetch CheckUserStatus runs once more here, resetting the
			// panel (InitResultPanel clears both schedule responses) before the schedule data is
			// requested.
			if (browseInfoResponse.status == 0) CheckUserStatus((CommonDefine.TournamentBrowseStatus)browseInfoResponse.browseStatus);
			// Own and block schedules are fetched only for entered users; non-entrants keep both
			// responses null.
			if (tournamentInfo.entryStatus == (int)CommonDefine.TournamentEntryType.ENTRY)
			{
				yield return StartCoroutine(GetTournamentData(tournamentInfo.tournamentId));
				if (isError) yield break;	// エラー発生したらこれ以上進まない
				yield return StartCoroutine(GetTournamentDataBlock(tournamentInfo.tournamentId));
				if (isError) yield break;	// エラー発生したらこれ以上進まない
			}
			// The best-16 and final coroutines end without a request when the tournament has not
			// reached their stage.
			yield return StartCoroutine(GetBest16Data(tournamentInfo.tournamentId));
			if (isError) yield break;	// エラー発生したらこれ以上進まない
			yield return StartCoroutine(GetFinalRoundData(tournamentInfo.tournamentId));
			if (isError) yield break;	// エラー発生したらこれ以上進まない

			// Starts with Browse and Scoreboard visible but disabled until a round is picked.
			SetLeftSideMenuButtonState(ScreenState.Initialize);

			ResultCategoryType categoryType = getResultCategoryTypeFromBrowseStatus((CommonDefine.TournamentBrowseStatus)browseInfoResponse.browseStatus);
			if(categoryType != ResultCategoryType.None)
			{
				OpenStartupPanel(categoryType);
			}
			
			// Recomputes the right-button flags from unconfirmed results, which can override the
			// flags just set by CheckUserStatus.
			UpdateConfirmedStatus();
			// The panel opens before any pending result event is played on top of it.
			yield return StartCoroutine(base.CoOpen(o));
			yield return StartCoroutine(PlayEvent());
		}

		/// <summary>
		/// None opens nothing, leaving currentOpenPanel at its previous value.
		/// </summary>
		private void OpenStartupPanel(ResultCategoryType categoryType)
		{
			switch (categoryType)
			{
				case ResultCategoryType.MyTeamSchedule:
					OpenPanel(ResultPanelType.Schedule);
					break;
				case ResultCategoryType.MyBlcokDelegates:
					OpenPanel(ResultPanelType.Block);
					break;
				case ResultCategoryType.PickupBest16:
					OpenPanel(ResultPanelType.Best16);
					break;
				case ResultCategoryType.PickFinal:
					OpenPanel(ResultPanelType.Final);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Resets the screen for a fresh load: clears the schedule responses, shows the chrome,
		/// re-enables every right button, clears the scoreboard reference and the flags, and sets
		/// the header name and the WCT or regular icon.
		/// </summary>
		private void InitResultPanel()
		{
			myScResultResponse = null;
			blockDelegatsScResultResponse = null;
			Panels.Caption.SetActive(true);
			Panels.BackGround.SetActive(true);
			resultObjects.RightBar.SetActive(true);
			resultObjects.TopBar.SetActive(true);
			SetLeftSideMenuButtonState(ScreenState.Initialize);
			Buttons.DailyResult.isEnabled = true;
			Buttons.Best16.isEnabled = true;
			Buttons.FinalRound.isEnabled = true;
			Buttons.Block.isEnabled = true;
			Buttons.Browse.isEnabled = true;
			// Only the reference is dropped here; an existing scoreboard object is not destroyed.
			scoreBoard = null;
			isMySchedule = false;
			isBest16 = false;
			isFinal = false;
			isBlock = false;
			resultObjects.TournamentName.text = tournamentInfo.name;
			string iconSpriteName = string.Empty;
			if(TournamentSceneWorker.tournamentType == CommonDefine.Transition.TOURNAMENT_LIST_WCT)
			{
				iconSpriteName = "UIParts_icon_BG_wct";
			}
			else
			{
				iconSpriteName = "UIParts_icon_BG_mt";
			}
			resultObjects.TournamentIcon.spriteName = iconSpriteName;
			// Listens for the return from the baseball scene; the subscription is removed when
			// Back leaves the screen.
			UIBaseballHelper.onFinishGameScene += OnFinishGameScene;
		}

		/// <summary>
		/// Turns the browse status into right-button flags after InitResultPanel has cleared them;
		/// block statuses enable both the schedule and block buttons, and the two NOT_ statuses
		/// open a caution window instead.
		/// </summary>
		private void CheckUserStatus(CommonDefine.TournamentBrowseStatus state)
		{
			InitResultPanel();
			switch (state)
			{
				case CommonDefine.TournamentBrowseStatus.NOT_TOURNAMNET:
					cautionWindow.Open(TournamentCautionWindow.ErrorType.NotTournament);
					break;
				case CommonDefine.TournamentBrowseStatus.NOT_TOURNAMNET_ENTRY:
					cautionWindow.Open(TournamentCautionWindow.ErrorType.NotTournamentEntry);
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_START_ALL_CONFIRMED:
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_BEST16_ALL_CONFIRMED:
					isBest16 = true;
					break;
				case CommonDefine.TournamentBrowseStatus.MATCH_FINAL_ALL_CONFIRMED:
					isFinal = true;
					break;
				case CommonDefine.TournamentBrowseStatus.TEAM_FIRST_WAITING:
					isMySchedule = true;
					break;
				case CommonDefine.TournamentBrowseStatus.TEAM_NOT_ALL_CONFIRMED:
					isMySchedule = true;
					break;
				case CommonDefine.TournamentBrowseStatus.BLOCK_FIRST_WAITING:
					isMySchedule = true;
					isBlock = true;
					break;
				case CommonDefine.TournamentBrowseStatus.BLOCK_NOT_ALL_CONFIRMED:
					isMySchedule = true;
					isBlock = true;
					break;
			}

			// 本来は期間によって決定するが、処理の兼ね合いの為、常に有効にします。
			isBest16 = true;
			isFinal = true;
		}

		/// <summary>
		/// Runs when the browse dialog closes and handles only TournamentGameBrowsePanel senders.
		/// With IsNextGame set, the index moves to the next part and the old scoreboard is
		/// destroyed before the chosen view starts, so the new view is built for the next game id.
		/// </summary>
		private void OnCloseGameBrowsePanel(UIElement element, object args)
		{
			TournamentGameBrowsePanel panel = element as TournamentGameBrowsePanel;
			if (panel != null)
			{
				TournamentGameBrowsePanel.PanelResult result = panel.Result;
				bool isNext = panel.IsNextGame;
				switch (result)
				{
					case TournamentGameBrowsePanel.PanelResult.FullGame:
						if (isNext)
						{
							LoadNextGame();
							if (scoreBoard != null)
							{
								Destroy(scoreBoard);
							}
						}
						// Full game maps to the Normal scene type.
						GameBrowse(UIBaseballHelper.SceneType.Normal);
						break;
					case TournamentGameBrowsePanel.PanelResult.DigestGame:
						if (isNext)
						{
							LoadNextGame();
							if (scoreBoard != null)
							{
								Destroy(scoreBoard);
							}
						}
						GameBrowse(UIBaseballHelper.SceneType.Digest);
						break;
					case TournamentGameBrowsePanel.PanelResult.ScoreBoard:
						if (isNext)
						{
							LoadNextGame();
							if (scoreBoard != null)
							{
								Destroy(scoreBoard);
							}
						}
						// Recorded so that NextGame can tell how the previous game was viewed.
						prevBrowseType = ScoreBoardWorker.BrowseGameType.ScoreBoard;
						StartCoroutine(CoShowScoreBoard());
						break;
					case TournamentGameBrowsePanel.PanelResult.Close:
						break;
				}
			}
			return;
		}

		/// <summary>
		/// Identifies the pressed button through NGUI's UIButton.current; the checks are
		/// independent ifs, but a single click matches only one button.
		/// </summary>
		public void OnClickLeftSideButton()
		{
			// Browse
			if (UIButton.current == Buttons.Browse)
			{
				SeHandler.Instance.Play(0);

				// Opens the dialog in plain browse mode; its choice comes back through
				// OnCloseGameBrowsePanel.
				Panels.GameBrowse.Open(TournamentGameBrowsePanel.DialogType.GameBrose);
			}
			// Scoreboard
			if (UIButton.current == Buttons.ScoreBoard)
			{
				SeHandler.Instance.Play(0);
				prevBrowseType = ScoreBoardWorker.BrowseGameType.ScoreBoard;
				StartCoroutine(CoShowScoreBoard());
			}
			if (UIButton.current == Buttons.CheckAll)
			{
				// Confirm-all acts only while the schedule panel is active; the own schedule is
				// confirmed when the Schedule panel is open and the block list for any other
				// panel.
				if (Panels.Schedule.gameObject.activeSelf)
				{
					SeHandler.Instance.Play(0);
					if (currentOpenPanel == ResultPanelType.Schedule)
					{
						StartCoroutine(ConfirmedAllGame(myScResultResponse.tournamentGameResults));
					}
					else
					{
						StartCoroutine(ConfirmedAllGame(blockDelegatsScResultResponse.tournamentGameResults));
					}
				}
			}
			if (UIButton.current == Buttons.Back)
			{
				SeHandler.Instance.Play(1);
				// With a scoreboard present Back returns to the result list and confirms the
				// viewed round; otherwise it leaves the results screen.
				if (scoreBoard != null)
				{
					StartCoroutine(returnScoreBoard());
				}
				else
				{
					// Removes the handler added in InitResultPanel before closing.
					UIBaseballHelper.onFinishGameScene -= OnFinishGameScene;
					((TournamentBest16tPanel)Panels.Best16).AnimationReSet();
					// Closes this screen, then reopens the list that led here, WCT or regular
					// tournament by TournamentSceneWorker.tournamentType.
					Close(null);
					if( TournamentSceneWorker.tournamentType == CommonDefine.Transition.TOURNAMENT_LIST_WCT)
					{
						Panels.WCT.Open(null);
					}
					else
					{
						Panels.Tournament.Open(null);
					}
				}
			}
			if (UIButton.current == Buttons.Next)
			{
				SeHandler.Instance.Play(0);
				// Next steps through the parts of the current round.
				NextGame();
			}
		}

		/// <summary>
		/// Each right button opens its panel; the enable flags set elsewhere decide which ones can
		/// be pressed.
		/// </summary>
		public void OnClickRightSideButton()
		{
			if (UIButton.current == Buttons.DailyResult)
			{
				SeHandler.Instance.Play(0);
				OpenPanel(ResultPanelType.Schedule);
			}
			if (UIButton.current == Buttons.Best16)
			{
				SeHandler.Instance.Play(0);
				OpenPanel(ResultPanelType.Best16);
			}
			if (UIButton.current == Buttons.FinalRound)
			{
				SeHandler.Instance.Play(0);
				OpenPanel(ResultPanelType.Final);
			}
			if (UIButton.current == Buttons.Block)
			{
				SeHandler.Instance.Play(0);
				OpenPanel(ResultPanelType.Block);
			}
		}

		/// <summary>
		/// Recomputes the left buttons with the ResultList layout, which reads
		/// TournamentSceneWorker.currentRoundResult for the Browse and Scoreboard enable state.
		/// </summary>
		private void OnClickRoundPanel(object sender, EventArgs e)
		{
			SetLeftSideMenuButtonState(ScreenState.ResultList);
		}

		#region BestPanle
		/// <summary>
		/// Sets the UIPanel alpha to 0 as well as deactivating, so the panel starts transparent the
		/// next time it is activated until something raises its alpha.
		/// </summary>
		public void CloseBaet16Panel()
		{
			UIPanel panel = Panels.Best16.gameObject.GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = 0;
			}
			Panels.Best16.gameObject.SetActive(false);
		}

		/// <summary>
		/// Same as CloseBaet16Panel for the shared schedule panel.
		/// </summary>
		public void CloseSchedulePanel()
		{
			UIPanel panel = Panels.Schedule.gameObject.GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = 0;
			}
			Panels.Schedule.gameObject.SetActive(false);
		}
		#endregion

		/// <summary>
		/// パネルを開く
		/// </summary>
		/// <param name="type"></param>
		public void OpenPanel(ResultPanelType type)
		{
			// 今開いているパネルを閉じる
			if (currentOpenPanel == ResultPanelType.Best16)
			{
				CloseBaet16Panel();
			}
			else
			{
				// Every type other than Best16 lives in Panels.Schedule, so closing it covers
				// Schedule, Block, Best16Schedule and Final.
				CloseSchedulePanel();
			}

			// 指定のパネルを開く
			currentOpenPanel = type;
			// Right buttons are refreshed from the current flags each time a panel opens.
			UpdateRightButtonEnable();
			// The caption is hidden by default and shown again only for the best-16 and final
			// not-started cases.
			commonParts.EnableCaption(false);
			switch (type)
			{
				case ResultPanelType.Schedule:
					TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Schedule);
					// Requires myScResultResponse, so only an entered user can reach this case;
					// the final round number is published through the static worker.
					TournamentSceneWorker.currentTournamentFinalRoundNumber = myScResultResponse.finalGameRound;
					Panels.Schedule.gameObject.SetActive(true);
					Panels.Schedule.Open(null);
					Panels.Schedule.SetGameList(myScResultResponse.tournamentGameResults);
					SetLeftSideMenuButtonState(ScreenState.ResultList);
					resultObjects.PanelCaption.text = GetText(TextId.TOURNAMENT_SIDEBAR_CAPTION_DAYLY);
					SetToggle(Buttons.DailyResult.gameObject, true);
					break;

				case ResultPanelType.Block:
					TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Block);
					// Requires blockDelegatsScResultResponse, loaded only for entered users.
					TournamentSceneWorker.currentTournamentFinalRoundNumber = blockDelegatsScResultResponse.finalGameRound;
					Panels.Schedule.gameObject.SetActive(true);
					Panels.Schedule.Open(null);
					Panels.Schedule.SetGameList(blockDelegatsScResultResponse.tournamentGameResults);
					SetLeftSideMenuButtonState(ScreenState.BlockDelegatesResultList);
					resultObjects.PanelCaption.text = GetText(TextId.TOURNAMENT_MY_PROXY_INFO);
					SetToggle(Buttons.Block.gameObject, true);
					break;
				case ResultPanelType.Best16:
					// The tree view has no selected round, so the shared selection is cleared.
					TournamentSceneWorker.currentRoundResult = null;
					TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Best16);
					Panels.Best16.gameObject.SetActive(true);
					SetLeftSideMenuButtonState(ScreenState.Best16Panel);
					Panels.Best16.Open(best16Response);
					resultObjects.PanelCaption.text = GetText(TextId.TOURNAMENT_FINAL_TOURNAMENT_INFO);
					SetToggle(Buttons.Best16.gameObject, true);
					if(TournamentSceneWorker.currentTournamentInfo.tournamentStatus < (int)CommonDefine.TournamentStatus.SEMI_FINAL)
					{	// ファイナル開始前
						commonParts.EnableCaption(true);
						commonParts.SetCaptionLabelText(GetText(TextId.TOURNAMENT_SCHEDULE_NOT_BEST16));
					}
					break;
				case ResultPanelType.Best16Schedule:
					// Best16Schedule also queues a state change, and no game list is passed to the
					// schedule panel here.
					changeState(ScreenState.Best16PanelResultList);
					Panels.Schedule.gameObject.SetActive(true);
					Panels.Schedule.Open(null);
					SetLeftSideMenuButtonState(ScreenState.Best16PanelResultList);
					resultObjects.PanelCaption.text = GetText(TextId.TOURNAMENT_FINAL_TOURNAMENT_INFO);
					SetToggle(Buttons.Best16.gameObject, true);
					break;
				case ResultPanelType.Final:
					TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Final);
					if (finalRoundResponse == null)
					{	// 通信先データが空。（ファイナルが開始していない）
						commonParts.EnableCaption(true);
						commonParts.SetCaptionLabelText(GetText(TextId.TOURNAMENT_SCHEDULE_NOT_FINALROUND));
						TournamentSceneWorker.currentRoundResult = null;
					}
					else
					{
						Panels.Schedule.gameObject.SetActive(true);
						Panels.Schedule.Open(null);
						// Only the first tree game is listed; its round becomes the shared final
						// round number.
						TournamentSceneWorker.currentTournamentFinalRoundNumber = finalRoundResponse.tournamentTreeGames[0].round;
						Panels.Schedule.SetGameList(finalRoundResponse.tournamentTreeGames[0],finalRoundResponse.tournamentTreeTeams);
					}
					SetLeftSideMenuButtonState(ScreenState.FinalPanelResultList);
					// The final view has no caption text.
					resultObjects.PanelCaption.text = string.Empty;
					SetToggle(Buttons.FinalRound.gameObject, true);
					break;
			}
		}

		/// <summary>
		/// Copies the four flags onto the buttons; UpdateConfirmedStatus does the same after
		/// recomputing them.
		/// </summary>
		public void UpdateRightButtonEnable()
		{
			Buttons.DailyResult.isEnabled = isMySchedule;
			Buttons.Best16.isEnabled = isBest16;
			Buttons.FinalRound.isEnabled = isFinal;
			Buttons.Block.isEnabled = isBlock;
		}

		/// <summary>
		/// Sets the buttons directly and leaves the flags unchanged, so the next
		/// UpdateRightButtonEnable restores the flag values.
		/// </summary>
		public void SetRightButtonEnable(bool schedule, bool block, bool best16, bool final)
		{
			Buttons.DailyResult.isEnabled = schedule;
			Buttons.Best16.isEnabled = best16;
			Buttons.FinalRound.isEnabled = final;
			Buttons.Block.isEnabled = block;
		}

		/// <summary>
		/// Does nothing for objects without a UIToggle.
		/// </summary>
		private void SetToggle(GameObject gameObject, bool isActive)
		{
			UIToggle toggle = gameObject.GetComponent<UIToggle>();
			if(toggle != null)
			{
				toggle.Set(isActive);
			}
		}

		/// <summary>
		/// 左メニューのコントロールを設定
		/// 日程、ブロック代表、各結果リスト時共通。
		/// </summary>
		/// <param name="state">State.</param>
		public void SetLeftSideMenuButtonState(ScreenState state, int selectedRoundIndex = -1, int selectedGameIndex = -1)
		{
			bool isOpenGameBrowseDialog = (selectedGameIndex >= 0);
			bool isOpenScoreboard = (selectedGameIndex >= 0);

			ProtocolService.Param.TournamentGameResult roundResult = TournamentSceneWorker.currentRoundResult;
			// Browse and Scoreboard are usable only for a selected round that is not an unearned
			// win and has at least one part; a round with unearnedWinFlag 1 keeps both disabled
			// even when selected.
			isOpenGameBrowseDialog = ((roundResult != null) && (roundResult.unearnedWinFlag == 0) && (roundResult.tournamentGamePartResults.Count > 0));
			isOpenScoreboard = isOpenGameBrowseDialog;
		
			// Unconfirmed counts decide whether CheckAll is shown and, in the Scoreboard layout,
			// whether Back is enabled; with no data loaded both stay 0.
			int unConfirmCount = 0;
			if (myScResultResponse != null)
			{
				unConfirmCount = getUnConfirmRoundCount(myScResultResponse.tournamentGameResults);
			}
			int unConfirmCountBlock = 0;
			if(blockDelegatsScResultResponse != null)
			{
				unConfirmCountBlock = getUnConfirmRoundCount(blockDelegatsScResultResponse.tournamentGameResults);
			}
			switch (state)
			{
				// 初期化時（スコアボードガイドの為、ブラウズ・スコアボードボタンが有効）
				case ScreenState.Initialize:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = false;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = false;
					break;

				// 日程結果・ブロック代表日程結果
				case ScreenState.ResultList:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = isOpenGameBrowseDialog;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = isOpenScoreboard;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = unConfirmCount > 0;
					break;
				case ScreenState.BlockDelegatesResultList:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = isOpenGameBrowseDialog;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = isOpenScoreboard;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = unConfirmCountBlock > 0;
					break;

				// Top16
				case ScreenState.Best16Panel:
					Buttons.Browse.isVisibled = false;
					Buttons.Browse.isEnabled = false;
					Buttons.ScoreBoard.isVisibled = false;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = false;
					break;
				case ScreenState.Best16PanelResultList:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = isOpenGameBrowseDialog;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = isOpenScoreboard;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = false;
					break;

				// Final
				case ScreenState.FinalPanelResultList:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = isOpenGameBrowseDialog;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = isOpenScoreboard;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = true;
					Buttons.CheckAll.isVisibled = false;
					break;

				// Browse,ScoreBoard,ConfirmedAll
				case ScreenState.Scoreboard:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = true;
					Buttons.ScoreBoard.isVisibled = false;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isEnabled = true;
					Buttons.Next.isVisibled = true;
					// Back is available from a scoreboard only once every own-schedule round is
					// confirmed; OnFinishGameSceneSetting and OnPlayEndScoreBoard turn it on for
					// the last part.
					Buttons.Back.isEnabled = unConfirmCount == 0;
					Buttons.CheckAll.isVisibled = false;
					break;
				case ScreenState.ScoreboardPlaying:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = false;
					Buttons.ScoreBoard.isVisibled = false;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Next.isVisibled = true;
					Buttons.Back.isEnabled = false;
					Buttons.CheckAll.isVisibled = false;
					break;

				// CheckAllGame
				case ScreenState.AllConfirming:
					Buttons.Browse.isVisibled = true;
					Buttons.Browse.isEnabled = false;
					Buttons.ScoreBoard.isVisibled = true;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = false;
					Buttons.CheckAll.isVisibled = false;
					break;

				// (FUNCTION2)BaseballPlaying
				case ScreenState.GameScenePlayModeSetect:
					break;
				case ScreenState.GameScenePlaying:
					Buttons.Browse.isVisibled = false;
					Buttons.Browse.isEnabled = false;
					Buttons.ScoreBoard.isVisibled = false;
					Buttons.ScoreBoard.isEnabled = false;
					Buttons.Next.isVisibled = false;
					Buttons.Next.isEnabled = false;
					Buttons.Back.isEnabled = false;
					Buttons.CheckAll.isVisibled = false;
					break;

				default:
					break;
			}

			// Browse is hidden whenever UIBaseballHelper does not permit it, whatever layout the
			// state chose.
			if (!UIBaseballHelper.IsPermitted()) {
				Buttons.Browse.isVisibled = false;
			}

		}

		/// <summary>
		/// Shows or hides the caption, both content panels and the background together.
		/// </summary>
		public void SetPanelActivity(bool active)
		{
			Panels.Caption.SetActive(active);
			Panels.Schedule.gameObject.SetActive(active);
			Panels.Best16.gameObject.SetActive(active);
			Panels.BackGround.SetActive(active);
		}
		
		#region BaceballScene

		/// <summary>
		/// Maps the requested scene type to the scoreboard's browse type; Visual keeps the Digest
		/// default.
		/// </summary>
		public void GameBrowse(UIBaseballHelper.SceneType type)
		{
			ScoreBoardWorker.BrowseGameType browseGameType = ScoreBoardWorker.BrowseGameType.Digest;
			switch (type)
			{
				case UIBaseballHelper.SceneType.Normal:
					browseGameType = ScoreBoardWorker.BrowseGameType.Full;
					break;
				case UIBaseballHelper.SceneType.Digest:
					browseGameType = ScoreBoardWorker.BrowseGameType.Digest;
					break;
				case UIBaseballHelper.SceneType.Visual:
					break;
			}
			ScoreBoardWorker.RequestSetGameBrowseType(browseGameType);
			// Remembered for NextGame before the scene load starts.
			prevBrowseType = browseGameType;
			StartCoroutine(CoChangeScene(type));
		}
		
		/// <summary>
		/// Stops without a request when no game or round is selected.
		/// </summary>
		private IEnumerator CoChangeScene(UIBaseballHelper.SceneType type)
		{
			if (TournamentSceneWorker.currentGameId == -1)
			{
				yield break;
			}

			if (TournamentSceneWorker.currentRoundResult == null)
			{
				yield break;
			}

			// Finds the selected game's position among the round's parts; if the id is absent
			// scoreBoardIndex keeps its previous value. With three parts and the id on the third,
			// index becomes 2 and Next is hidden.
			int index = 0;
			foreach (TournamentGamePartResult result in TournamentSceneWorker.currentRoundResult.tournamentGamePartResults)
			{
				if (result.gameId == TournamentSceneWorker.currentGameId)
				{
					scoreBoardIndex = index;
				}
				index++;
			}



			if (scoreBoardIndex == TournamentSceneWorker.currentRoundResult.tournamentGamePartResults.Count - 1)
			{
				Buttons.Next.isVisibled = false;
			}
			else
			{
				Buttons.Next.isVisibled = true;
			}

			Panels.Caption.SetActive(true);
			Panels.BackGround.SetActive(true);
			// Hides the bars while scene data loads; CoChangeBaseballScene restores them if the
			// scene data cannot be fetched.
			resultObjects.RightBar.SetActive(false);
			resultObjects.TopBar.SetActive(false);
			playBaseballType = type;
			// StartChangeBaseballScene runs only when the scoreboard request succeeds, so
			// ScoreBoardInfo is current when the scene is built.
			yield return StartCoroutine(GetScoreBoardData(TournamentSceneWorker.currentGameId, StartChangeBaseballScene));
		}

		private void StartChangeBaseballScene()
		{
			StartCoroutine(CoChangeBaseballScene());
		}

		/// <summary>
		/// Second request, for the game's scene data; a null result restores the bars and reopens
		/// the last panel instead of changing scene.
		/// </summary>
		private IEnumerator CoChangeBaseballScene()
		{
			yield return StartCoroutine(GetViewGameData(TournamentSceneWorker.currentGameId));
			if (viewGameData == null)
			{
				resultObjects.RightBar.SetActive(true);
				resultObjects.TopBar.SetActive(true);
				OpenPanel(currentOpenPanel);
				yield break;
			}

			// The first team is the visitor and the second team the home side throughout this
			// mapping.
			var response = new ProtocolService.GetBaseballSceneInfo.Response();
			response.staduimType = viewGameData.stadiumLevel;			//備品を開放した数
			response.visitorTeamName = viewGameData.firstTeam.teamName;	//ビジターチームの名前
			response.homeTeamName = viewGameData.secondTeam.teamName;	//ホームチームの名前
			response.visitorTeamColor = viewGameData.firstTeam.teamcolorNos;
			response.homeTeamColor = viewGameData.secondTeam.teamcolorNos;
			response.visitorPlayerList = viewGameData.firstTeam.players;	//ビジターチームプレイヤーカードのリスト
			response.homePlayerList = viewGameData.secondTeam.players;		//ホームチームプレイヤーカードのリスト
			response.sceneData = viewGameData.sceneData;					//シーンデータ　広さや空き時間などの備品によるパフォーマンスデータ
			response.visitorManagerId = viewGameData.firstTeam.managerCardId;
			response.homeManagerId = viewGameData.secondTeam.managerCardId;
			response.visitorTraining = viewGameData.firstTeam.trainingIds;
			response.homeTraining = viewGameData.secondTeam.trainingIds;
			response.spectator = viewGameData.spectator;					//指定したログイン中のユーザー数(通信)
			response.homeOwnerLevel = viewGameData.homeOwnerLevel;
			response.visitorUniform = viewGameData.visitorUniform;			//ユニフォームID
			response.homeUniform = viewGameData.homeUniform;				//ユニフォームID
			response.visitorNpb = viewGameData.visitorNpb;
			response.homeNpb = viewGameData.homeNpb;
			response.timeZone = viewGameData.timeZone;						//時間帯 0:デイゲーム　1:ナイターゲーム

			// Team ids and logos come from the scoreboard fetched just before; ranks -1 and series
			// 0 are fixed values here.
			var receiver = new ScoreBoardWorker.ScoreBoardReceiver();
			receiver.GameId = (int)TournamentSceneWorker.currentGameId;
			receiver.VisitorTeamId = ScoreBoardInfo.firstTeam.teamId;
			receiver.HomeTeamId = ScoreBoardInfo.secondTeam.teamId;
			receiver.VisitorTeamLogo = ScoreBoardInfo.firstTeam.logo;
			receiver.HomeTeamLogo = ScoreBoardInfo.secondTeam.logo;
			receiver.VisitorTeamRank = -1;
			receiver.HomeTeamRank = -1;
			receiver.GameSeries = 0;

			// The scene change happens in the callback; a false return is only logged.
			bool isSuccess = ApplicationModel.Instance.SetOriginalPlayerInfo(receiver.VisitorTeamId, receiver.HomeTeamId, response.visitorPlayerList, response.homePlayerList, () =>
			{
				// The state is written directly, not through changeState, while the scene is
				// playing.
				m_currentState = ScreenState.GameScenePlaying;
				UIBaseballHelper.ChangeScene(GameScoreUtility.CreateGameSceneParam(response, receiver, playBaseballType));
			});
			if (!isSuccess)
			{
				Debug.Log("SetOriginalPlayerInfo is Faild");
			}
		}

		/// <summary>
		/// Called by UIBaseballHelper when the game scene ends; it only queues Scoreboard so the
		/// layout is applied from Update.
		/// </summary>
		private void OnFinishGameScene()
		{
			m_nextState = ScreenState.Scoreboard;
		}

		/// <summary>
		/// Applies the Scoreboard button layout after a game scene;
		/// TournamentSceneWorker.currentRoundResult must still be set.
		/// </summary>
		private void OnFinishGameSceneSetting()
		{
			SetLeftSideMenuButtonState(ScreenState.Scoreboard);
			// Back is forced on for the last part of the round, confirmed or not, as when a
			// scoreboard ends playing; Back then confirms an unconfirmed round (returnScoreBoard).
			bool isLastScoreBoard = (scoreBoardIndex == TournamentSceneWorker.currentRoundResult.tournamentGamePartResults.Count - 1);
			if (isLastScoreBoard)
			{
				Buttons.Next.isVisibled  = false;
				Buttons.Next.isEnabled = false;
				Buttons.Back.isVisibled = true;
				Buttons.Back.isEnabled = true;
			}
		}

		/// <summary>
		/// If a scoreboard worker already exists it only turns CutEffect off instead of building a
		/// second one; Unity reports a destroyed worker as null, so after the scoreboard object is
		/// destroyed a new one is built.
		/// </summary>
		public void OpenScoreBoardMethod(long gameId)
		{
			if (scoreBoardWorker != null)
			{
				ScoreBoardWorker.CutEffect = false;
				return;
			}
			StartCoroutine(CoOpenScoreBoard(gameId));
		}

		// スコアボード
		private IEnumerator CoOpenScoreBoard(long gameId)
		{
			// prefabの作成 
			if(scoreBoard == null)
			{
				// The prefab is loaded only when no scoreboard object exists.
				var loader = AssetLoader.Create();
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.UI, "panel_scoreboard_root_new");
				var prefab = loader.GetAsset<GameObject>();
				scoreBoard = AddChild(ScoreBoardParent, prefab);
				// The loader and unused assets are released right after instantiating, since the
				// instance is all that is kept.
				loader.UnLoadAll();
				yield return Resources.UnloadUnusedAssets();
			}
			scoreBoard.SetActive(true);
			
			// スコアボード表示のための設定
			GameObject sideBar = UnityExtention.FindChild(scoreBoard, "Sidebar", true);
			if (sideBar != null)
			{
				sideBar.SetActive(false); // スコアボードから見たサイドバーを非表示にしておく。
			}
			// Marks playback in progress; OnPlayEndScoreBoard switches to Scoreboard when the
			// animation finishes.
			m_currentState = ScreenState.ScoreboardPlaying;
			scoreBoardWorker = scoreBoard.GetComponent<ScoreBoardWorker>();
			ScoreBoardValues scoreboardPanel = scoreBoardWorker.ScoreBoardValue;
			if (scoreboardPanel != null)
			{
				// One-shot subscription, removed in OnPlayEndScoreBoard.
				scoreboardPanel.onPlayEndScoreboard += OnPlayEndScoreBoard;
			}

			// Uses the ScoreBoardInfo whose run totals OpenScoreBorad has just computed.
			StartCoroutine(ScoreBoardWorker.SetTournamentScoreBoard(tournamentInfo.tournamentId, gameId, ScoreBoardInfo, false, scoreBoard,null));
		}

		/// <summary>
		/// The sender must be the ScoreBoardValues that raised the event.
		/// </summary>
		private void OnPlayEndScoreBoard(object sender, EventArgs e)
		{
			ScoreBoardValues scoreboardPanel = (ScoreBoardValues)sender;
			if (scoreboardPanel != null)
			{
				scoreboardPanel.onPlayEndScoreboard -= OnPlayEndScoreBoard;
			}
			m_currentState = ScreenState.Scoreboard;
			SetLeftSideMenuButtonState(ScreenState.Scoreboard);
			// On the last part Next is removed and Back forced on, matching
			// OnFinishGameSceneSetting.
			if (scoreBoardIndex == TournamentSceneWorker.currentRoundResult.tournamentGamePartResults.Count - 1)
			{
				Buttons.Next.isVisibled = false;
				Buttons.Next.isEnabled = false;
				Buttons.Back.isVisibled = true;
				Buttons.Back.isEnabled = true;
			}

			// 未確定なら画面上部に得点が増額されるのを表示
			TournamentGamePartResult result = TournamentSceneWorker.currentRoundResult.tournamentGamePartResults[scoreBoardIndex];
			if ((result != null) && (result.confirmed == 0))
			{
				// Shows the user's ap plus this part's points; ap 1200 and point 50 display 1250,
				// while pointInfo itself is not changed here.
				PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateYP).With(ApplicationModel.Instance.pointInfo.ap + result.point));
			}
		}

		/// <summary>
		/// Same guards and index lookup as CoChangeScene, plus a stop for unearned wins; the
		/// schedule panel is closed and the scoreboard opens only if the scoreboard request
		/// succeeds, through OpenScoreBorad.
		/// </summary>
		public IEnumerator CoShowScoreBoard()
		{
			if (TournamentSceneWorker.currentGameId == -1)
			{
				yield break;
			}
			// Set after the game-id check but before the round checks, so the browse type changes
			// even if those checks stop the coroutine.
			ScoreBoardWorker.RequestSetGameBrowseType(ScoreBoardWorker.BrowseGameType.ScoreBoard);
			
			ProtocolService.Param.TournamentGameResult roundResult = TournamentSceneWorker.currentRoundResult;
			if (roundResult == null)
			{
				yield break;
			}
			if (roundResult.unearnedWinFlag == 1)
			{	// 不戦勝の場合はスコアボード移行しない。
				yield break;
			}

			int index = 0;
			foreach (TournamentGamePartResult result in roundResult.tournamentGamePartResults)
			{
				if (result.gameId == TournamentSceneWorker.currentGameId)
				{
					scoreBoardIndex = index;
				}
				index++;
			}

			if (scoreBoardIndex == roundResult.tournamentGamePartResults.Count - 1)
			{
				Buttons.Next.isVisibled = false;
			}
			else
			{
				Buttons.Next.isVisibled = true;
			}

			Panels.Caption.SetActive(true);
			Panels.BackGround.SetActive(true);
			resultObjects.RightBar.SetActive(false);
			resultObjects.TopBar.SetActive(false);
			SetLeftSideMenuButtonState(ScreenState.ScoreboardPlaying);
			CloseSchedulePanel();
			yield return StartCoroutine(GetScoreBoardData(TournamentSceneWorker.currentGameId, OpenScoreBorad));
		}

		/// <summary>
		/// Does nothing without a round or when already on its last part, which also keeps
		/// LoadNextGame's index in range.
		/// </summary>
		private void NextGame()
		{
			if (TournamentSceneWorker.currentRoundResult == null)
			{ // リザルトパネル未表示 
				return;
			}
			if (scoreBoardIndex >= TournamentSceneWorker.currentRoundResult.tournamentGamePartResults.Count - 1)
			{
				return;
			}
			// When the last view type equals the enum's zero value the next scoreboard opens
			// directly; otherwise the dialog lets the user choose how to view the next game, and
			// OnCloseGameBrowsePanel advances the index.
			if (prevBrowseType == default(ScoreBoardWorker.BrowseGameType))
			{
				LoadNextGame();
				if (scoreBoard != null)
				{
					Destroy(scoreBoard);
				}
				StartCoroutine(CoShowScoreBoard());
			}
			else
			{
				Panels.GameBrowse.Open(TournamentGameBrowsePanel.DialogType.GameBroseAndScoreBoard);
			}
		}

		/// <summary>
		/// The caller must ensure scoreBoardIndex + 1 is below the part count; with 3 parts and
		/// index 1 it moves to index 2 and takes that part's gameId.
		/// </summary>
		private void LoadNextGame()
		{	// 次の試合を保存
			scoreBoardIndex++;
			TournamentSceneWorker.currentGameId = TournamentSceneWorker.currentRoundResult.tournamentGamePartResults[scoreBoardIndex].gameId;
		}
		
		#endregion

		// スコアボードから戻ってくる時
		private IEnumerator returnScoreBoard()
		{


			// Restores the list layout and chrome and removes the scoreboard before confirming.
			SetLeftSideMenuButtonState(ScreenState.ResultList);
			Panels.BackGround.SetActive(true);
			Panels.Caption.SetActive(true);
			resultObjects.RightBar.SetActive(true);
			resultObjects.TopBar.SetActive(true);
			if (scoreBoard != null)
			{
				Destroy(scoreBoard);
			}
			// An unconfirmed round is confirmed on the server first, then marked in the schedule
			// panel; an already confirmed one is just reselected.
			if (TournamentSceneWorker.currentRoundResult.confirmed == 0)
			{
				yield return StartCoroutine(LookGameResult(TournamentSceneWorker.currentRoundResult));
				Panels.Schedule.ConfirmedGame(TournamentSceneWorker.currentRoundResult, TournamentSceneWorker.currentGameId);
			}
			else
			{
				Panels.Schedule.SelectGameResultPanel(TournamentSceneWorker.currentRoundResult.gameType, TournamentSceneWorker.currentRoundResult.round);
			}

			// Confirmation can change which right buttons are allowed.
			UpdateConfirmedStatus();

			// Short pause before the panel is reopened and any event returned by the confirmation
			// is played.
			yield return new WaitForSeconds( 0.3f );
			OpenPanel(currentOpenPanel);
			yield return StartCoroutine(PlayEvent());
		}

		/// <summary>
		/// Locks the left buttons and the schedule colliders for the whole run, plays the reveal
		/// animation, then confirms each round in list order and plays any event it returns before
		/// moving on; LookGameResult skips null, already confirmed and partless rounds.
		/// </summary>
		private IEnumerator ConfirmedAllGame(List<ProtocolService.Param.TournamentGameResult> gameList )
		{
			SetLeftSideMenuButtonState(ScreenState.AllConfirming);
			Panels.Schedule.DisableBoxColliderAllPanel();
			yield return StartCoroutine(Panels.Schedule.CoPlayShowGameResultAnimation(gameList));
			foreach (ProtocolService.Param.TournamentGameResult game in gameList)
			{
				yield return StartCoroutine(LookGameResult(game));
				yield return StartCoroutine(PlayEvent());
			}
			UpdateConfirmedStatus();
			Panels.Schedule.EnableBoxColliderAllPanel();
			SetLeftSideMenuButtonState(ScreenState.ResultList);

		}
		
		/// <summary>
		/// Recomputes and applies the right-button flags, refreshes the block badge and status
		/// text, and starts best-16 or final fetches that are enabled but missing; those fetches
		/// are not awaited, so their data can arrive after this returns.
		/// </summary>
		private void UpdateConfirmedStatus()
		{
			CheckConfirmedGameList();

			Buttons.DailyResult.isEnabled = isMySchedule;
			Buttons.Best16.isEnabled = isBest16;
			Buttons.FinalRound.isEnabled = isFinal;
			Buttons.Block.isEnabled = isBlock;
			
			if (tournamentInfo.entryStatus == (int)CommonDefine.TournamentEntryType.ENTRY)
			{
				resultObjects.TournamentBlock.transform.parent.gameObject.SetActive(true);
				// Entered users need myScResultResponse loaded for the block number.
				SetBlockSprite(myScResultResponse.block);
			}
			else
			{
				resultObjects.TournamentBlock.transform.parent.gameObject.SetActive(false);
			}
			
			SetEntryStatusText();
			
			if (isBest16)
			{
				if (best16Response == null)
				{
					StartCoroutine (GetBest16Data (tournamentInfo.tournamentId));
				}
			}
			if (isFinal)
			{

				if (finalRoundResponse == null)
				{
					StartCoroutine(GetFinalRoundData(tournamentInfo.tournamentId));
				}
			}
		}
		
		/// <summary>
		/// For entered users, both schedule responses must be loaded; the first round that has a
		/// result but is unconfirmed narrows the choice to the schedule button (own list) or the
		/// schedule and block buttons (block list), with best-16 and final off until it is
		/// confirmed.
		/// </summary>
		private void CheckConfirmedGameList()
		{			
			if (tournamentInfo.entryStatus == (int)CommonDefine.TournamentEntryType.ENTRY)
			{
				foreach (ProtocolService.Param.TournamentGameResult result in myScResultResponse.tournamentGameResults)
				{
					// Unlike getUnConfirmRoundCount, this test does not skip unearned wins or
					// rounds without parts.
					if (result.confirmed == 0 && result.result != 0)
					{
						isMySchedule = true;
						isBlock = false;
						isBest16 = false;
						isFinal = false;
						return;
					}
				}
				
				foreach (ProtocolService.Param.TournamentGameResult result in blockDelegatsScResultResponse.tournamentGameResults)
				{

					if (result.confirmed == 0 && result.result != 0)
					{
						isMySchedule = true;
						isBlock = true;
						isBest16 = false;
						isFinal = false;
						return;
					}
				}
			}
			
			// With nothing pending, best-16 is on and final from SEMI_FINAL onward; isMySchedule
			// and isBlock keep their earlier values.
			isBest16 = true;
			if (tournamentInfo.tournamentStatus >= (int)CommonDefine.TournamentStatus.SEMI_FINAL)
			{
				isFinal = true;
				if (finalRoundResponse == null)
				{
					StartCoroutine(GetFinalRoundData(tournamentInfo.tournamentId));
				}
			}
		}
		
		/// <summary>
		/// Block ids 1 to 16 select the lettered sprites A to P in order (1 is A, 16 is P); any
		/// other id leaves the current sprite.
		/// </summary>
		private void SetBlockSprite(int blockId)
		{
			string sprite = string.Empty;
			switch (blockId)
			{
				case 1:
					sprite = "UIParts_text_block_A";
					break;
				case 2:
					sprite = "UIParts_text_block_B";
					break;
				case 3:
					sprite = "UIParts_text_block_C";
					break;
				case 4:
					sprite = "UIParts_text_block_D";
					break;
				case 5:
					sprite = "UIParts_text_block_E";
					break;
				case 6:
					sprite = "UIParts_text_block_F";
					break;
				case 7:
					sprite = "UIParts_text_block_G";
					break;
				case 8:
					sprite = "UIParts_text_block_H";
					break;
				case 9:
					sprite = "UIParts_text_block_I";
					break;
				case 10:
					sprite = "UIParts_text_block_J";
					break;
				case 11:
					sprite = "UIParts_text_block_K";
					break;
				case 12:
					sprite = "UIParts_text_block_L";
					break;
				case 13:
					sprite = "UIParts_text_block_M";
					break;
				case 14:
					sprite = "UIParts_text_block_N";
					break;
				case 15:
					sprite = "UIParts_text_block_O";
					break;
				case 16:
					sprite = "UIParts_text_block_P";
					break;
			}
			
			if (string.IsNullOrEmpty(sprite))
			{
				return;
			}
			
			resultObjects.TournamentBlock.spriteName = sprite;
		}

		private void SetEntryStatusText()
		{
			// Writes the status line into the TopBar's Label_Status child; a missing label or
			// UILabel is ignored.
			GameObject obj = UnityExtention.FindChild(resultObjects.TopBar, "Label_Status", true);
			if (obj != null)
			{
				UILabel label = obj.GetComponent<UILabel>();
				if (label != null)
				{
					label.text = GetEntryStatusText();
				}
			}
		}
		
		/// <summary>
		/// Entered users whose first game has a result see the outcome of the game returned by
		/// GetConfirmedGameResultLast; otherwise an entered user sees the entry text and a
		/// non-entrant the not-entered text.
		/// </summary>
		private string GetEntryStatusText()
		{
			if (tournamentInfo.entryStatus == (int)CommonDefine.TournamentEntryType.ENTRY)
			{	// 参加者
				if (isFirstGamePlaying())
				{
					ProtocolService.Param.TournamentGameResult gameResult = Panels.Schedule.GetConfirmedGameResultLast(myScResultResponse.tournamentGameResults);
					if (gameResult != null)
					{
						if (gameResult.gameType >= (int)CommonDefine.TournamentGameType.FINAL)
						{
							// Rounds left before the final; with finalGameRound 5, round 5 gives 0
							// (the final), round 4 gives 1 and round 2 gives 3.
							int finalPhaseRound = myScResultResponse.finalGameRound - gameResult.round;
							if (gameResult.result == (int)CommonDefine.TournamentGameResult.WIN)
							{
								return GetFinalPhaseWinText(finalPhaseRound);
							}
							else
							{
								return GetFinalPhaseLoseText(finalPhaseRound);
							}
						}

						// Before the final phase the name from GetGameRoundName fills the
						// BlockName wildcard.
						if (gameResult.result == (int)CommonDefine.TournamentGameResult.WIN)
						{
							return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_WIN, new Dictionary<TextWildCard, string>() { { TextWildCard.BlockName, GetGameRoundName((CommonDefine.TournamentGameType)gameResult.gameType, gameResult.round) } });
						}
						else
						{
							return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_LOSE, new Dictionary<TextWildCard, string>() { { TextWildCard.BlockName, GetGameRoundName((CommonDefine.TournamentGameType)gameResult.gameType, gameResult.round) } });
						}
					}
				}

				// "エントリー中"をデフォルト表示
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_ENTRY);
			}
			else
			{	// エントリーしてないユーザー
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_NOTENTRY);
			}
		}
		
		/// <summary>
		/// 0 is the champion text; 1 to 3 are the win text naming the semifinal, best 4 and best 8;
		/// anything else is empty.
		/// </summary>
		private string GetFinalPhaseWinText(int round)
		{
			if (round == 0)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_FIRSTPLACE);
			}
			else if (round == 1)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_WIN, new Dictionary<TextWildCard, string>() { { TextWildCard.BlockName, GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_SEMIFINAL) } });
			}
			else if (round == 2)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_WIN, new Dictionary<TextWildCard, string>() { { TextWildCard.BlockName, GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_BEST4) } });
			}
			else if (round == 3)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_WIN, new Dictionary<TextWildCard, string>() { { TextWildCard.BlockName, GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_BEST8) } });
			}
			else
			{
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Losing the final (0) is second place; losing 1, 2 or 3 rounds before it gives best 4,
		/// best 8 and best 16; anything else is empty.
		/// </summary>
		private string GetFinalPhaseLoseText(int round)
		{
			if (round == 0)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_SECONDPLACE);
			}
			else if (round == 1)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_BEST4);
			}
			else if (round == 2)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_BEST8);
			}
			else if (round == 3)
			{
				return GetText(TextId.TOURNAMENT_SCHEDULE_STATUS_BEST16);
			}
			else
			{
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Only qualifying and main phases with a round of 0 or more get a name; MAIN with round 3
		/// passes "3" as the Round wildcard. Other phases or negative rounds give an empty string.
		/// </summary>
		private string GetGameRoundName(CommonDefine.TournamentGameType phase, int round)
		{
			if (round > -1)
			{
				if (phase == CommonDefine.TournamentGameType.QUALIFYING)
				{
					return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_QUALIFYING, new Dictionary<TextWildCard, string>() { { TextWildCard.Round, round.ToString() } }, false);
				}
				else if (phase == CommonDefine.TournamentGameType.MAIN)
				{
					return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_MAIN, new Dictionary<TextWildCard, string>() { { TextWildCard.Round, round.ToString() } }, false);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// True once the first schedule entry has any result other than NONE; false with no data or
		/// an empty list.
		/// </summary>
		private bool isFirstGamePlaying()
		{
			if (myScResultResponse != null)
			{
				if (myScResultResponse.tournamentGameResults.Count > 0)
				{
					if (myScResultResponse.tournamentGameResults[0].result != (int)ProtocolService.Param.TournamentGameResult.Result.NONE)
					{
						return true;
					}
				}
			}

			return false;
		}

		#region Server
		/// <summary>
		/// Each server coroutine here has the same shape: build the request, send it, attach a
		/// handler that stores the response or flags the error, then yield on WaitTask. A
		/// TournamentNotOpen status shows the system dialog whose button calls GoToMain.
		/// </summary>
		public IEnumerator GetBrowseInfo()
		{
			var service = new GetTournamentBrowseInfo();
			service.request.tournamentId = tournamentInfo.tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				browseInfoResponse = service.response;
				// Success also records the pending event id and rebuilds the flags through
				// CheckUserStatus.
				if (browseInfoResponse.status == 0)
				{
					eventFlag = browseInfoResponse.resultEvent;
					CheckUserStatus((CommonDefine.TournamentBrowseStatus)browseInfoResponse.browseStatus);
				}
				else if(service.response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
					isError = true;
				}
				else
				{
					isError = true;	// 他系はエラーとして進まない
				}
			};
			yield return WaitTask(service);
		}
		/// <summary>
		/// Stores the own-team schedule only on status 0; any other status sets isError, which
		/// CoOpen checks after the yield.
		/// </summary>
		private IEnumerator GetTournamentData(int tournamentId)
		{
			var service = new GetTournamentScResult();
			service.request.tournamentId = tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				if (service.response.status == 0)
				{
					myScResultResponse = service.response;
				}
				else if (service.response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
					isError = true;
				}
				else
				{
					isError = true;	// 他系はエラーとして進まない
				}
			};

			yield return WaitTask(service);
		}
		
		/// <summary>
		/// Same handling as GetTournamentData, for the block-delegate schedule.
		/// </summary>
		private IEnumerator GetTournamentDataBlock(int tournamentId)
		{
			var service = new GetTournamentRepScResult();
			service.request.tournamentId = tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				if (service.response.status == 0)
				{
					blockDelegatsScResultResponse = service.response;
				}
				else if (service.response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
					isError = true;
				}
				else
				{
					isError = true;	// 他系はエラーとして進まない
				}
			};

			yield return WaitTask(service);
		}
		

		/// <summary>
		/// Ends without a request before the preliminary games have all ended. A non-zero status
		/// clears best16Response, but only TournamentNotOpen and the best-16 tree error set
		/// isError; other failures leave the data null without stopping CoOpen.
		/// </summary>
		private IEnumerator GetBest16Data(int tournamentId)
		{
			if (tournamentInfo.tournamentStatus < (int)CommonDefine.TournamentStatus.PRELIMINARY_ALL_GAME_END)	// 予選終了
			{
				yield break;
			}
			var service = new GetTournamentTreeResult();
			service.request.tournamentId = tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				GetTournamentTreeResult.Response response = service.response;
				if( response.status == 0)
				{
					best16Response = response;
				}
				else
				{
					best16Response = null;
				}
				// 他系は返され得る。
				if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
					isError = true;
				}
				else if(response.status == (int)StatusCode.TouramentGetErrorBest16RoundTournamentTree)
				{
					isError = true;	// Best16でエラーが発生したらトーナメント失敗なので戻る
				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// The stage check reads TournamentSceneWorker.currentTournamentInfo rather than
		/// tournamentInfo. Error handling mirrors GetBest16Data, so a null finalRoundResponse is
		/// what OpenPanel shows as the final not started.
		/// </summary>
		private IEnumerator GetFinalRoundData(int tournamentId)
		{
			if (TournamentSceneWorker.currentTournamentInfo.tournamentStatus < (int)CommonDefine.TournamentStatus.SEMI_FINAL)
			{
				yield break;
			}
			var service = new GetTournamentFinalResult();
			service.request.tournamentId = tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				GetTournamentFinalResult.Response response = service.response;
				if(response.status == 0)
				{
					finalRoundResponse = response;
				}
				else
				{
					finalRoundResponse = null;
				}
				// 他系は返され得る。
				if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
					isError = true;
				}
				else if(response.status == (int)StatusCode.TouramentGetErrorFinalRoundTournamentTree)
				{
					isError = true;	// Finalでエラーが発生したらトーナメント失敗なので戻る
				}
			};

			yield return WaitTask(service);
		}
		
		/// <summary>
		/// closeAction runs inside the handler only on status 0, after ScoreBoardInfo is stored; on
		/// failure nothing continues the caller's flow and isError is not touched.
		/// </summary>
		private IEnumerator GetScoreBoardData(long gameId, Action closeAction = null)
		{
			var service = new GetTournamentScoreboard();
			GetTournamentScoreboard.Response response = null;
			service.request.tournamentId = tournamentInfo.tournamentId;
			service.request.gameId = gameId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				response = service.response;
				if (response.status == 0)
				{
					ScoreBoardInfo = response.scoreboard;
					if (closeAction != null)
					{
						closeAction();
					}
				}
				else if (service.response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
				}
				else
				{

				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// Totals each team's runs from its innings, skipping negative entries; inning scores 1, 0,
		/// 2, -1 give 3. The totals overwrite runsScore in ScoreBoardInfo before the scoreboard is
		/// shown.
		/// </summary>
		private void OpenScoreBorad()
		{
			// 得点表示の為Inningでの得点数を足して Innning表示であるTotalを出す
			int visitorTeamScore = 0;
			foreach (GameInningScore score in ScoreBoardInfo.firstTeam.scores)
			{
				if (score.runsScore >= 0)
				{
					visitorTeamScore += score.runsScore;
				}
			}
			ScoreBoardInfo.firstTeam.runsScore = visitorTeamScore;

			int homeTeamScore = 0;
			foreach (GameInningScore score in ScoreBoardInfo.secondTeam.scores)
			{
				if (score.runsScore >= 0)
				{
					homeTeamScore += score.runsScore;
				}
			}
			ScoreBoardInfo.secondTeam.runsScore = homeTeamScore;


			// UI演出開始
			OpenScoreBoardMethod(TournamentSceneWorker.currentGameId);
		}

		/// <summary>
		/// Dialog callback for TournamentNotOpen: ends the tournament through the scene worker when
		/// one is found and clears showErrorWindow.
		/// </summary>
		private void GoToMain(SystemDialogManager.Button button)
		{
			TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
			if (worker != null)
			{
				worker.TerminateTournament();
			}
			showErrorWindow = false;
		}
		
		/// <summary>
		/// On TournamentNotOpen viewGameData is left as it was; other failures set it to null,
		/// which CoChangeBaseballScene treats as staying on the list.
		/// </summary>
		private IEnumerator GetViewGameData(long gameId)
		{
			var service = new GetTournamentSceneData();
			service.request.tournamentId = tournamentInfo.tournamentId;
			service.request.gameId = gameId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				ProtocolService.GetTournamentSceneData.Response response = service.response;
				if(response.status == 0)
				{
					viewGameData = response;
				}
				// 他系は返され得る。
				else if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
				}
				else
				{
					viewGameData = null;
				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// Confirms every part of one round in a single request; rounds that are null, already
		/// confirmed or have no parts are skipped without a request.
		/// </summary>
		public IEnumerator LookGameResult(ProtocolService.Param.TournamentGameResult gameResult)
		{
			if (gameResult == null)
			{
				yield break;
			}
			if (gameResult.confirmed != 0)
			{	// 確認済
				yield break;
			}
			if(gameResult.tournamentGamePartResults.Count <= 0)
			{
				yield break;
			}

			var service = new UnknownTournamentGameConfirmed();
			service.request.tournamentId = tournamentInfo.tournamentId;
			TournamentGameConfirmed confirmed = new TournamentGameConfirmed();
			confirmed.gameType = gameResult.gameType;
			confirmed.round = gameResult.round;
			// The round is identified by its game type, round number and left team id.
			confirmed.teamId = gameResult.leftTeamId;
			confirmed.gameCntList = new List<int>();
			// Part numbers are 1-based; a round with 3 parts sends [1, 2, 3].
			for (int index = 1; index <= gameResult.tournamentGamePartResults.Count; index++)
			{
				confirmed.gameCntList.Add(index);
			}
			service.request.tournamentGameConfirmedList = new List<TournamentGameConfirmed>();
			service.request.tournamentGameConfirmedList.Add(confirmed);


			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{	// Receive
				UnknownTournamentGameConfirmed.Response response = service.response;
				if(response.status == (int)StatusCode.None)
				{
					// Marks the local copy confirmed so later counts and checks see it without
					// refetching, and keeps the event id the server returns for PlayEvent.
					gameResult.confirmed = 1;
					eventFlag = response.resultEvent;
				}
				else if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					// showErrorWindow is set here and cleared by GoToMain.
					showErrorWindow = true;
					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
				}
				else
				{
				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// Counts rounds the user can still confirm: unconfirmed, not an unearned win, with a
		/// result and at least one part. A list of [confirmed, unconfirmed unearned win,
		/// unconfirmed with 2 parts] gives 1.
		/// </summary>
		private static int getUnConfirmRoundCount(List<ProtocolService.Param.TournamentGameResult> gameResultList)
		{
			int returnCount = 0;
			for(int index = 0; index < gameResultList.Count; index++)
			{
				if (gameResultList[index].confirmed != 0)
				{
					continue;
				}
				if (gameResultList[index].unearnedWinFlag != 0)
				{	// 不戦勝は表示されない＞ユーザー確定不可
					continue;
				}
				if (gameResultList[index].result == (int)ProtocolService.Param.TournamentGameResult.Result.NONE)
				{	// 結果なし＞戦いが行われていない＞ユーザー確定不可
					continue;
				}
				if (gameResultList[index].tournamentGamePartResults.Count <= 0)
				{	// 戦いが行われていない＞ユーザー確定不可
					continue;
				}

				returnCount += 1;
			}
			return returnCount;
		}

		private static int getUnConfirmGameCount(ProtocolService.Param.TournamentGameResult gameResult)
		{
			int returnCount = 0;

			for(int index = 0; index < gameResult.tournamentGamePartResults.Count; index++)
			{
			}

			return returnCount;
		}

		/// <summary>
		/// Acknowledges the played event; on success eventFlag returns to 0 so PlayEvent does
		/// nothing until a later response sets it again.
		/// </summary>
		public IEnumerator ConfirmedResultEvent()
		{
			var service = new SetTournamentResultEventConfirmed();
			service.request.tournamentId = tournamentInfo.tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{	// Receive
				SetTournamentResultEventConfirmed.Response response = service.response;
				if (response.status == (int)StatusCode.None)
				{
					// 演出中のイベント結果 IDを0に
					eventFlag = 0;
				}
				else if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
				}
				else
				{
				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// Stores the event details on success; on failure eventData keeps any earlier value.
		/// </summary>
		public IEnumerator GetResultEvent()
		{
			var service = new GetTournamentResultEvent();
			service.request.tournamentId = tournamentInfo.tournamentId;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				GetTournamentResultEvent.Response response = service.response;
				if(response.status == (int)StatusCode.None)
				{
					eventData = response;
				}
				else if (response.status == (int)StatusCode.TournamentNotOpen)
				{	// 大会が終了していた場合

					SystemDialogManager.Instance.ShowStatusErrorDialog(
						StatusCode.TournamentNotOpen,
						GoToMain
					);
				}
				else
				{
				}
			};

			yield return WaitTask(service);
		}

		/// <summary>
		/// Runs only while eventFlag is non-zero. It fetches the event, fills the text wildcards,
		/// instantiates an event player, loads the event panel asset matching resultEventId, fills
		/// in the team name, logo and trophy, plays the secretary lines, then acknowledges the
		/// event and unloads the asset.
		/// </summary>
		public IEnumerator PlayEvent()
		{
			if(eventFlag == 0)
			{
				yield break;
			}
			yield return StartCoroutine(GetResultEvent());
			if( eventData == null )
			{
				yield break;
			}

			var userInfo = ApplicationModel.Instance.userInfo;
			int teamLogoIndex = eventData.victoryTeamLogo;
			// tournemntRunk stays 0 except for the three top-finish events, and only values 1 to 3
			// get a trophy image.
			int tournemntRunk = 0;
			string teamName = eventData.victoryTeamName;

			var tournamentEventName = tournamentInfo.name;
			var tournamentEventVictoryTeamName = eventData.victoryTeamName;
			var tournamentEventMyTeamRank = eventData.myRank;
			var tournamentEventMyTeamRankText = tournamentEventMyTeamRank.ToString();
			SetWildCard(TextWildCard.TournamentEventName, tournamentEventName);
			SetWildCard(TextWildCard.TournamentEventVictoryTeamName, tournamentEventVictoryTeamName);
			// A rank of 0 or below means outside the ranking and leaves the rank wildcard empty.
			if (tournamentEventMyTeamRank > 0)
			{
				SetWildCard(TextWildCard.TournamentEventMyTeamRank, tournamentEventMyTeamRankText);
			}
			else
			{	// ランキング外 
				SetWildCard(TextWildCard.TournamentEventMyTeamRank, string.Empty);
			}

			var loader = AssetLoader.Create();
			// A new event player is added under the parent for every played event.
			GameObject eventPlayer = NGUITools.AddChild(eventPlayerParent, eventPlayerPrefab);
			SimpleEventPlayer player = eventPlayer.GetComponent<SimpleEventPlayer>();
			// イベントが無いイベントパネルを使用したらイベントが表示されてしまう問題の回避
			SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.Empty);
			List<Dictionary<TextWildCard, string>> wildCardDictionaries = null;

			switch ((CommonDefine.TournamentResultEvent)eventData.resultEventId)
			{
				case CommonDefine.TournamentResultEvent.FIRST_VICTORY_TEAMS:
					yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_VICTORY");
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.FirstVictoryTeam);
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, tournamentEventName } });
					tournemntRunk = 1;
					break;
				
				case CommonDefine.TournamentResultEvent.FIRST_VICTORY_TEAMS2:
					yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_2ND");
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.FirstVictoryTeam2);
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, tournamentEventName } });
					tournemntRunk = 2;
					break;
				
				case CommonDefine.TournamentResultEvent.FIRST_VICTORY_TEAMS3:
					yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_3RD");
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.FirstVictoryTeam3);
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, tournamentEventName } });
					tournemntRunk = 3;
					break;
				
				case CommonDefine.TournamentResultEvent.BEST16_TEAMS:
					yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_BEST16");
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.Best16Team);
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, tournamentEventName }, { TextWildCard.TournamentEventMyTeamRank, tournamentEventMyTeamRankText } });
					break;
				
				case CommonDefine.TournamentResultEvent.BEST100_TEAMS:
					// Ranks up to 100 get the best-100 panel; worse ranks get the participation
					// panel showing the user's own team logo and name instead of the winner's.
					if (tournamentEventMyTeamRank <= 100)
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_BEST100");
						serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.Best100Team);
					}
					else
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_END");
						serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.TeamParticipation);
						teamLogoIndex = userInfo.teamIcon;
						teamName = userInfo.teamName;
					}
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, tournamentEventName }, { TextWildCard.TournamentEventMyTeamRank, tournamentEventMyTeamRankText } });
					break;
				
				case CommonDefine.TournamentResultEvent.NOT_BEST100_TEAMS:
					yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_END_OTHER");
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.Bes100TeamOther);
					wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventVictoryTeamName, tournamentEventVictoryTeamName } });
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventMyTeamRank, tournamentEventMyTeamRankText } });
					teamLogoIndex = eventData.victoryTeamLogo;
					teamName = eventData.victoryTeamName;
					break;
				
				// Drop-out and time-limit events pick the WCT or regular asset by tournament type
				// and pass no wildcard dictionaries.
				case CommonDefine.TournamentResultEvent.DROP_OUT_OF_GRACE:
					if(TournamentSceneWorker.tournamentType == CommonDefine.Transition.TOURNAMENT_LIST_WCT)
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_END_ABSENT_wct");
					}
					else
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_END_ABSENT_mt");
					}
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.DropOutOfGrace);
					break;
				
				case CommonDefine.TournamentResultEvent.TIME_LIMIT:
					if(TournamentSceneWorker.tournamentType == CommonDefine.Transition.TOURNAMENT_LIST_WCT)
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_START_LOSE_wct");
					}
					else
					{
						yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_TOURNAMENT_START_LOSE_mt");
					}
					serifs = TextSecretaryTable.GetSerifSet((int)EventDataId.FirstMatch);
					break;
			}

			// The loaded panel prefab is handed to the player and then filled with the name, logo
			// and trophy below.
			GameObject tournamentEventIconPrefab = loader.GetAsset<GameObject>();
			player.SetEventPrefab(tournamentEventIconPrefab);
			tournamentEventIconPrefab.SetActive(true);

			GameObject teamNameObject = UnityExtention.FindChild(tournamentEventIconPrefab, "Label_Team_Name", true);
			if (teamNameObject != null)
			{
				UILabel label = teamNameObject.GetComponent<UILabel>();
				if (label != null)
				{
					label.text = teamName;
				}
			}
			// Scratch object that SetTeamLogo draws onto; only its texture is copied to the two
			// logo widgets, and it is deactivated afterwards.
			GameObject tempObject = new GameObject();
			TeamLogoManager logoManager = MonoBehaviourSingleton<TeamLogoManager>.Instance;
			GameObject teamLogo = UnityExtention.FindChild(tournamentEventIconPrefab, "Team_Logo_Dummy", true);
			if (teamLogo != null)
			{
				UITexture texture = teamLogo.GetComponent<UITexture>();
				if (texture != null)
				{
					UITexture temptexture = logoManager.SetTeamLogo(tempObject, TeamLogoManager.GetTeamLogoID(teamLogoIndex), TeamLogoManager.GetTeamLogoColorID(teamLogoIndex));
					texture.mainTexture = temptexture.mainTexture;
				}
			}
			tempObject.SetActive(false);
			GameObject teamLogoAlpha = UnityExtention.FindChild(tournamentEventIconPrefab, "Team_Logo_Dummy_Alpha", true);
			if (teamLogoAlpha != null)
			{
				UITexture texture = teamLogoAlpha.GetComponent<UITexture>();
				if (texture != null)
				{
					UITexture temptexture = logoManager.SetTeamLogo(tempObject, TeamLogoManager.GetTeamLogoID(teamLogoIndex), TeamLogoManager.GetTeamLogoColorID(teamLogoIndex));
					texture.mainTexture = temptexture.mainTexture;
				}
			}
			tempObject.SetActive(false);
			// Trophy images are set only for first to third place.
			if ((tournemntRunk >= 1) && (tournemntRunk <= 3))
			{
				SetTrophyImage(tournamentEventIconPrefab, tournamentInfo.tournamentType, tournemntRunk);
			}

			// 「大会からのお知らせ」
			player.SetEventTitle(GetText(TextId.EVENTDATA_TOURNAMENT_INFOMATION));
			// Waits for the lines to finish before acknowledging, so eventFlag is cleared only
			// after the event has been shown.
			yield return player.PlayWithWildCard(serifs, wildCardDictionaries);
			yield return StartCoroutine(ConfirmedResultEvent());
			loader.UnLoadAll();
		}
		
		/// <summary>
		/// Every child named Image_Emblem gets the same sprite; objects without a UISprite are
		/// skipped.
		/// </summary>
		private void SetTrophyImage(GameObject eventPrefab, int tournamentType, int rank)
		{
			List<GameObject> gameObjects = UnityExtention.FindChildAll(eventPrefab, "Image_Emblem");
			if( gameObjects != null )
			{
				foreach(GameObject gameObject in gameObjects)
				{
					UISprite sprite = gameObject.GetComponent<UISprite>();
					if (sprite != null)
					{
						string trophySprite = GetTrophySpriteName(tournamentType, rank);
						sprite.spriteName = trophySprite;
					}
				}
			}
		}
		
		/// <summary>
		/// Tournament types 0, 1 and 2 select the A, B and C trophy families and ranks 1 to 3 the
		/// place; any other combination returns null.
		/// </summary>
		private string GetTrophySpriteName(int tournamentType, int rank)
		{
			string spriteFileName = null;
			
			switch (tournamentType)
			{
				case 0:
					switch (rank)
					{
						case 1:
							spriteFileName = "TROPHY_TOURNAMENT_A_1st";
							break;
						case 2:
							spriteFileName = "TROPHY_TOURNAMENT_A_2nd";
							break;
						case 3:
							spriteFileName = "TROPHY_TOURNAMENT_A_3rd";
							break;
					}
					break;
				case 1:
					switch (rank)
					{
						case 1:
							spriteFileName = "TROPHY_TOURNAMENT_B_1st";
							break;
						case 2:
							spriteFileName = "TROPHY_TOURNAMENT_B_2nd";
							break;
						case 3:
							spriteFileName = "TROPHY_TOURNAMENT_B_3rd";
							break;
					}
					break;
				case 2:
					switch (rank)
					{
						case 1:
							spriteFileName = "TROPHY_TOURNAMENT_C_1st";
							break;
						case 2:
							spriteFileName = "TROPHY_TOURNAMENT_C_2nd";
							break;
						case 3:
							spriteFileName = "TROPHY_TOURNAMENT_C_3rd";
							break;
					}
					break;
			}
			
			return spriteFileName;
		}

		#endregion
	}
}
