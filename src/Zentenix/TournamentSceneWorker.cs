/*
 * Runs the tournament scene. Awake reads the transition type and tournament ids passed through
 * SceneManager. Start waits for assets, then opens either the WCT top panel with the first id or
 * the regular panel with the whole list. Much of the state is static, so the static helpers read
 * the static tournamentType and currentTournamentInfo. Those helpers turn TournamentInfo limits
 * into display text, check the user against level and class limits, and pick help-button scene
 * ids. Team organization opens as an added scene: AddOrganizationScene hides the top panel and
 * sets a wait state, Update polls until the organization worker exists and subscribes to its
 * termination, and OnCloseTeamOrganization shows the panel again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;


namespace Zentenix
{

	public partial class TournamentSceneWorker : SceneWorker
	{

		/// <summary>
		/// Starts at -1, and while it stays -1, GetGameRoundName returns an empty string for every
		/// phase. A value of 4 selects the four-round naming of the final stage; any other
		/// non-negative value selects the three-round naming.
		/// </summary>
		static public int currentTournamentFinalRoundNumber = -1;

		/// <summary>
		/// Depth given to the top bar in Start, and again in OnSceneLoaded whenever the top bar
		/// scene finishes loading; TerminateTournament reverts it through
		/// WindowManager.UndoTopBarDepth.
		/// </summary>
		static public readonly int topBarDepth = 201;

		public override void Awake()
		{
			base.Awake();

			// The parameters are read as [transition type, ids]. Element 0 is a boxed int cast to
			// the transition enum. Element 1 is an object[] of boxed ints for the regular
			// tournament, or a single boxed int for any other type. Unboxing needs exact int
			// values, so other boxed numeric types throw InvalidCastException. With no parameters,
			// the static tournamentType keeps its previous value and the id list is left
			// untouched.
			var paramArray = SceneManager.GetParameter(ScenePattern.Tournament);
			if (!paramArray.IsNullOrEmpty())
			{
				tournamentType		= (CommonDefine.Transition)(int)paramArray[0];
				// Cleared first so that ids from an earlier parameter set never mix with the new
				// ones.
				tournamentIdList.Clear();
				if (tournamentType == CommonDefine.Transition.Tournament)
				{
					object[] idList = (object[])paramArray[1];
					foreach (int id in idList)
					{
						tournamentIdList.Add(id);
					}
				}
				else
				{
					tournamentIdList.Add((int)paramArray[1]);
				}
			}

			// Both this worker and its Root object survive scene loads, so the tournament UI stays
			// alive while other scenes are changed or added.
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(Root.gameObject);
		}

		private IEnumerator Start()
		{
			// Panels are switched and opened only after WaitForLoadAsset has completed.
			yield return WaitForLoadAsset();

			// Only one of the two top panels is active at a time. The WCT panel receives only the
			// first id, so the list must hold at least one entry here; the regular panel receives
			// the whole list.
			if (tournamentType == CommonDefine.Transition.TournamentWCT)
			{
				NGUITools.SetActive(topWCT.gameObject, true);
				NGUITools.SetActive(topTournament.gameObject, false);
				topWCT.Open(tournamentIdList[0]);
			}
			else
			{
				NGUITools.SetActive(topWCT.gameObject, false);
				NGUITools.SetActive(topTournament.gameObject, true);
				topTournament.Open(tournamentIdList);
			}

			WindowManager.ChangeTopBarDepth(topBarDepth, false);

			// currentGameId is static, so this resets to -1 any value left by an earlier instance.
			currentGameId = -1;
			// When the matching PrefsManager flag is on, a UI cue with argument false is posted to
			// change the active camera. The active root is handled the same way below,
			// independently of this flag.
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}

			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}

			// Looked up by name once assets are loaded; it stays null if no object of that name
			// exists, since GameObject.Find returns null in that case.
			uiRoot = GameObject.Find("UI Root : Tournament");
		}

		private void Update()
		{
			switch (currentState)
			{
				case State.None:
				case State.Idle:
				default:
					break;

				// Entered only after AddOrganizationScene. The lookup repeats every frame until
				// the organization worker exists. Once found, OnCloseTeamOrganization is
				// subscribed to its onTerminateStart and the state returns to Idle, so the handler
				// is added once per opening.
				case State.WaitOrderEditOpen:
					m_teamOrganizationSceneWorker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
					if (m_teamOrganizationSceneWorker != null)
					{
						m_teamOrganizationSceneWorker.onTerminateStart += OnCloseTeamOrganization;
						currentState = State.Idle;
					}
					break;
			}
		}

		public override void OnDestroy()
		{
			// Clears the help button scene id on the top bar before the base teardown, so the top
			// bar stops pointing at tournament help once this worker is gone.
			ClearSceneIdToHelpButton();
			base.OnDestroy();
		}

		// ---------------------------------------------------------------------------
		// ワーカーのシーンが読み込みを終えた時
		// ---------------------------------------------------------------------------
		void OnSceneLoaded(ScenePattern pattern)
		{
			// Reapplies the depth whenever the top bar scene finishes loading, so a top bar that
			// loads after Start still gets the tournament depth.
			if (pattern == ScenePattern.TopBar)
			{
				WindowManager.ChangeTopBarDepth(topBarDepth, false);
			}
		}

		// ---------------------------------------------------------------------------
		// ワーカーが追加された時
		// ---------------------------------------------------------------------------
		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
		}

		// ---------------------------------------------------------------------------
		// ゲーム終了シーン
		// ---------------------------------------------------------------------------

		public void OpenScoreBoardGameScene()
		{
			// The score board coroutine comes from resultPanel but runs on this worker, so it
			// stops if this worker's GameObject is destroyed or deactivated.
			StartCoroutine(resultPanel.CoShowScoreBoard());
		}


		// ---------------------------------------------------------------------------
		// 終了
		// ---------------------------------------------------------------------------

		public void TerminateTournament()
		{
			// Teardown order: the top bar depth is restored first. Then the score board cache, the
			// playback engine and the baseball helper state are cleared. Only after that is the
			// Top scene requested and this scene terminated.
			WindowManager.UndoTopBarDepth();

			ScoreBoardWorker.cacheCollection.ClearCache();
			if (BaseballPlaybackEngine.Instance != null)
			{
				BaseballPlaybackEngine.Instance.Exit();
			}

			UIBaseballHelper.ClearScneInfo();
			// Setting the callback to null drops any handler still attached for the end of a game
			// scene.
			UIBaseballHelper.onFinishGameScene = null;

			// The Top scene receives an empty parameter array.
			SceneManager.ChangeScene(ScenePattern.Top, new object[] { });

			TerminateScene();
		}

		// ---------------------------------------------------------------------------
		// 大会表示画面の更新
		// ---------------------------------------------------------------------------
		public void UpdateTournamentList(int tournamentId, int entryStatus)
		{
			// For WCT, the single button for the given id is updated with the given status.
			// Otherwise both arguments are ignored and the whole list is reloaded by a coroutine.
			// Each cast throws InvalidCastException if the assigned panel is not of that type.
			if(tournamentType == CommonDefine.Transition.TournamentWCT)
			{
				((TournamentWCTPanel)topWCT).UpdateButton(tournamentId, entryStatus);
			}
			else
			{
				StartCoroutine(((TournamentPanel)topTournament).UpdateTournamentLisst());
			}
		}

		// ---------------------------------------------------------------------------
		// APIの形式変更
		// ---------------------------------------------------------------------------
		public static ProtocolService.GetBaseballSceneInfo.Response ConvertSceneData(ProtocolService.GetTournamentSceneData.Response response)
		{
			// Maps a tournament scene response onto the baseball scene info shape: the first team
			// becomes the visitor and the second team becomes the home side. firstTeam, secondTeam
			// and their lists must be non-null, because member access and the List constructors
			// throw on null.
			ProtocolService.GetBaseballSceneInfo.Response changedSceneData = new ProtocolService.GetBaseballSceneInfo.Response();

			changedSceneData.status			= response.status;
			changedSceneData.staduimType	= response.stadiumLevel;
			changedSceneData.spectator		= response.spectator;
			// The scene bytes are copied into a new array, so the result does not share the
			// response buffer; a null buffer stays null.
			if (response.sceneData != null)
			{
				changedSceneData.sceneData = new byte[response.sceneData.Length];
				Array.Copy(response.sceneData, changedSceneData.sceneData, response.sceneData.Length);
			}
			else
			{
				changedSceneData.sceneData = null;
			}
			changedSceneData.visitorManagerId	= response.firstTeam.managerCardId;
			// Each list is a fresh copy, so changing the result leaves the response's lists
			// unchanged.
			changedSceneData.visitorPlayerList	= new List<ProtocolService.Param.ViewMatchPlayer>(response.firstTeam.players);
			changedSceneData.visitorTeamColor	= new List<int>(response.firstTeam.teamcolorNos);
			changedSceneData.visitorTeamName	= response.firstTeam.teamName;
			changedSceneData.visitorTraining	= new List<int>(response.firstTeam.trainingIds);

			changedSceneData.homeManagerId		= response.secondTeam.managerCardId;
			changedSceneData.homePlayerList		= new List<ProtocolService.Param.ViewMatchPlayer>(response.secondTeam.players);
			changedSceneData.homeTeamColor		= new List<int>(response.secondTeam.teamcolorNos);
			changedSceneData.homeTeamName		= response.secondTeam.teamName;
			changedSceneData.homeTraining		= new List<int>(response.secondTeam.trainingIds);
			changedSceneData.homeOwnerLevel		= response.homeOwnerLevel;

			changedSceneData.homeUniform		= response.homeUniform;
			changedSceneData.homeNpb			= response.homeNpb;
			changedSceneData.visitorUniform		= response.visitorUniform;
			changedSceneData.visitorNpb			= response.visitorNpb;
			changedSceneData.timeZone			= response.timeZone;

			return changedSceneData;
		}

		// ---------------------------------------------------------------------------
		// 試合の何回戦か取得
		// ---------------------------------------------------------------------------
		public static string GetGameRoundName(CommonDefine.TournamentGameType phase, int round)
		{
			// The Qualifying and Tournament phases put the round number into their header text.
			// Any other phase is named by position within the final stage. For example, with a
			// final round number of 4, round 2 gives the BEST4 header; with 3, round 2 gives the
			// SEMIFINAL header.
			if (currentTournamentFinalRoundNumber > -1)
			{
				if (phase == CommonDefine.TournamentGameType.Qualifying)
				{
					return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_QUALIFYING, new Dictionary<TextWildCard, string> { { TextWildCard.TournamentGameCount, round.ToString() } });
				}
				else if (phase == CommonDefine.TournamentGameType.Tournament)
				{
					return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_MAIN, new Dictionary<TextWildCard, string> { { TextWildCard.TournamentGameCount, round.ToString() } });
				}
				else
				{
					// 16強
					if (currentTournamentFinalRoundNumber == 4)
					{
						// Four named rounds: 1 is BEST8, 2 is BEST4, 3 is SEMIFINAL and 4 is
						// FINAL; any other round gives an empty string.
						switch (round)
						{
							case 1:		return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_BEST8);
							case 2:		return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_BEST4);
							case 3:		return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_SEMIFINAL);
							case 4:		return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_FINAL);
							default:	return string.Empty;
						}
					}
					else 
					{
						// Any other final round count uses three named rounds starting at BEST4;
						// round 4 or higher falls through to the empty string below.
						switch (round)
						{
							case 1: return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_BEST4);
							case 2: return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_SEMIFINAL);
							case 3: return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TOURNAMENT_GAMEPANEL_HEADER_FINAL);
						}
					}
				}
			}

			return string.Empty;
		}

		// ---------------------------------------------------------------------------
		// 現在の大会参加制限チェック
		// ---------------------------------------------------------------------------
		public static bool IsOverLimitUserStatus()
		{
			// オーナーレベル制限にかかっているかのチェック
			if(IsOverLimitOwnerLevel(currentTournamentInfo) == true)
			{
				return true;
			}

			// チームランク制限にかかっているかのチェック
			if(IsOverLimitClass(currentTournamentInfo) == true)
			{
				return true;
			}

			// Reached only when the current tournament's owner level and class limits both admit
			// the user. Both checks read the static currentTournamentInfo, so it must be set
			// before this call.
			return false;
		}

		/// <summary>
		/// Returns true when the user's owner level is outside the tournament's range, where a
		/// bound of 0 means no bound on that side. Example: with levelFrom 10, levelTo 0 and owner
		/// level 8, the result is true; with owner level 50 it is false, because the upper bound is
		/// unset.
		/// </summary>
		public static bool IsOverLimitOwnerLevel(ProtocolService.Param.TournamentInfo tournamentInfo)
		{
			var uInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;
			if((tournamentInfo.levelFrom != 0) && (uInfo.ownerLevel < tournamentInfo.levelFrom))
			{
				return true;
			}
			if((tournamentInfo.levelTo != 0) && (uInfo.ownerLevel > tournamentInfo.levelTo))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same range check as the owner level one, but it compares the team's leagueRankType with
		/// classFrom and classTo, again treating 0 as unbounded. Example: classFrom 2, classTo 4
		/// and rank 5 give true.
		/// </summary>
		public static bool IsOverLimitClass(ProtocolService.Param.TournamentInfo tournamentInfo)
		{
			var tInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			if((tournamentInfo.classFrom != 0) && (tInfo.leagueRankType < tournamentInfo.classFrom))
			{
				return true;
			}
			if((tournamentInfo.classTo != 0) && (tInfo.leagueRankType > tournamentInfo.classTo))
			{
				return true;
			}

			return false;
		}

		// ---------------------------------------------------------------------------
		// オーナレベル制限
		// ---------------------------------------------------------------------------
		public static string GetOwnerLevelLimitText(ProtocolService.Param.TournamentInfo tournamentInfo)
		{
			// Only positive bounds are shown. Example: levelFrom 10 and levelTo 30 give "10", the
			// TOURNAMENT_MORETHAN text, "30" and the TOURNAMENT_LESSTHAN text. levelFrom 10 alone
			// gives just the first half. No positive bound gives the no-limit text.
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;

			if((tournamentInfo.levelFrom > 0) && (tournamentInfo.levelTo > 0))
			{
				return  tournamentInfo.levelFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_MORETHAN)
						+ tournamentInfo.levelTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}
			else if(tournamentInfo.levelFrom > 0)
			{
				return  tournamentInfo.levelFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_MORETHAN);
			}
			else if(tournamentInfo.levelTo > 0)
			{
				return  tournamentInfo.levelTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}

			return textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE);
		}
			
		// ---------------------------------------------------------------------------
		// クラス制限
		// ---------------------------------------------------------------------------
		public static string GetClassLimitText(ProtocolService.Param.TournamentInfo tournamentInfo)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;

			// Both class names are looked up before the bound checks, even for a bound of 0, but
			// each name is used only when its bound is positive. The layout of the result matches
			// the owner level text.
			var fromClassText = textManager.GetPennantClassName((CommonDefine.League)tournamentInfo.classFrom);
			var toClassText = textManager.GetPennantClassName((CommonDefine.League)tournamentInfo.classTo);

			if((tournamentInfo.classFrom > 0) && (tournamentInfo.classTo > 0))
			{
				return  fromClassText + textManager.GetText(TextId.TOURNAMENT_MORETHAN)
						+ toClassText + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}
			else if(tournamentInfo.classFrom > 0)
			{
				return  fromClassText + textManager.GetText(TextId.TOURNAMENT_MORETHAN);
			}
			else if(tournamentInfo.classTo > 0)
			{
				return  toClassText + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}

			return textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE);
		}

		// ---------------------------------------------------------------------------
		// コスト制限
		// ---------------------------------------------------------------------------
		public static string GetCostLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// At most one cost bound is shown: a nonzero costFrom wins and costTo is then ignored.
			// With both bounds 0, the no-limit text fills the AverageCost placeholder.
			if(info.costFrom != 0)
			{
				return textManager.GetText(TextId.TOURNAMENT_COST, new Dictionary<TextWildCard, string> { { TextWildCard.AverageCost, info.costFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_MORETHAN) } });
			}
			else if(info.costTo != 0)
			{
				return textManager.GetText(TextId.TOURNAMENT_COST, new Dictionary<TextWildCard, string> { { TextWildCard.AverageCost, info.costTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LESSTHAN) } });
			}
			return textManager.GetText(TextId.TOURNAMENT_COST, new Dictionary<TextWildCard, string> { { TextWildCard.AverageCost, textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE) } });
		}
		
		// ---------------------------------------------------------------------------
		// レジェンド制限
		// ---------------------------------------------------------------------------
		public static string GetLegendLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Checks run in order and the first match wins. legendFrom 25 shows that count alone.
			// A 0 on either side shows the forbidden text. Equal bounds show the exact count.
			// Otherwise a lower bound other than -1 is shown with MORETHAN, then an upper bound
			// other than -1 with LESSTHAN. Both at -1 gives the no-limit text. Example: from 3 and
			// to 5 shows only 3 with MORETHAN; from -1 and to 5 shows 5 with LESSTHAN.
			if(info.legendFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, info.legendFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT);
			}
			
			else if((info.legendFrom == 0) || (info.legendTo == 0))
			{
				return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, textManager.GetText(TextId.TOURNAMENT_LIMIT_FORBIDDEN) } });
			}
			else if(info.legendFrom == info.legendTo)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, info.legendFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT);
			}
			else if(info.legendFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, info.legendFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.TOURNAMENT_MORETHAN);
			}
			else if(info.legendTo != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, info.legendTo.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}

			return textManager.GetText(TextId.TOURNAMENT_LEGEND, new Dictionary<TextWildCard, string> { { TextWildCard.LegendCount, textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE) } });
		}

		// ---------------------------------------------------------------------------
		// オリジナル枠
		// ---------------------------------------------------------------------------
		public static string GetOriginalLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Same decision order as the legend text, applied to originalPlayerFrom,
			// originalPlayerTo and the TOURNAMENT_ORIGINAL template. Example: from 2 and to 2
			// shows 2 with the count suffix and no comparison text; from 0 shows the forbidden
			// text whatever the upper bound is.
			if(info.originalPlayerFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, info.originalPlayerFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT);
			}
			
			else if((info.originalPlayerFrom == 0) || (info.originalPlayerTo == 0))
			{
				return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, textManager.GetText(TextId.TOURNAMENT_LIMIT_FORBIDDEN) } });
			}
			else if(info.originalPlayerFrom == info.originalPlayerTo)
			{
				return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, info.originalPlayerFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT);
			}
			else if(info.originalPlayerFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, info.originalPlayerFrom.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.TOURNAMENT_MORETHAN);
			}
			else if(info.originalPlayerTo != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, info.originalPlayerTo.ToString() } }) +textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.TOURNAMENT_LESSTHAN);
			}

			return textManager.GetText(TextId.TOURNAMENT_ORIGINAL, new Dictionary<TextWildCard, string> { { TextWildCard.originalCount, textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE) } });
		}

		// ---------------------------------------------------------------------------
		// リーグ制限
		// ---------------------------------------------------------------------------
		public static string GetLeagueLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Only the values 1 and 2 name a league; any other value, including 0, appends the
			// no-limit text to the league label.
			if(info.leagueRestriction == 1)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEAGUE) +textManager.GetText(TextId.TOURNAMENT_LEAGUE_NAME_CENTRAL);
			}
			else if(info.leagueRestriction == 2)
			{
				return textManager.GetText(TextId.TOURNAMENT_LEAGUE) +textManager.GetText(TextId.TOURNAMENT_LEAGUE_NAME_PACIFIC);
			}

			return textManager.GetText(TextId.TOURNAMENT_LEAGUE) + textManager.GetText(TextId.TOURNAMENT_LIMIT_PLAYER_NONE);
		}

		// ---------------------------------------------------------------------------
		// 球団制限
		// ---------------------------------------------------------------------------
		public static string GetTeamLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Every branch fills the team name placeholder from teamType. For the count, teamFrom
			// 25, or both bounds other than -1, shows teamFrom with only the count suffix.
			// teamFrom alone adds the OVER condition text. Otherwise teamTo is shown with the
			// UNDER condition text. Example: from 3 and to 10 shows 3 with the count suffix.
			if(info.teamFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_TEAM, new Dictionary<TextWildCard, string> { { TextWildCard.NpbClubTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)info.teamType, TextManager.NpbTeamNameType.MiddleB) }, { TextWildCard.teamCount, info.teamFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)} });
			}
			else if((info.teamFrom != -1) && (info.teamTo != -1))
			{
				return textManager.GetText(TextId.TOURNAMENT_TEAM, new Dictionary<TextWildCard, string> { { TextWildCard.NpbClubTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)info.teamType, TextManager.NpbTeamNameType.MiddleB) }, { TextWildCard.teamCount, info.teamFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)} });
			}
			else if(info.teamFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_TEAM, new Dictionary<TextWildCard, string> { { TextWildCard.NpbClubTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)info.teamType, TextManager.NpbTeamNameType.MiddleB) }, { TextWildCard.teamCount, info.teamFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER)} });
			}

			return textManager.GetText(TextId.TOURNAMENT_TEAM, new Dictionary<TextWildCard, string> { { TextWildCard.NpbClubTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)info.teamType, TextManager.NpbTeamNameType.MiddleB) }, { TextWildCard.teamCount, info.teamTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER)} });
		}

		// ---------------------------------------------------------------------------
		// ベテラン枠
		// ---------------------------------------------------------------------------
		public static string GetOverAgeLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Same count rules as the team text. The age placeholder is filled from overAge in
			// every branch. Example: overAgeFrom -1 and overAgeTo 2 fall through to the last line
			// and show 2 with the UNDER condition text.
			if(info.overAgeFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_OVER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.overAge.ToString() }, { TextWildCard.OldCount, info.overAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if((info.overAgeFrom != -1) && (info.overAgeTo != -1))
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_OVER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.overAge.ToString() }, { TextWildCard.OldCount, info.overAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if(info.overAgeFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_OVER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.overAge.ToString() }, { TextWildCard.OldCount, info.overAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)  + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER)} });
			}

			return textManager.GetText(TextId.TOURNAMENT_OLD_OVER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.overAge.ToString() }, { TextWildCard.OldCount, info.overAgeTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER)} });
		}
		/// <summary>
		/// Mirror of the over-age text using the underAge fields: the age still goes into the
		/// OldAge placeholder, and the count goes into YoungCount.
		/// </summary>
		public static string GetUnderAgeLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			if(info.underAgeFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_UNDER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.underAge.ToString() }, { TextWildCard.YoungCount, info.underAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if((info.underAgeFrom != -1) && (info.underAgeTo != -1))
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_UNDER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.underAge.ToString() }, { TextWildCard.YoungCount, info.underAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if(info.underAgeFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_OLD_UNDER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.underAge.ToString() }, { TextWildCard.YoungCount, info.underAgeFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)  + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER)} });
			}

			return textManager.GetText(TextId.TOURNAMENT_OLD_UNDER, new Dictionary<TextWildCard, string> { { TextWildCard.OldAge, info.underAge.ToString() }, { TextWildCard.YoungCount, info.underAgeTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER)} });
		}


		// ---------------------------------------------------------------------------
		// 外国人枠
		// ---------------------------------------------------------------------------
		public static string GetForeignLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Same count rules as the team text, with only the count placed in the ForeignCount
			// placeholder.
			if(info.foreignFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_FOREIGNER, new Dictionary<TextWildCard, string> { { TextWildCard.ForeignCount, info.foreignFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if((info.foreignFrom != -1) && (info.foreignTo != -1))
			{
				return textManager.GetText(TextId.TOURNAMENT_FOREIGNER, new Dictionary<TextWildCard, string> { { TextWildCard.ForeignCount, info.foreignFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if(info.foreignFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_FOREIGNER, new Dictionary<TextWildCard, string> { { TextWildCard.ForeignCount, info.foreignFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)  + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER)} });
			}

			return textManager.GetText(TextId.TOURNAMENT_FOREIGNER, new Dictionary<TextWildCard, string> { { TextWildCard.ForeignCount, info.foreignTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER)} });
		}

		// ---------------------------------------------------------------------------
		// ノーマル枠
		// ---------------------------------------------------------------------------
		public static string GetNormalLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;
			// Same count rules again, using normalFrom, normalTo and the NormalCount placeholder;
			// for example, from -1 and to 4 shows 4 with the UNDER condition text.
			if(info.normalFrom == 25)
			{
				return textManager.GetText(TextId.TOURNAMENT_NORMAL, new Dictionary<TextWildCard, string> { { TextWildCard.NormalCount, info.normalFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if((info.normalFrom != -1) && (info.normalTo != -1))
			{
				return textManager.GetText(TextId.TOURNAMENT_NORMAL, new Dictionary<TextWildCard, string> { { TextWildCard.NormalCount, info.normalFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) } });
			}
			else if(info.normalFrom != -1)
			{
				return textManager.GetText(TextId.TOURNAMENT_NORMAL, new Dictionary<TextWildCard, string> { { TextWildCard.NormalCount, info.normalFrom.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT)  + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_OVER)} });
			}

			return textManager.GetText(TextId.TOURNAMENT_NORMAL, new Dictionary<TextWildCard, string> { { TextWildCard.NormalCount, info.normalTo.ToString() + textManager.GetText(TextId.TOURNAMENT_LIMIT_COUNT) + textManager.GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_UNDER)} });
		}

		// ---------------------------------------------------------------------------
		// チーム出場数
		// ---------------------------------------------------------------------------
		public static string GetTeamNumberLimitText(ProtocolService.Param.TournamentInfo info)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;

			// The CampEntryFrom placeholder receives teamNumberLimit unchanged; there are no bound
			// checks or fallbacks here.
			return textManager.GetText(TextId.TOURNAMENT_TEAM_COUNT, new Dictionary<TextWildCard, string> { { TextWildCard.CampEntryFrom, info.teamNumberLimit.ToString() } });
		}

		// ---------------------------------------------------------------------------
		// 参加条件ラベルをいい感じに変更する
		// ---------------------------------------------------------------------------
		public static void SetLimitClearText(GameObject root, bool clear)
		{
			var textManager = MonoBehaviourSingleton<TextManager>.Instance;

			// Does nothing when the Label_Propriety child or its UILabel is missing. Otherwise,
			// true selects the SAFE text and false selects the OUT text.
			var attachedObject = root.FindChild("Label_Propriety");
			if(attachedObject != null)
			{
				var attachedLabel = attachedObject.GetComponent<UILabel>();

				if(attachedLabel != null)
				{
					if(clear == true)
					{
						attachedLabel.text = textManager.GetText(TextId.TOURNAMENT_LIMITCHECK_SAFE);
					}
					else
					{
						attachedLabel.text = textManager.GetText(TextId.TOURNAMENT_LIMITCHECK_OUT);
					}
				}
			}
		}

		// ---------------------------------------------------------------------------
		// 球団ボタンの生成
		// ---------------------------------------------------------------------------
		public static bool SetTeamNameComponent(GameObject attachedObject, string attachedObjectName, string name, long id)
		{
			// Returns false and changes nothing when the named child is missing. An existing
			// UITeamName is reused, otherwise one is added, so repeated calls do not stack
			// components. Either way it is set with the current tournament's id, so
			// currentTournamentInfo must be set.
			var attachedButton = attachedObject.FindChild(attachedObjectName);
			if(attachedButton != null)
			{
				var uiTeamName = attachedButton.GetComponent<UITeamName>();
				if(uiTeamName != null)
				{
					uiTeamName.Set(name, id, false, currentTournamentInfo.tournamentId);
				}
				else
				{
					uiTeamName = attachedButton.AddComponent<UITeamName>();
					uiTeamName.Set(name, id, false, currentTournamentInfo.tournamentId);
				}

				return true;
			}

			return false;
		}

		// ---------------------------------------------------------------------------
		// 大会シーンに来た初回のだけ
		// ---------------------------------------------------------------------------
		public static void ShowFirstDescription()
		{
			// The tournament description starts only when the check for that description type
			// returns true.
			if(FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.Tournament) == true)
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.Tournament);
			}
		}

		// ---------------------------------------------------------------------------
		// ヘルプボタンに渡すシーンIDを取得する
		// ---------------------------------------------------------------------------
		public static Define.UnifiedUrl.Id GetHelpButoonSceneId(TournamentHelpType type)
		{
			// Each help type maps to a pair of ids: the WCT member when the static tournamentType
			// is TournamentWCT, and the TOURNAMENT member otherwise. None, and any value not
			// listed, give NONE.
			switch(type)
			{
				case TournamentHelpType.Top:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_TOP_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_TOP_01;
					}

				case TournamentHelpType.Entry:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_TOP_ENTRY_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_TOP_ENTRY_01;
					}

				case TournamentHelpType.Schedule:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_SCHEDULE_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_SCHEDULE_01;
					}

				case TournamentHelpType.Block:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_SCHEDULE_BLOCK_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_SCHEDULE_BLOCK_01;
					}

				case TournamentHelpType.Best16:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_SCHEDULE_FINAL_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_SCHEDULE_FINAL1_01;
					}

				case TournamentHelpType.Final:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_FINAL_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_SCHEDULE_FINAL2_01;
					}

				case TournamentHelpType.Log:
					if(tournamentType == CommonDefine.Transition.TournamentWCT)
					{
						return Define.UnifiedUrl.Id.CAMP_LOG_1;
					}
					else
					{
						return Define.UnifiedUrl.Id.TOURNAMENT_LOG_01;
					}
			}

			return Define.UnifiedUrl.Id.NONE;
		}

		// ---------------------------------------------------------------------------
		// ヘルプボタンにシーンIDをセットする
		// ---------------------------------------------------------------------------
		public static void SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType type)
		{
			// None leaves the help button unchanged, and so does a missing top bar worker;
			// GetHelpButoonSceneId therefore never receives None from here.
			if(type != TournamentHelpType.None)
			{
				var worker = SceneManager.FindWorker<TopBarSceneWorker>();
				if(worker != null)
				{
					worker.HelpButton.SetSceneId(GetHelpButoonSceneId(type));
				}
			}
		}

		// ---------------------------------------------------------------------------
		// ヘルプボタンのシーンIDをクリアする
		// ---------------------------------------------------------------------------
		public static void ClearSceneIdToHelpButton()
		{
			// Also called from OnDestroy; when no top bar worker is found, nothing happens.
			var worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if(worker != null)
			{
				worker.HelpButton.ClearSceneId();
			}
		}
	}

	// ---------------------------------------------------------------------------
	// オーダー編集相当のシーン追加
	// ---------------------------------------------------------------------------
	public partial class TournamentSceneWorker
	{
		public void AddOrganizationScene()
		{
			// The organization scene receives the battle type, the user's team id and the current
			// tournament info. The top panel is then hidden, and the state switch makes Update
			// poll for the new worker so it can subscribe to that worker's termination.
			SceneManager.AddScene(ScenePattern.TeamOrganization, new object[] { CommonDefine.GameBattleType.Tournament_schedule, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, currentTournamentInfo });
			SetActiveTournamentTop(false);
			currentState = State.WaitOrderEditOpen;
		}

		public void OnCloseTeamOrganization(object sender, object args)
		{
			// Runs when the organization worker starts terminating. The top panel is shown again,
			// the handler is removed so it cannot run twice for the same worker, and the reference
			// is cleared for the next opening.
			SetActiveTournamentTop(true);

			TeamOrganizationSceneWorker worker = (TeamOrganizationSceneWorker)sender;
			if (sender != null)
			{
				m_teamOrganizationSceneWorker.onTerminateStart -= OnCloseTeamOrganization;
				m_teamOrganizationSceneWorker = null;
			}
		}

		private void SetActiveTournamentTop(bool active)
		{
			// Acts on whichever panel Start activated for the current tournament type; a null
			// panel is skipped.
			if (tournamentType == CommonDefine.Transition.TournamentWCT)
			{
				if (topWCT != null)
				{
					topWCT.gameObject.SetActive(active);
				}
			}
			else
			{
				if (topTournament != null)
				{
					topTournament.gameObject.SetActive(active);
				}
			}
		}
	}
}
