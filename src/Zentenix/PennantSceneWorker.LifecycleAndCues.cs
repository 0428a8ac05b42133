/*
 * Runs the pennant screen's lifecycle and reacts to its cues. Awake creates the working lists,
 * finds the UI root and sets up the optional game-id window. The Start coroutine waits for a quick
 * login when this worker booted the scene, copies the player's team info into the selected*
 * fields, reads game type and day from the scene parameters, subscribes to the Pennant and
 * GameResult cue streams, and opens the Schedule tab when it is the booter. The PSceneType setter
 * switches tabs, and cue handlers are dispatched through lazily built callback tables. OnDestroy
 * undoes the top-bar depth, caches and cue registration, then changes to the Top scene.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Pennant;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using BigCardDispType = Zentenix.Define.BigCard.BigCardDispType;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiverBase,
		ICueReceiver<GameResultCue>,
		ICueReceiver<PennantCue>
	{
		/// <summary>
		/// The setter runs cache clearing, teardown of the old tab and setup of the new tab in that
		/// order. The teardown switch reads pennantSceneType before it is overwritten, so it sees
		/// the tab being left. Assigning the current value again skips teardown but still reruns
		/// all the UI setup.
		/// </summary>
		public PennantSceneType PSceneType
		{
			get { return pennantSceneType; }
			set
			{
				// Any tab other than Schedule clears the cache collection and, further down,
				// deletes both the pennant and inter-league ranking data, so ranking tabs rebuild
				// them on entry.
				if (value != Zentenix.Pennant.PennantSceneType.Schedule)
				{
					cacheCollection.ClearCache();
				}

				// The no-game caption is re-synced with Game_Blank_Mode on every tab change,
				// whichever tab is chosen.
				if (Game_Blank_Mode)
				{
					NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, true);
				}
				else
				{
					NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
				}

				if (value != PennantSceneType.Schedule)
				{
					UnknownCollection.PennantRank.DeleteRanking();
					UnknownCollection.InterLeagueRank.DeleteRanking();
				}

				//前回表示していたシーンのデータ削除
				if (pennantSceneType != value)
				{
					// Only MatchResult and RankMovement have content destroyed when they are left;
					// leaving any other tab tears nothing down here.
					switch (pennantSceneType)
					{
						case PennantSceneType.MatchResult:
							matchResult.ContentsDestroy();
							break;
						case PennantSceneType.RankMovement:
							movementRanking.ContensDestroy();
							break;
					}
				}

				//次に表示するシーンのデータを取得
				pennantSceneType = value;
				switch (value)
				{
					// Schedule is the only tab that enables the today button, and it hides all
					// three header gray windows.
					case PennantSceneType.Schedule:
						menuToggleCollection.scheduleToggle.value = true;
						headerCollection.todayButton.isEnabled = true;
						headerCollection.headerTeamGrayWindow.SetActive(false);
						headerCollection.headerLeagueGrayWindow.SetActive(false);
						headerCollection.headerPennantGrayWindow.SetActive(false);
						// ヘルプボタン
						PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.PENNANT_SCHEDULE));
						break;
					case PennantSceneType.Ranking:
					case PennantSceneType.MatchResult:
					case PennantSceneType.RankMovement:
						menuToggleCollection.rankingToggle.value = true;
						// Both branches hide the scoreboard buttons. The first-entry branch also
						// plays the tweenGroup 1 fade on the ranking and headline objects and
						// clears isStartPennantScene, so later switches skip the intro. Each
						// object needs a TweenAlpha with tweenGroup 1, because Array.Find returns
						// null when none matches.
						if (!isStartPennantScene)
						{
							PlayAndShowScoreboardButtons(false);
						}
						else
						{
							PlayAndShowScoreboardButtons(false);

							Array.Find(rankingWindowCollection.ranking.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							Array.Find(rankingWindowCollection.headline.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							isStartPennantScene = false;
						}
						headerCollection.headerTeamGrayWindow.SetActive(true);
						headerCollection.headerPennantGrayWindow.SetActive(false);
						// In an inter-league series the league gray window is shown and team
						// change is disabled. Otherwise the league window is hidden and team
						// change is enabled. The same rule repeats for the TeamResult,
						// ExcellentResult and MvpResult tabs.
						if (gameSeriesId != Define.CommonDefine.BaseballGameType.INTERLEAGUE)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
							headerCollection.teamChangeButton.isEnabled = true;
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
							headerCollection.teamChangeButton.isEnabled = false;
						}
						headerCollection.todayButton.isEnabled = false;
						// ヘルプボタン
						if (value == PennantSceneType.Ranking)
						{
							PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.PENNANT_RANK));
						}
						else if (value == PennantSceneType.MatchResult)
						{
							PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.PENNANT_TEAM_MATCH));
						}
						else if (value == PennantSceneType.RankMovement)
						{
							PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeHelpButton).With(Zentenix.Define.UnifiedUrl.Id.PENNANT_TEAM_RANK));
						}
						break;
					case PennantSceneType.PlayerResult:
						menuToggleCollection.personalToggle.value = true;
						if (!isStartPennantScene)
						{
							PlayAndShowScoreboardButtons(false);
						}
						else
						{
							Array.Find(playerScore.gameObject.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							isStartPennantScene = false;
						}
						headerCollection.headerPennantGrayWindow.SetActive(false);
						headerCollection.headerTeamGrayWindow.SetActive(false);
						headerCollection.headerLeagueGrayWindow.SetActive(false);
						headerCollection.teamChangeButton.isEnabled = true;
						headerCollection.todayButton.isEnabled = false;
						break;
					case PennantSceneType.TeamResult:
						menuToggleCollection.teamToggle.value = true;
						if (!isStartPennantScene)
						{
							PlayAndShowScoreboardButtons(false);
						}
						else
						{
							Array.Find(teamScore.gameObject.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							isStartPennantScene = false;
						}
						// Entering TeamResult always resets selectedTeamId to the player's own
						// team, which drops any team picked earlier.
						selectedTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
						headerCollection.headerTeamGrayWindow.SetActive(true);
						headerCollection.headerPennantGrayWindow.SetActive(false);
						if (gameSeriesId != Define.CommonDefine.BaseballGameType.INTERLEAGUE)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
							headerCollection.teamChangeButton.isEnabled = true;
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
							headerCollection.teamChangeButton.isEnabled = false;
						}
						headerCollection.todayButton.isEnabled = false;
						break;
					case PennantSceneType.ExcellentResult:
						menuToggleCollection.excellentToggle.value = true;
						if (!isStartPennantScene)
						{
							PlayAndShowScoreboardButtons(false);
						}
						else
						{
							Array.Find(excellentScore.gameObject.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							isStartPennantScene = false;
							//ペナント回数・出場日表示
							headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC,
																								 new Dictionary<TextWildCard, string>
																								 {
																									 { TextWildCard.Num, selectedDay.ToString() }
																								 });
						}
						headerCollection.headerTeamGrayWindow.SetActive(true);
						headerCollection.headerPennantGrayWindow.SetActive(true);
						if (gameSeriesId != Define.CommonDefine.BaseballGameType.INTERLEAGUE)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
							headerCollection.teamChangeButton.isEnabled = true;
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
							headerCollection.teamChangeButton.isEnabled = false;
						}
						headerCollection.todayButton.isEnabled = false;
						break;
					// MvpResult shares the excellent toggle with ExcellentResult. It refills
					// mvpScore from selectedSeason and teamLogoList on every entry, and it is the
					// only tab that clears the help button instead of setting one.
					case PennantSceneType.MvpResult:
						menuToggleCollection.excellentToggle.value = true;
						if (!isStartPennantScene)
						{
							PlayAndShowScoreboardButtons(false);
						}
						else
						{
							Array.Find(mvpScore.gameObject.GetComponents<TweenAlpha>(),
													t => t.tweenGroup == 1).PlayForward();
							isStartPennantScene = false;
							//ペナント回数・出場日表示
							headerCollection.pennantLabel.GetComponent<UILabel>().text = GetText(TextId.PENNANT_DAY_COUNT_WC,
																								 new Dictionary<TextWildCard, string>
																								 {
																									 { TextWildCard.Num, selectedDay.ToString() }
																								 });
						}
						headerCollection.headerTeamGrayWindow.SetActive(true);
						headerCollection.headerPennantGrayWindow.SetActive(true);
						if (gameSeriesId != Define.CommonDefine.BaseballGameType.INTERLEAGUE)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
							headerCollection.teamChangeButton.isEnabled = true;
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
							headerCollection.teamChangeButton.isEnabled = false;
						}
						headerCollection.todayButton.isEnabled = false;
						mvpScore.SetData(selectedSeason, teamLogoList);
						// ヘルプボタン
						PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ClearHelpButton));
						break;
				}
			}
		}

		private CurrentRankShowType RankShowType
		{
			get { return rankShowType; }
			set
			{
				rankShowType = value;
			}
		}

		public override void Awake()
		{
			base.Awake();

			// These lists are created here so they exist before Start or any cue handler uses
			// them.
			gameResultListObjects = new List<GameObject>();
			gameResultList = new List<GameResultList>();
			pennantTeamList = new List<PennantTeamList>();
			teamRankDataList = new List<TeamRankDataList>();
			Root = PennantUIroot.GetComponent<UIRoot>();
			debugButtonCollection.sampleButton5.ResetToBeginning();

			NGUITools.SetActive(GameIdPanel, false);
			// The play-match scoreboard button and its click handler are set up only when preview
			// matches are active in SystemSetting.
			if (MonoBehaviourSingleton<SystemSetting>.Instance.isPreviewMatchActive)
			{
				NGUITools.SetActive(GameIdScoreBoardButton.gameObject, true);
				EventDelegate.Add(GameIdScoreBoardButton.onClick, OnClickPlayMatch);
			}
			else
			{
				NGUITools.SetActive(GameIdScoreBoardButton.gameObject, false);
			}

			// If the named child is not found, gameIdInputWindow stays null; OnDestroy checks for
			// that before disposing it.
			GameObject gameIdWindow = Root.gameObject.FindChild("Set_Panel_Play_Match_Window", true);
			if (gameIdWindow != null)
			{
				gameIdInputWindow = new PennantGameIdInputWindow(null, gameIdWindow);
				gameIdInputWindow.onClose += OnClose;
			}
			// The UIButton components are cached so Start can disable both buttons through them.
			scoreBoardCollection.uiScoreBoardButton = scoreBoardCollection.ScoreBoardButton.GetComponent<UIButton>();
			scoreBoardCollection.uiGameWatchButton = scoreBoardCollection.GameWatchButton.GetComponent<UIButton>();
		}


		private IEnumerator Start()
		{
			// Only the booting worker logs in. It yields one frame at a time until QuickLoginTask
			// stops working.
			if (booter == this)
			{
				ProtocolManager.QuickLogin();
				while (QuickLoginTask.IsWorking) { yield return null; }
			}

			NGUITools.SetActive(MenuCoverButton.gameObject, false);
			// The menu cover hides itself when clicked; OnMenuClosed hides it as well.
			EventDelegate.Add(MenuCoverButton.onClick, () => NGUITools.SetActive(MenuCoverButton.gameObject, false));

			debugButtonCollection.sampleButton5.ResetToBeginning();

			teamInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			selectedTeamId = teamInfo.teamId;
			selectedLeagueId = teamInfo.leagueId;
			selectedSeason = teamInfo.pennantCnt;
			selectedDay = teamInfo.pennantDay;
			selectedLeagueName = teamInfo.leagueName;
			selectedTeamName = teamInfo.teamName;

			ClimaxScheduleButton.isEnabled = true;
						
			// Index 0 of the scene parameter is the game type, and index 1, when present,
			// overrides the day. Example: {2, 15} gives currentGameType 2 and selectedDay 15,
			// while {2} keeps the team-info day. Both entries must be boxed ints for the casts to
			// succeed.
			var parameter = SceneManager.GetParameter(ScenePattern.Pennant_New);
			if (parameter != null && parameter.Length > 0)
			{
				if (parameter.Length > 1)
				{
					selectedDay = (int)parameter[1];
				}
				currentGameType = (int)parameter[0];
			}
			else
			{
				currentGameType = teamInfo.currentGameType;
			}

			startedSeason = teamInfo.beginnerSeason;

			// The series is inter-league only when selectedDay equals gameSeriesInterleague. That
			// series id then drives the header rules in the PSceneType setter.
			if (selectedDay == gameSeriesInterleague)
			{
				gameSeriesId = Define.CommonDefine.BaseballGameType.INTERLEAGUE;
			}
			else
			{
				gameSeriesId = Define.CommonDefine.BaseballGameType.LEAGUE;
			}

			// This check runs before isStartPennantScene is set to true further down, so it acts
			// only if the flag was already true. It uses UIToggle.current, the toggle NGUI is
			// currently notifying.
			if (isStartPennantScene) PlayTweenAnimation(UIToggle.current.gameObject, PennantSceneAnimationType.FadeIn);

			AddCueReceiver(Cue.Stream.Pennant, this);
			AddCueReceiver(Cue.Stream.GameResult, this);

			// Preview mode makes sure a top bar scene exists and shows the five debug buttons.
			if (isPreview)
			{
				TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					SceneManager.AddScene(ScenePattern.TopBar);
				}
				debugButtonCollection.sampleButton1.SetActive(true);
				debugButtonCollection.sampleButton2.SetActive(true);
				debugButtonCollection.sampleButton3.SetActive(true);
				debugButtonCollection.sampleButton4.SetActive(true);
				debugButtonCollection.sampleButton5.SetActive(true);
			}
			// This may still find nothing; OnReceivedCue_ChangeHelpButton repeats the lookup when
			// topbarScene is null.
			topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();

			if (!UIBaseballHelper.IsPermitted())
			{
				NGUITools.SetActive(scoreBoardCollection.GameWatchButton, false);
			}

			NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);

			// The top-bar depth change is reverted by UndoTopBarDepth in OnDestroy, and it is
			// reapplied when a TopBar scene loads.
			WindowManager.ChangeTopBarDepth(20, true);

			// OnReceivedCue_OpenMenu reuses the saved y position and clip offset to rebuild the
			// game-list animation.
			scrollWindowY = ScrollViewNew.transform.localPosition.y;
			scrollWindowOffset = ScrollViewNew.GetComponent<UIPanel>().clipOffset;

			// Setting the flag makes the first PSceneType assignment play the intro fades for its
			// tab.
			isStartPennantScene = true;
			ScrollViewNew.gameObject.DestroyChildren();
			scoreBoardCollection.uiScoreBoardButton.isEnabled = false;
			scoreBoardCollection.uiGameWatchButton.isEnabled = false;

			if (booter == this)
			{
				// Only the booter opens Schedule here; other callers choose a tab through
				// OpenPennantScene.
				PSceneType = PennantSceneType.Schedule;
			}

			// These stored preferences decide whether the town camera and town root are switched
			// off while this screen is shown.
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}

			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}
		}

		public IEnumerator OpenPennantScene(PennantSceneType type)
		{
			// On the first entry the coroutine waits for WaitForLoadAsset before applying the tab.
			// Later calls switch tabs at once.
			if (isStartPennantScene)
			{
				yield return WaitForLoadAsset();
			}

			PSceneType = type;
		}

		public override void OnDestroy()
		{
			// Disposal is skipped when Awake found no game-id window.
			if (gameIdInputWindow != null)
			{
				gameIdInputWindow.Dispose();
			}
			gameIdInputWindow = null;
			WindowManager.ForceBlur(false);

			
			// This clears the help id this screen placed on the top bar.
			if (topbarScene != null) { topbarScene.HelpButton.ClearSceneId(); }

			if (Root)
			{
				GameObject.Destroy(Root.gameObject);
			}

			if (BaseballPlaybackEngine.Instance != null)
			{
				BaseballPlaybackEngine.Instance.Exit();
			}

			UIBaseballHelper.ClearScneInfo();
			UIBaseballHelper.onFinishGameScene = null;

			// The Top scene is requested before the caches are cleared and the cue receiver is
			// removed; base.OnDestroy runs last.
			SceneManager.ChangeScene(ScenePattern.Top);

			cacheCollection.ClearCache();
			WindowManager.UndoTopBarDepth();
			RemoveCueReceiver(this);
			
		 	// ScoreBoardWorker's cache is reached through the type, not through an instance.
		 	ScoreBoardWorker.cacheCollection.ClearCache();
			ScoreBoardPrefab = null;
			gameResultListPrefab = null;
			GameListPrefab = null;
			PlayTweenPrefab = null;
			InterLeagueResultItem = null;
			
			BigCardSceneWorker.ClearCachePlayers();

			base.OnDestroy();
		}

		private void OnSceneLoaded(ScenePattern pattern)
		{
			// A newly loaded top bar gets depth 20 again and the last help id stored in currentId,
			// so it matches the visible tab.
			if (pattern == ScenePattern.TopBar)
			{
				WindowManager.UndoTopBarDepth();
				WindowManager.ChangeTopBarDepth(20, true);

				//  ヘルプボタン
				PostCueNR(new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeHelpButton).With(currentId));
			}
		}

		private void FirstDescription()
		{
			// The first-time explanation starts only when the helper's check passes, and its
			// completion callback does nothing.
			if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.PennantRace))
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.PennantRace, () => { });
			}
		}

		#region event

		public void OnMenuClosed()
		{
			NGUITools.SetActive(MenuCoverButton.gameObject, false);
		}

		public void OnReceivedCue(PennantCue cue)
		{
			// The table is built on the first cue and reused afterwards. Each lambda casts
			// c.parameter to the type its handler expects, so a cue carrying another type throws
			// InvalidCastException. OpenDrumRoll unboxes to int before converting to the enum, so
			// its parameter must be a boxed int.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<PennantCue>()
				{
					{PennantCue.Id.ChangePlayerScoreCategory, (c)=>OnReceivedCue_ChangePlayerScoreCategory((CategoryReceiver)c.parameter)},
					{PennantCue.Id.OpenDrumRoll, (c)=>OnReceivedCue_OpenDrumRoll((DrumrollDataType)(int)c.parameter)},
					{PennantCue.Id.ChangeRankingCategory, (c)=>OnReceivedCue_ChangeRankingCategory((CategoryReceiver)c.parameter)},
					{PennantCue.Id.ChangePlayerScoreSplit, (c)=>OnReceivedCue_ChangePlayerScoreSplit((int)c.parameter)},
					{PennantCue.Id.ChangePlayerScoreSort, (c)=>OnReceivedCue_ChangePlayerScoreSort((int)c.parameter)},
					{PennantCue.Id.ChangeTeamScoreCategory, (c)=>OnReceivedCue_ChangeTeamScoreCategory((CategoryReceiver)c.parameter)},
					{PennantCue.Id.ChangeTeamScoreSplit, (c)=>OnReceivedCue_ChangeTeamScoreSplit((int)c.parameter)},
					{PennantCue.Id.OpenBigCard, (c)=>OnReceivedCue_OpenBigCard((PennantCue.OpenBigCardParam)c.parameter)},
					{PennantCue.Id.SelectTeamMovement, (c)=>OnReceivedCue_SelectTeamMovement((long)c.parameter)},
					{PennantCue.Id.ChangeMvpInfoType, (c)=>OnReceivedCue_ChangeMvpInfoType()},
					{PennantCue.Id.ChangeMvpDay, (c)=>OnReceivedCue_ChangeMvpDay((int)c.parameter)},
					{PennantCue.Id.ChangeMvpTitleType, (c)=>OnReceivedCue_ChangeTitleType()},
					{PennantCue.Id.OpenInningDetail, (c)=>OnReceivedCue_OpenInningDetail((long)c.parameter)},
					{PennantCue.Id.OpenMenu, (c)=>OnReceivedCue_OpenMenu()},
					{PennantCue.Id.OpenBigManagerCard, OnReceivedCue_OpenBigManagerCard},
					{PennantCue.Id.ChangeHelpButton, OnReceivedCue_ChangeHelpButton},
					{PennantCue.Id.ClearHelpButton, OnReceivedCue_ClearHelpButton},
					{PennantCue.Id.OpenMvpScoreBig, OnReceivedCue_OpenMvpScoreBig},
				};
			}
			callBackTable.Execute(cue);
		}

		//  OpenBigManagerCard: MGRカードを開く
		private void OnReceivedCue_OpenBigManagerCard(PennantCue cue)
		{
			// The parameter must be a ManagerCard, which is passed straight to the BigCard scene.
			ManagerCard card = (ManagerCard)cue.parameter;
			SceneManager.AddScene(ScenePattern.BigCard, card);
		}
		private void OnReceivedCue_ChangeRankingCategory(CategoryReceiver receiver)
		{
			// The category arrives as a plain value and is converted to the ranking enum here.
			ChangeRankingCategory((TeamRankingValue.RankingDataCategory)receiver.category, receiver.number);
		}
		private void OnReceivedCue_ChangePlayerScoreCategory(CategoryReceiver receiver)
		{
			ChangePlayerCategory(receiver.category, receiver.number, receiver.order);
		}

		private void OnReceivedCue_ChangePlayerScoreSplit(int split)
		{
			ChangePlayerSplit(split);
		}

		private void OnReceivedCue_ChangeTeamScoreCategory(CategoryReceiver receiver)
		{
			ChangeTeamCategory(receiver.category, receiver.number, receiver.order);
		}

		private void OnReceivedCue_ChangeTeamScoreSplit(int split)
		{
			ChangeTeamResult(-1, split);
		}

		private void OnReceivedCue_ChangePlayerScoreSort(int sortValue)
		{
			ChangePlayerResult(-1, -1, sortValue);
		}

		private void OnReceivedCue_OpenDrumRoll(DrumrollDataType type)
		{
			DrumDataType = type;
		}

		private void OnReceivedCue_OpenBigCard(PennantCue.OpenBigCardParam info)
		{
			// 今日のビリーバー画面では参考記録扱い
			BigCardDispType dispType = (info.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
								? BigCardDispType.Normal : BigCardDispType.Reference;

			BigCardSceneWorker.AddBigCardScene(info.teamId, info.playerId, false, dispType, info.teamLogoId);
		}

		private void OnReceivedCue_SelectTeamMovement(long teamId)
		{
			movementRanking.SelectTeamMovement(teamId, true);
		}

		/// <summary>
		/// 弊社スコア/Mvpスコア切り替え
		/// </summary>
		private void OnReceivedCue_ChangeMvpInfoType()
		{
			// This re-requests data for the current tab, passing false as the second argument; the
			// title-type handler does the same.
			RequestID(PSceneType, false);
		}

		/// <summary>
		/// Mvpスコア日付切り替え
		/// </summary>
		/// <param name="day"></param>
		private void OnReceivedCue_ChangeMvpDay(int day)
		{
			// The decide sound plays only when a sound handler exists, and the day change runs
			// either way.
			if (SeHandler.Instance != null)
			{
				SeHandler.Instance.Play(SeId.MENU_DECIDE);
			}

			ChangeMvpScoreDay(day);
		}

		/// <summary>
		/// 弊社スコアのトップ20/フィールダー・ピッチャータイトルタイプの切り替え
		/// </summary>
		private void OnReceivedCue_ChangeTitleType()
		{
			SeHandler.Instance.Play(SeId.MENU_DECIDE);
			RequestID(PSceneType, false);
		}

		private void OnReceivedCue_OpenInningDetail(long gameId)
		{
			if (!NoRequestGameScene)
			{
			}
		}

		private void OnReceivedCue_OpenMenu()
		{
			// Opening the menu shows both header selection areas again.
			headerCollection.selectAreaLeagueTeam.SetActive(true);
			headerCollection.selectAreaSeasonDate.SetActive(true);

			// Scoreboard buttons come back except when returning to the championship tournament
			// view, which hides them itself in the switch below.
			if (BackType != Zentenix.Pennant.BackButtonType.CTournament)
			{
				PlayAndShowScoreboardButtons(true);
			}

			CreatePlayTweenAnimation(headerCollection.HeaderObject, PennantSceneAnimationType.ScoreBoardOpen);

			// The game-list animation is rebuilt from whichever list the player came back from:
			// the main list for NormalRace, or the TestMatchValue's own list for
			// FriendlyMatchList. Tournament returns fade in the tournament headline instead.
			switch (BackType)
			{
				case Zentenix.Pennant.BackButtonType.NormalRace:
					GameListSetAnimation.SetGameListTweenAnimation(ScrollViewNew.gameObject, GameLists, GameListPrefab, scrollWindowY, scrollWindowOffset, -1);
					break;
				case Zentenix.Pennant.BackButtonType.CTournament:
					CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);
					PlayAndShowScoreboardButtons(false);
					scheduleWindowCollection.CTHeadline.transform.FindChild("Tab_Tournament").GetComponent<UIToggle>().value = true;
					DateShowType = Zentenix.Pennant.CurrentDateShowType.CTournament;
					break;
				case Zentenix.Pennant.BackButtonType.CTDate:
					CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeIn);
					break;
				case Zentenix.Pennant.BackButtonType.FriendlyMatchList:
					TestMatchValue tV = scheduleWindowCollection.testMatchSchedule.GetComponent<TestMatchValue>();
					GameListSetAnimation.SetGameListTweenAnimation(tV.gameListView, tV.gameResultListObjects, tV.gameResultListPrefab, tV.scrollWindowY, tV.scrollWindowOffset, -1);
					break;
			}

			CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);

			// The next button fades out only when the current game is not the last one.
			if (!CheckLastGame(scoreBoardCollection.gameId))
			{
				CreatePlayTweenAnimation(scoreBoardCollection.NextButton, PennantSceneAnimationType.FadeOut);
			}

			PlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);

			//今日のビリーバー→スコアボードから帰ってきたらスコアボードは消す
			PlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);

			// Returning from the tournament game list is remapped to CTournament, so the next back
			// step targets the tournament view.
			if (BackType == Zentenix.Pennant.BackButtonType.CTGameList)
			{
				BackType = Zentenix.Pennant.BackButtonType.CTournament;
				CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);
				SetBackButtonAnimationType(scheduleWindowCollection.CTResult, scheduleWindowCollection.CTTournament);
			}

			// This removes every click delegate bound to a method named "PostCueNR", undoing the
			// menu button's cue-posting binding.
			MenuButton.GetComponent<UIButton>().onClick.RemoveAll(x => x.methodName == "PostCueNR");
		}

		// ヘルプボタンIDセット
		private void OnReceivedCue_ChangeHelpButton(Cue cue)
		{
			// Cues whose parameter is not a help-page id are ignored.
			if (cue.parameter == null || !(cue.parameter is Zentenix.Define.UnifiedUrl.Id))
			{
				return;
			}
			if (topbarScene == null)
			{
				topbarScene = SceneManager.FindWorker<TopBarSceneWorker>();
			}
			// Without a top bar there is nothing to update, and currentId keeps its previous
			// value.
			if (topbarScene == null)
			{
				return;
			}
			var sceneId = (Zentenix.Define.UnifiedUrl.Id)cue.parameter;
			// currentId is stored so OnSceneLoaded can reapply it to a newly loaded top bar.
			currentId = sceneId;
			topbarScene.HelpButton.SetSceneId(sceneId);
		}

		// ヘルプボタンIDクリア
		private void OnReceivedCue_ClearHelpButton(Cue cue)
		{
			if (topbarScene != null)
			{
				topbarScene.HelpButton.ClearSceneId();
			}
		}

		/// <summary>
		/// MVPスコア弊社MVPタイトル大カード表示
		/// </summary>
		/// <param name="cue"></param>
		private void OnReceivedCue_OpenMvpScoreBig(Cue cue)
		{
			var scoreNumber = (int)cue.parameter;
			// Zero-based slots map to title types: slots 0 to 5 become fielder types 1 to 6, and
			// pitcher slots become 7 to 12. Example: scoreNumber 2 gives 3 for fielders and 9 for
			// pitchers.
			int titleType = excellentScore.infoType == FieldersType ? scoreNumber + 1 : scoreNumber + 7;	//Type:1..6フィールダー/7..12ピッチャー
			// Results are cached per (infoType, scoreNumber), so only a missing pair triggers a
			// server request.
			if (!dataList.ExcellentPlayerBigDataList.ContainsKey(excellentScore.infoType, scoreNumber))
			{
				RequestGetExcellentPlayer(res =>
				{
					var playerList = excellentScore.infoType == FieldersType ? res.fielderList : res.pitcherList;
					var findId = scoreNumber;

					// If the returned list is too short for the requested slot, the first player
					// is shown instead. Example: 3 players with scoreNumber 4 gives findId 0.
					if (playerList.Count <= scoreNumber)
					{
						findId = 0;
					}

					//ゲーム数取得のため、弊社MVPスコアのキャッシュ上書き
					excellentPlayerGameCount = res.totalGameNum;
					excellentScore.SetExplanation(res.totalGameNum, selectedSeason);
					excellentScore.SetOpenBigWindow(playerList[findId], scoreNumber);

					// This is checked again inside the callback because another response for the
					// same pair may already have added it.
					if (!dataList.ExcellentPlayerBigDataList.ContainsKey(excellentScore.infoType, scoreNumber))
					{
						dataList.ExcellentPlayerBigDataList.Add(excellentScore.infoType, scoreNumber, playerList[findId]);
					}
				}, selectedSeason, selectedLeagueId, showMvpPlayerRankingGetCount, titleType);
			}
			else
			{
				var playerList = dataList.ExcellentPlayerBigDataList[excellentScore.infoType, scoreNumber];
				excellentScore.SetExplanation(excellentPlayerGameCount, selectedSeason);
				excellentScore.SetOpenBigWindow(playerList, scoreNumber);
			}
		}

		public void OnReceivedCue(GameResultCue cue)
		{
			if (grCallBackTable == null)
			{
				// Built once on the first GameResult cue, like the pennant table.
				grCallBackTable = new Cue.CallBackTable<GameResultCue>()
				{
					{ GameResultCue.Id.OpenInningScene, OnReceived_OpenInningScene },
					{ GameResultCue.Id.NextScoreboard, OnReceived_NextScoreBoard },
				};
			}
			grCallBackTable.Execute(cue);
		}

		private void OnReceived_OpenInningScene(GameResultCue cue)
		{
			// Opening the inning scene marks this worker to survive the scene change.
			DontDestroySceneWorker(this);
		}

		private void OnReceived_NextScoreBoard(GameResultCue cue)
		{
			ShowNextScoreBoard(true);
		}

		public void OnPennantClose()
		{
			StartCoroutine(ClosePennant());
		}

		private IEnumerator ClosePennant()
		{
			// The pennant objects are destroyed only after a TopSceneWorker exists; until then the
			// coroutine polls once per frame.
			while (SceneManager.FindWorker<TopSceneWorker>() == null)
			{
				yield return null;
			}
			GameObject.Destroy(PennantUIroot);
			GameObject.Destroy(PennantScene);
		}
		#endregion
	}
}
