/*
 * Sends the pennant screen's server requests and folds each response into the worker's shared
 * fields and UI panels. Each method builds a ProtocolService request, fills its parameters, hands
 * it to ProtocolManager and attaches an onReceiveResponse handler that branches on the status
 * code: success updates state or calls back, ERR_NOT_DOUKO_GAME goes to OnReceivedUnknownGame, and
 * other codes show a server error dialog. The team list request sets selectedLeagueId, the own and
 * opposing league lists and Blank_Mode, and later requests read what it leaves in selectedTeamId,
 * selectedLeagueName, pennantTeamList and dataList. The scene info request can be answered from
 * either of two caches instead of the network. Several handlers fetch original player info before
 * they invoke their callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

using System.Linq;
using Zentenix;
using Zentenix.Pennant;
using ErrorCode = AppDefine.ErrorCode;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker,
		ICueReceiver<GameResultCue>,
		ICueReceiver<PennantCue>
	{
		/// <summary>
		/// Fetches the teams of the given pennant and rebuilds teamLogoList and pennantTeamList
		/// from them, with no callback. The selected team is copied from teamInfo before sending,
		/// so the handler can look that team up in the response to find its league.
		/// </summary>
		public void RequestGetPennantTeam(int pennant)
		{
			selectedTeamId = teamInfo.teamId;
			selectedTeamName = teamInfo.teamName;
			headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();	// 選択した自チームの名前

			var request = new  ProtocolService.GetPennantTeam();
			request.request.pennant = pennant;
			// The list is emptied when the request goes out, so code that reads pennantTeamList
			// before the response arrives sees no teams.
			pennantTeamList.Clear();
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetPennantTeam.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
					MenuButton.GetComponent<UIButton>().isEnabled = true;

					teamLogoList.Clear();
					teamLogoList = new Dictionary<long, int>();

					// If a team id appears more than once, the first icon seen is kept and later
					// ones are skipped.
					foreach (var team in res.pennantTeam)
					{
						if (!teamLogoList.ContainsKey(team.teamId))
						{
							teamLogoList.Add(team.teamId, team.teamIcon);
						}
					}

					pennantTeamList.Clear();

					for (int i = 0; i < res.pennantTeam.Count; i++)
					{
						pennantTeamList.Add(new PennantTeamList(res.pennantTeam[i]));
					}

					if (pennantTeamList.Count != 0)
					{
						// If Find matches nothing and the member access throws
						// NullReferenceException, the catch skips every step after the failing
						// one, and fields assigned before it keep their new values.
						try
						{
							long beforeLeagueId = selectedLeagueId;
							selectedLeagueId = pennantTeamList.Find(a => a.teamId == selectedTeamId).leagueId;
							ownLeagueId = pennantTeamList.Find(a => a.teamId == selectedTeamId).leagueId;
							ownLeagueNameId = pennantTeamList.Find(a => a.teamId == selectedTeamId).LeagueNameId;
							// A team is in the own league only when both leagueId and LeagueNameId
							// match the selected team's.
							OwnLeagueList = new List<long>(pennantTeamList.FindAll(x => x.leagueId == ownLeagueId && x.LeagueNameId == ownLeagueNameId).Select(y => y.teamId).ToList());

							// A team counts as opposing only when both fields differ. With own
							// values (1, 10), a team with (1, 20) lands in neither list.
							AgainstLeagueList = new List<long>
								(pennantTeamList.FindAll(x => x.leagueId != ownLeagueId && x.LeagueNameId != ownLeagueNameId).Select(y => y.teamId).ToList());

							// A fresh DataList drops the team scores, player scores and season MVP
							// data cached for the previous league, so they are not shown for the
							// new one.
							if (beforeLeagueId != selectedLeagueId)
							{
								dataList = null;
								dataList = new DataList();
							}

							// Both ids were just set from the same team, so when this line runs
							// the button is enabled.
							ClimaxScheduleButton.isEnabled = selectedLeagueId == ownLeagueId;

							selectedLeagueName = pennantTeamList.Find(a => a.leagueId == selectedLeagueId).leagueName;
							headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();

						}
						catch (NullReferenceException)
						{
						}

						// One team outside a beginner season blanks the screen. A beginner season
						// with one team, or any list of two or more, shows it.
						if (pennantTeamList.Count == 1 && !ApplicationModel.Instance.CheckBegginerSeason(selectedSeason))
						{
							Blank_Mode = true;
						}
						else
						{
							Blank_Mode = false;
						}
					}
					else
					{
						// An empty team list always leaves the screen blanked.
						if (!Blank_Mode)
						{
							Blank_Mode = true;
						}
					}

					headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();
					headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();

					recordSeasonNum = 3;
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
                    OnReceivedUnknownGame();
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_SP_LEAGUE_GAME)
				{
					// This status shows no dialog. It only sets Game_Blank_Mode.
					Game_Blank_Mode = true;
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Same processing as the public overload, with two differences: pennantTeamList is not
		/// cleared when the request is sent, and callers get hooks. onAction runs after a
		/// successful update, and ngAction runs on ERR_NOT_SP_LEAGUE_GAME. Neither runs on
		/// ERR_NOT_DOUKO_GAME or on other errors.
		/// </summary>
		void RequestGetPennantTeam(int pennant, Action<string> onAction, Action ngAction = null)
		{
			selectedTeamId = teamInfo.teamId;
			selectedTeamName = teamInfo.teamName;
			headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();	// 選択した自チームの名前

			var request = new  ProtocolService.GetPennantTeam();
			request.request.pennant = pennant;
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				// responseCode is never reassigned, so onAction receives the value set here.
				var responseCode = string.Empty;
				var res = s.responseObject as  ProtocolService.GetPennantTeam.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
					MenuButton.GetComponent<UIButton>().isEnabled = true;

					teamLogoList.Clear();
					teamLogoList = new Dictionary<long, int>();

					foreach (var team in res.pennantTeam)
					{
						if (!teamLogoList.ContainsKey(team.teamId))
						{
							teamLogoList.Add(team.teamId, team.teamIcon);
						}
					}

					pennantTeamList.Clear();

					for (int i = 0; i < res.pennantTeam.Count; i++)
					{
						pennantTeamList.Add(new PennantTeamList(res.pennantTeam[i]));
					}

					if (pennantTeamList.Count != 0)
					{
						try
						{
							long beforeLeagueId = selectedLeagueId;
							selectedLeagueId = pennantTeamList.Find(a => a.teamId == selectedTeamId).leagueId;
							ownLeagueId = pennantTeamList.Find(a => a.teamId == selectedTeamId).leagueId;
							ownLeagueNameId = pennantTeamList.Find(a => a.teamId == selectedTeamId).LeagueNameId;
							OwnLeagueList = new List<long>(pennantTeamList.FindAll(x => x.leagueId == ownLeagueId && x.LeagueNameId == ownLeagueNameId).Select(y => y.teamId).ToList());
							AgainstLeagueList = new List<long>(pennantTeamList.FindAll(x => x.leagueId != ownLeagueId && x.LeagueNameId != ownLeagueNameId).Select(y => y.teamId).ToList());

							if (beforeLeagueId != selectedLeagueId)
							{
								dataList = null;
								dataList = new DataList();
							}

							ClimaxScheduleButton.isEnabled = selectedLeagueId == ownLeagueId;
							selectedLeagueName = pennantTeamList.Find(a => a.leagueId == selectedLeagueId).leagueName;
							headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();
						}
						catch (NullReferenceException)
						{
						}

						if (pennantTeamList.Count == 1 && !ApplicationModel.Instance.CheckBegginerSeason(selectedSeason))
						{
							Blank_Mode = true;
						}
						else
						{
							Blank_Mode = false;
						}
					}
					else
					{
						// Unlike the public overload, Blank_Mode is set here without first
						// checking its current value.
						Blank_Mode = true;
					}
					headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();
					headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();

					recordSeasonNum = 3;

					if (onAction != null)
					{
						onAction(responseCode);
					}
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_SP_LEAGUE_GAME)
				{
					Game_Blank_Mode = true;

					if (ngAction != null)
					{
						ngAction();
					}
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Requests team rankings for a league and fills the ranking panel and header. In a
		/// beginner season the server is sent gameSeries 0, but the panel and header still get the
		/// caller's gameSeries.
		/// </summary>
		void RequestGetTeamRankData(int pennant, long leagueId, int gameSeries)
		{
			var request = new  ProtocolService.GetTeamRankData();
			request.request.pennant = pennant;
			request.request.leagueId = leagueId;
			if(ApplicationModel.Instance.CheckBegginerSeason(pennant))
			{
				request.request.gameSeries = 0;
			}
			else
			{
				request.request.gameSeries = gameSeries;
			}
		
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetTeamRankData.Response;

				// The success branch is empty on purpose: it falls through to the list rebuild
				// below.
				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
					return;
				}

				// The list is rebuilt and the ranking panel is filled on success and on
				// ERR_NOT_DOUKO_GAME, which runs OnReceivedUnknownGame before this
				// code. Other errors show a dialog and stop here.
				teamRankDataList.Clear();

				for (int i = 0; i < res.teamRankData.Count; i++)
				{
					teamRankDataList.Add(new TeamRankDataList(res.teamRankData[i]));
				}
				// In a beginner season only the rows whose week equals selectedDay are shown, and
				// the header shows the day. Otherwise all rows are shown and the header shows the
				// game series.
				if (ApplicationModel.Instance.CheckBegginerSeason(pennant))
				{
					var targetRankData = new List<TeamRankDataList>();
					targetRankData = teamRankDataList.FindAll(a => a.week == selectedDay);
					var teamRanking = rankingWindowCollection.ranking.GetComponent<TeamRankingValue>();
					// The season counts as the main one when the selected season equals the team's
					// current pennantCnt.
					var isMainSeason = selectedSeason == ApplicationModel.Instance.teamInfo.pennantCnt;
					teamRanking.SetData(targetRankData, targetRankData.Count, gameSeries, true, true, isMainSeason);
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
				}
				else
				{
					var teamRanking = rankingWindowCollection.ranking.GetComponent<TeamRankingValue>();
					var isMainSeason = selectedSeason == ApplicationModel.Instance.teamInfo.pennantCnt;
					teamRanking.SetData(teamRankDataList, teamRankDataList.Count, gameSeries, false, true, isMainSeason);
					OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeries.ToString());
				}
			};
		}

		/// <summary>
		/// Requests head-to-head results. A day of 0 or more replaces the series with DayGame and
		/// sends the day, while the default of -1 keeps the given series. The panels still receive
		/// the caller's gameSeries.
		/// </summary>
		void RequestGetConfrontationResult(System.Action<GetConfrontationResults.Response> onAction, int pennantSeason, long leagueId, int gameSeries, int day = -1)
		{
			var request = new  ProtocolService.GetConfrontationResults();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			request.request.gameSeries = gameSeries;
			if (day >= 0) {
				request.request.gameSeries = (ushort)PennantLengueType.DayGame;
				request.request.day = day;
			}
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetConfrontationResults.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					// The result is drawn into the match result or the rank movement panel,
					// depending on the current scene type. Other scene types only get the
					// callback.
					switch (PSceneType)
					{
						case PennantSceneType.MatchResult:
							var isMainSeason = selectedSeason == ApplicationModel.Instance.teamInfo.pennantCnt;
							matchResult.SetData(res.confResultList, gameSeries, isMainSeason);
							break;
						case PennantSceneType.RankMovement:
							var isMainSeasonInTab12 = selectedSeason == ApplicationModel.Instance.teamInfo.pennantCnt;
							movementRanking.SetMovement(res.confResultList, gameSeries, isMainSeasonInTab12);
							break;
					}

					onAction.Call(res);
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Requests team stats for one type and split. On success it caches them in
		/// dataList.TeamScoreDataList at [type, split], redraws teamScore with the current info
		/// type, and then calls onAction if one was given.
		/// </summary>
		void RequestGetTeamResult(System.Action<GetTeamResult.Response> onAction, int pennantSeason, long leagueId, int gameSeries, int type, int split, int day = -1)
		{
			var request = new  ProtocolService.GetTeamResult();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			request.request.gameSeries = gameSeries;
			request.request.type = type;
			request.request.split = split;
			if (day >= 0) {
				request.request.gameSeries = (ushort)PennantLengueType.DayGame;
				request.request.day = day;
			}
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetTeamResult.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					// The cache slot is replaced, not merged, so a repeat call for the same type
					// and split overwrites the earlier data.
					dataList.TeamScoreDataList[type, split] = new TeamMatchData();
					dataList.TeamScoreDataList[type, split].ctRank = res.ctRank;
					dataList.TeamScoreDataList[type, split].teamResultList = res.teamResultList;
					teamScore.SetData(res.teamResultList, (InfoType)(selectedInfoType), false);

					if (onAction != null)
					{
						onAction(res);
					}
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Requests player stats for a team. It caches them in dataList.PlayerScoreDataList at
		/// [type, split], and day works as in the head-to-head request.
		/// </summary>
		void RequestGetPlayerResult(Action<GetPlayerResult.Response> onAction, int pennantSeason, long teamId, int gameSeries, int type, int split, int day = -1)
		{
			var request = new  ProtocolService.GetPlayerResult();
			request.request.season = pennantSeason;
			request.request.teamId = teamId;
			request.request.gameSeries = gameSeries;
			request.request.type = type;
			request.request.split = split;
			if (day >= 0) {
				request.request.gameSeries = (ushort)PennantLengueType.DayGame;
				request.request.day = day;
			}
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetPlayerResult.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					dataList.PlayerScoreDataList[type, split] = new PlayerScoreData()
					{
						playerResultList = res.playerResultList
					};

					//プロテクトＩＤがあるみたいなので、最新情報取得リクエスト['GetOriginalPlayerInfo']を追加

					//プロテクトＩＤを重複をしないように集める
					var protectedPlayerIds = res.playerResultList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
					// When any row carries an original player id, onAction is held back until
					// GetOriginalPlayerInfo answers. All those ids are sent with selectedTeamId,
					// not with the teamId argument.
					if(!protectedPlayerIds.IsNullOrEmpty())
					{
						//原版プレイヤ情報取得
						ProtocolCommon.GetOriginalPlayerInfo(protectedPlayerIds, selectedTeamId, delegate(GetOriginalPlayerInfo.Response response){
							onAction.Call(res);
						});
					}
					else
					{
						onAction.Call(res);
					}
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// onAction gets the response on success; errors are handled here.
		/// </summary>
		void RequestGetExcellentPlayer(System.Action<GetExcellentPlayer.Response> onAction, int pennantSeason, long leagueId, int limitRank = 3, int type = -1)
		{
			// The defaults of limitRank 3 and titleType -1 are sent to the server unchanged.
			int titleType = type;
			var request = new  ProtocolService.GetExcellentPlayer();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			request.request.titleType = titleType;
			request.request.limitRank = limitRank;
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetExcellentPlayer.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					onAction.Call(res);
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Passes a successful daily MVP response straight to onAction, with no caching.
		/// </summary>
		void RequestGetDailyMvpPlayer(Action<GetDailyMvpPlayer.Response> onAction, int pennantSeason, long leagueId)
		{
			var request = new  ProtocolService.GetDailyMvpPlayer();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetDailyMvpPlayer.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					onAction.Call(res);
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Sends the same request as RequestGetExcellentPlayer(onAction, season, leagueId, 1, -1).
		/// </summary>
		void RequestGetTitlePlayer(Action<GetExcellentPlayer.Response> onAction, int pennantSeason, long leagueId)
		{
			var request = new  ProtocolService.GetExcellentPlayer();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			request.request.limitRank = 1;
			request.request.titleType = -1;
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetExcellentPlayer.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					onAction.Call(res);
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Requests the season MVP, builds dataList.seasonMvpData.seasonReceiver from it, then
		/// calls onAction and draws the MVP panel. The league name is looked up in pennantTeamList,
		/// so the team list for this league must already be loaded.
		/// </summary>
		void RequestGetSeasonMvpPlayer(Action<GetSeasonMvpPlayer.Response> onAction, int pennantSeason, long leagueId)
		{
			var request = new  ProtocolService.GetSeasonMvpPlayer();
			request.request.season = pennantSeason;
			request.request.leagueId = leagueId;
			ProtocolManager.Request(request);
			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetSeasonMvpPlayer.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					// MVPシーズン複合
					dataList.seasonMvpData.seasonReceiver = new MvpScore.SeasonReceiver();
					dataList.seasonMvpData.seasonReceiver.selectedSeason = pennantSeason;
					dataList.seasonMvpData.seasonReceiver.leagueName = pennantTeamList.Find(a => a.leagueId == leagueId).leagueName;

					// The fielder is used only when its result count equals the fielder slot
					// count. Otherwise the pitcher is used under the pitcher rule. If neither
					// matches, player and type keep the defaults of a new SeasonReceiver.
					if (res.fielder != null && res.fielder.results.Count == (int)MvpScore.SlotCount.Fielder)
					{
						dataList.seasonMvpData.seasonReceiver.player = res.fielder;
						dataList.seasonMvpData.seasonReceiver.type = PlayerScoreType.Fielder;
					}
					else if (res.pitcher != null && res.pitcher.results.Count == (int)MvpScore.SlotCount.Pitcher)
					{
						dataList.seasonMvpData.seasonReceiver.player = res.pitcher;
						dataList.seasonMvpData.seasonReceiver.type = PlayerScoreType.Pitcher;
					}

					//プロテクトＩＤがあるみたいなので、最新情報取得リクエスト['GetOriginalPlayerInfo']を追加
					//プロテクトＩＤを重複をしないように集める
					List<long> protectedPlayerIds = new List<long>();
					long protectedTeamId = 0;
					// Both players may add an id, but only one team id is sent. When both have
					// one, the pitcher's team wins because it is assigned last.
					if (res.fielder != null && res.fielder.originalPlayerId > 0)
					{
						protectedPlayerIds.Add(res.fielder.originalPlayerId);
						protectedTeamId = res.fielder.teamId;
					}
					if (res.pitcher != null && res.pitcher.originalPlayerId > 0)
					{
						protectedPlayerIds.Add(res.pitcher.originalPlayerId);
						protectedTeamId = res.pitcher.teamId;
					}
					if (!protectedPlayerIds.IsNullOrEmpty())
					{
						//原版プレイヤ情報取得
						ProtocolCommon.GetOriginalPlayerInfo(protectedPlayerIds, protectedTeamId, delegate(GetOriginalPlayerInfo.Response response)
						{
							onAction.Call(res);
							mvpScore.SetSeasonMvp(dataList.seasonMvpData.seasonReceiver);
						});
					}
					else
					{
						onAction.Call(res);
						mvpScore.SetSeasonMvp(dataList.seasonMvpData.seasonReceiver);
					}

				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
		}

		/// <summary>
		/// Loads the scene data for one game. A teamId below zero means the selected team. The
		/// response handler is attached before any dispatch, because a cache hit calls it at once
		/// through ReceiveResponse instead of going to the network.
		/// </summary>
		void RequestGetBaseballSceneInfo(long gameId, System.Action<GetBaseballSceneInfo.Response> onAction = null, long teamId = -1)
		{
			var request = new  ProtocolService.GetBaseballSceneInfo();
			request.request.gameId = gameId;
			request.request.teamId = teamId < 0 ? selectedTeamId : teamId;

			request.onReceiveResponse += delegate(ProtocolServiceBase s)
			{
				var res = s.responseObject as  ProtocolService.GetBaseballSceneInfo.Response;

				if (res.status == (uint)ErrorCode.ERR_COMMON_SUCCESS)
				{
					// On a cache hit the key is already present, so the Add is skipped and nothing
					// is stored twice. A network result is stored in both caches so either worker
					// can reuse it.
					if(!cacheCollection.BaseballSceneCache.ContainsKey(gameId))
					{
						cacheCollection.BaseballSceneCache.Add(gameId, res);
					}

					if(!ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
					{
						ScoreBoardWorker.cacheCollection.BaseballSceneCache.Add(gameId, res);
					}

					var protectedPlayerIds = new List<long>();
					var protectedTeamIds = new List<long>();

					//プロテクトＩＤがあるみたいなので、最新情報取得リクエスト['GetOriginalPlayerInfo']を追加

					// プロテクトＩＤを重複をしないように集める
					var homeplayerIds = res.homePlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
					var visitorplayerIds = res.visitorPlayerList.Where(i => i.originalPlayerId > 0).Select(i => i.originalPlayerId).ToList();
					var teamIds = new List<long>();

					// teamIds runs parallel to protectedPlayerIds: one entry per id, home entries
					// first, then visitor. With two home ids and one visitor id, the lists are
					// [h1, h2, v1] and [home, home, visitor]. The team ids come from the worker's
					// homeTeamId and visitorTeamId fields.
					for (int i = 0; i < homeplayerIds.Count; i++)
					{
						teamIds.Add(homeTeamId);
					}
					for (int i = 0; i < visitorplayerIds.Count; i++)
					{
						teamIds.Add(visitorTeamId);
					}

					protectedPlayerIds.AddRange(homeplayerIds);
					protectedPlayerIds.AddRange(visitorplayerIds);

					if(!protectedPlayerIds.IsNullOrEmpty())
					{
						//原版プレイヤ情報取得
						ProtocolCommon.GetOriginalPlayerInfo(protectedPlayerIds, teamIds, delegate(GetOriginalPlayerInfo.Response response){
							onAction.Call(res);
						});
					}
					else
					{
						onAction.Call(res);
					}
				}
				else if (res.status == (uint)ErrorCode.ERR_NOT_DOUKO_GAME)
				{
					OnReceivedUnknownGame();
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError(res.status);
				}
			};
			// The worker's own cache is checked before the score board's, and the network is used
			// only when both miss.
			if(cacheCollection.BaseballSceneCache.ContainsKey(gameId))
			{
				request.responseObject = cacheCollection.BaseballSceneCache[gameId];
				request.ReceiveResponse();
			}
			else if(ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
			{
				request.responseObject = ScoreBoardWorker.cacheCollection.BaseballSceneCache[gameId];
				request.ReceiveResponse();
			}
			else
			{
				ProtocolManager.Request(request);
			}

			// On a transport error the game is evicted from both caches, so the next call goes
			// back to the server. onAction then gets a new response whose sceneData is null, which
			// is how callers can tell a failure apart.
			request.onReceiveResponseError += delegate(ProtocolServiceBase s)
			{
				if (cacheCollection.BaseballSceneCache.ContainsKey(gameId))
				{
					cacheCollection.BaseballSceneCache.Remove(gameId);
				}
				if (ScoreBoardWorker.cacheCollection.BaseballSceneCache.ContainsKey(gameId))
				{
					ScoreBoardWorker.cacheCollection.BaseballSceneCache.Remove(gameId);
				}
				var errRes = new GetBaseballSceneInfo.Response();
				errRes.sceneData = null;
				if (onAction != null)
				{
					onAction(errRes);
				}
			};
		}

		/// <summary>
		/// Rebuilds gameResultList with only the results for selectedDay. The response list is
		/// sorted in place first, so the kept rows follow SortResult order. The rankings are then
		/// passed on together with the filtered list.
		/// </summary>
		void SetGameResultListDataNew(GetScResultPennant.Response res){

			gameResultList.Clear();
			res.gameResults.Sort((a, b) => SortResult(a, b));

			for (int i = 0; i < res.gameResults.Count; i++)
			{
				if(res.gameResults[i].day == selectedDay)
				{
					gameResultList.Add(new GameResultList(res.gameResults[i], selectedTeamId));
				}
			}
			AddGameResultListDataNew(gameResultList, res.pennantRankingList, null);
		}
	}
}
