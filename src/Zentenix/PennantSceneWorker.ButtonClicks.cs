/*
 * Handles every button click in the pennant scene through one method that reads the clicked
 * button's name from UIButton.current, plays a sound effect, then branches on that name. Most
 * buttons change a few view fields, switch the scene type and call RequestID, or hand off to a
 * scoreboard, tournament or 3D-replay method. The Decide button is the core path: it reads the
 * drumroll columns, stores them in the shared selection fields (season, day, series, league,
 * team), and then re-requests the current scene. Any change in selection drops the cached DataList
 * or clears cacheCollection, so the next request fetches fresh data. The Team, Date, Category and
 * Sort change buttons must run before Decide, because Decide reads the DrumDataType they set.
 */
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Pennant;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiver<GameResultCue>, ICueReceiverBase, ICueReceiver<PennantCue>
	{
		/// <summary>
		/// Every branch matches on the clicked object's name, so UIButton.current must be the
		/// button being clicked. A button whose name matches no case only gets the sound effect.
		/// Renaming a button in the scene therefore disconnects it without any error.
		/// </summary>
		public void OnClickButton()
		{
			// The sound plays before the dispatch and only when a SeHandler instance exists. The
			// four main/return/close names get clip 1. Every other name gets clip 0, including
			// names that no case below handles.
			if (SeHandler.Instance != null)
			{
				if (UIButton.current.name == "Button_main" || UIButton.current.name == "Button_Return" || 
				    UIButton.current.name == "Button_Return_CT" || UIButton.current.name == "Button_Close")
				{
					SeHandler.Instance.Play(1);
				}
				else
				{
					SeHandler.Instance.Play(0);
				}
			}
			switch (UIButton.current.name)
			{
			// Both tweens run on the scoreboard button, in this order: first FadeOut, then
			// ScoreBoardOpen, after the board has been opened.
			case "Button_ScoreBoard":
				OpenScoreBoardMethod();
				PlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.FadeOut);
				PlayTweenAnimation(scoreBoardCollection.ScoreBoardButton, PennantSceneAnimationType.ScoreBoardOpen);
				break;
			// Both return-button names share the same handler, and both also got clip 1 above.
			case "Button_Return":
			case "Button_Return_CT":
				OnClickReturnButton();
				break;
			case "Button_Next":
				ShowNextScoreBoard(false);
				break;
			// Decide applies whatever the drumroll is showing, read according to DrumDataType.
			// DrumrollCancelButton(true) runs first for every type. Category and Sort have no
			// branch here, so for them Decide does nothing more than that call.
			case "Button_Decide":
			{
				DrumrollCancelButton(true);
				switch (DrumDataType)
				{
				case DrumrollDataType.Team:
				{
					// The no-game caption is shown exactly when Game_Blank_Mode is set.
					if (Game_Blank_Mode)
					{
						NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, true);
					}
					else
					{
						NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
					}
					// Only these scene states read the team from the second drum column: Schedule
					// outside the climax game-list and tournament views, and PlayerResult. The
					// ranking-style scenes in the else-if take the player's own team from
					// teamInfo. Any other state leaves selectedTeamId as it was.
					if ((PSceneType == PennantSceneType.Schedule && DateShowType != CurrentDateShowType.CTGameList
						&& DateShowType != CurrentDateShowType.CTournament) || PSceneType == PennantSceneType.PlayerResult)
					{
						UIDrumrollElement selectedElement = drumWindow.GetSelectedElement(UIDrumrollWindow.Pos2nd);
						// A different team makes all fetched data stale, so a fresh DataList
						// replaces the old one and the cache is emptied. For example, if
						// selectedTeamId is 4 and the drum shows 7, the data is cleared. If the
						// drum shows 4, the data is kept.
						if (selectedTeamId != selectedElement.id)
						{
							dataList = null;
							dataList = new PennantSceneWorker.DataList();
							cacheCollection.ClearCache();
						}
						selectedTeamId = selectedElement.id;
						selectedTeamName = selectedElement.label;
						// The header label keeps the selected id as a string in its UIElementID.
						headerCollection.teamNameLabel.GetComponent<UIElementID>().ID = selectedTeamId.ToString();
					}
					else if (PSceneType == PennantSceneType.Ranking || PSceneType == PennantSceneType.MatchResult
						|| PSceneType == PennantSceneType.RankMovement || PSceneType == PennantSceneType.MvpResult
						|| PSceneType == PennantSceneType.TeamResult)
					{
						selectedTeamId = teamInfo.teamId;
						selectedTeamName = teamInfo.teamName;
					}
					// The league always comes from the first drum column, whatever the scene type.
					// A change of league discards data in the same way as a change of team.
					UIDrumrollElement selectedElement2 = drumWindow.GetSelectedElement(UIDrumrollWindow.Pos1st);
					if (selectedLeagueId != selectedElement2.id)
					{
						dataList = null;
						dataList = new PennantSceneWorker.DataList();
						cacheCollection.ClearCache();
					}
					selectedLeagueId = selectedElement2.id;
					// The climax schedule button is enabled only while the player's own league is
					// selected.
					ClimaxScheduleButton.isEnabled = (selectedLeagueId == ownLeagueId);
					selectedLeagueName = selectedElement2.label;
					headerCollection.leagueNameLabel.GetComponent<UIElementID>().ID = selectedLeagueId.ToString();
					// Once the ids are stored, the current scene is requested again. In the
					// branches below, CheckBegginerSeason(selectedSeason) decides the last header
					// field: it shows selectedDay when the check is true and gameSeriesId when it
					// is false.
					switch (PSceneType)
					{
					case PennantSceneType.Schedule:
						// Schedule only calls ChangeRequest with the stored season and day; this
						// branch does not refresh the header.
						ChangeRequest(selectedSeason, selectedDay);
						break;
					case PennantSceneType.Ranking:
						// Both branches make the same RequestGetTeamRankData call; only the
						// header's last field differs.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							RequestGetTeamRankData(selectedSeason, selectedLeagueId, gameSeriesId);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
						}
						else
						{
							RequestGetTeamRankData(selectedSeason, selectedLeagueId, gameSeriesId);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
						}
						// The league header is grayed only when selectedDay is 3. Every other day
						// ungrays it.
						if (selectedDay != 3)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
						}
						break;
					case PennantSceneType.MatchResult:
					{
						// When CheckBegginerSeason is true, the request passes a fixed series
						// argument of 2 together with selectedDay. Otherwise it passes
						// gameSeriesId and -1 in place of the day.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							RequestGetConfrontationResult(delegate(GetConfrontationResults.Response response)
							{
							}, selectedSeason, selectedLeagueId, 2, selectedDay);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
						}
						else
						{
							RequestGetConfrontationResult(delegate(GetConfrontationResults.Response response)
							{
							}, selectedSeason, selectedLeagueId, gameSeriesId, -1);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
						}
						if (selectedDay != 3)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
						}
						break;
					}
					// RankMovement sends the same confrontation request, with the same arguments,
					// as MatchResult.
					case PennantSceneType.RankMovement:
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							RequestGetConfrontationResult(delegate(GetConfrontationResults.Response response)
							{
							}, selectedSeason, selectedLeagueId, 2, selectedDay);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
						}
						else
						{
							RequestGetConfrontationResult(delegate(GetConfrontationResults.Response response)
							{
							}, selectedSeason, selectedLeagueId, gameSeriesId, -1);
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
						}
						if (selectedDay != 3)
						{
							headerCollection.headerLeagueGrayWindow.SetActive(false);
						}
						else
						{
							headerCollection.headerLeagueGrayWindow.SetActive(true);
						}
						break;
					// TeamResult updates the header before sending the request and also passes the
					// current info type and split. The day argument is selectedDay when
					// CheckBegginerSeason is true and -1 otherwise.
					case PennantSceneType.TeamResult:
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
							RequestGetTeamResult(delegate(GetTeamResult.Response response)
							{
							}, selectedSeason, selectedLeagueId, 2, selectedInfoType, selectedInfoSplit, selectedDay);
						}
						else
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
							RequestGetTeamResult(delegate(GetTeamResult.Response response)
							{
							}, selectedSeason, selectedLeagueId, gameSeriesId, selectedInfoType, selectedInfoSplit, -1);
						}
						break;
					case PennantSceneType.PlayerResult:
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
							// The callback reads selectedInfoType and selectedTeamId at the moment
							// the response arrives, not when the request was sent. Both branches
							// pass gameSeriesId; they differ only in the last argument.
							RequestGetPlayerResult(delegate(GetPlayerResult.Response response)
							{
								playerScore.SetData(response.playerResultList, (InfoType)selectedInfoType, selectedTeamId, teamLogoList, false, -1, false, false);
							}, selectedSeason, selectedTeamId, gameSeriesId, selectedInfoType, selectedInfoSplit, selectedDay);
						}
						else
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
							RequestGetPlayerResult(delegate(GetPlayerResult.Response response)
							{
								playerScore.SetData(response.playerResultList, (InfoType)selectedInfoType, selectedTeamId, teamLogoList, false, -1, false, false);
							}, selectedSeason, selectedTeamId, gameSeriesId, selectedInfoType, selectedInfoSplit, -1);
						}
						break;
					case PennantSceneType.ExcellentResult:
						// Both branches make the same GetExcellentScore(-1, …) call; only the
						// header label differs.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
							GetExcellentScore(-1, delegate(GetExcellentPlayer.Response response)
							{
							});
						}
						else
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
							GetExcellentScore(-1, delegate(GetExcellentPlayer.Response response)
							{
							});
						}
						break;
					case PennantSceneType.MvpResult:
					{
						// When CheckBegginerSeason is true, only the header changes and nothing is
						// requested. Otherwise MvpInfoType is set to Daily before SetData, and the
						// switch then reads it back to choose which MVP list to request.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
						{
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
						}
						else
						{
							mvpScore.MvpInfoType = MvpInfoType.Daily;
							mvpScore.SetData(selectedSeason, teamLogoList);
							switch (mvpScore.MvpInfoType)
							{
							case MvpInfoType.Daily:
								GetDailyMvpScore(delegate(GetDailyMvpPlayer.Response response)
								{
								});
								break;
							case MvpInfoType.Title:
								GetTitleMvpScore(selectedSeason, selectedLeagueId, delegate(GetExcellentPlayer.Response response)
								{
								});
								break;
							case MvpInfoType.Season:
								RequestGetSeasonMvpPlayer(delegate(GetSeasonMvpPlayer.Response response)
								{
								}, selectedSeason, selectedLeagueId);
								break;
							}
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
						}
						break;
					}
					}
					break;
				}
				// For a date pick, the first column gives the season and the second gives the day
				// or series. ExcellentResult and MvpResult do not read the second column, so
				// selectedID stays 0 for them. The header is first reset to enabled and ungrayed,
				// and each scene branch then grays it again where needed.
				case DrumrollDataType.Date:
				{
					int id = (int)drumWindow.GetSelectedID(UIDrumrollWindow.Pos1st);
					int selectedID = 0;
					if (PSceneType != PennantSceneType.ExcellentResult && PSceneType != PennantSceneType.MvpResult)
					{
						selectedID = (int)drumWindow.GetSelectedID(UIDrumrollWindow.Pos2nd);
					}
					headerCollection.teamChangeButton.isEnabled = true;
					headerCollection.headerTeamGrayWindow.SetActive(false);
					headerCollection.headerLeagueGrayWindow.SetActive(false);

					NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
					// In Blank_Mode, picking the season already selected only stores the pick and
					// calls ShiftBlankMode. No request is sent in that case.
					if (Blank_Mode && id == selectedSeason)
					{
						selectedSeason = id;
						selectedDay = selectedID;
						headerCollection.seasonLabel.GetComponent<UIElementID>().ID = selectedSeason.ToString();
						headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
						ShiftBlankMode();
						OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
					}
					else
					{
						if (Game_Blank_Mode)
						{
							NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, true);
						}
						else
						{
							NGUITools.SetActive(scheduleWindowCollection.NoGameCaption, false);
						}
						// When CheckBegginerSeason(id) is true, a non-zero day that differs from
						// the current one discards the data. For example, with selectedDay 2, a
						// drum value of 5 clears it and a drum value of 0 keeps it.
						if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(id)
							&& selectedID != 0 && selectedID != selectedDay)
						{
							dataList = null;
							dataList = new PennantSceneWorker.DataList();
							cacheCollection.ClearCache();
						}
						switch (PSceneType)
						{
						// Schedule compares the pick against selectedDay before overwriting it, so
						// the cache is cleared on any change of day or season. A new season
						// reloads the teams through CoRequestGetPennantTeam(true) with an empty
						// DataList. The same season uses ChangeRequest.
						case PennantSceneType.Schedule:
						{
							if (selectedDay != selectedID || selectedSeason != id)
							{
								cacheCollection.ClearCache();
							}
							if (DateShowType == CurrentDateShowType.CTGameList)
							{
								// Leaving the climax game list fades its return button out.
								CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeOut);
							}
							selectedDay = selectedID;
							if (selectedSeason != id)
							{
								selectedSeason = id;
								headerCollection.seasonLabel.GetComponent<UIElementID>().ID = selectedSeason.ToString();
								headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
								StartCoroutine(CoRequestGetPennantTeam(true));
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
							}
							else
							{
								selectedSeason = id;
								headerCollection.seasonLabel.GetComponent<UIElementID>().ID = selectedSeason.ToString();
								headerCollection.pennantLabel.GetComponent<UIElementID>().ID = selectedDay.ToString();
								ChangeRequest(selectedSeason, selectedDay);
							}
							OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
							break;
						}
						// For Ranking, the second column goes into selectedDay or into
						// gameSeriesId, never both, depending on CheckBegginerSeason. A new season
						// reloads the teams. The same season re-requests the ranking directly and
						// grays the team header. A series of 1 also grays the league header and
						// disables team change.
						case PennantSceneType.Ranking:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								selectedSeason = id;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								headerCollection.headerTeamGrayWindow.SetActive(true);
								if (gameSeriesId == 1)
								{
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
								}
								RequestGetTeamRankData(selectedSeason, selectedLeagueId, gameSeriesId);
							}
							// Whichever path ran, leaving for the ranking view destroys the
							// match-result and rank-movement contents.
							matchResult.ContentsDestroy();
							movementRanking.ContensDestroy();
							break;
						// MatchResult always grays the team header. When CheckBegginerSeason is
						// true it also grays the league header and disables team change. Otherwise
						// gameSeriesId 1 grays the league header and any other value ungrays it. A
						// new season reloads with true; the same season reloads with false.
						case PennantSceneType.MatchResult:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								headerCollection.headerTeamGrayWindow.SetActive(true);
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									else
									{
										headerCollection.headerLeagueGrayWindow.SetActive(false);
										headerCollection.teamChangeButton.isEnabled = true;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								selectedSeason = id;
								headerCollection.headerTeamGrayWindow.SetActive(true);
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									else
									{
										headerCollection.headerLeagueGrayWindow.SetActive(false);
										headerCollection.teamChangeButton.isEnabled = true;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(false));
							}
							// The rank-movement contents are destroyed after the MatchResult
							// branch, whichever path it took.
							movementRanking.ContensDestroy();
							break;
						// RankMovement follows the same steps as MatchResult, except that
						// afterwards it destroys the match-result contents.
						case PennantSceneType.RankMovement:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								headerCollection.headerTeamGrayWindow.SetActive(true);
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									else
									{
										headerCollection.headerLeagueGrayWindow.SetActive(false);
										headerCollection.teamChangeButton.isEnabled = true;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								selectedSeason = id;
								headerCollection.headerTeamGrayWindow.SetActive(true);
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									else
									{
										headerCollection.headerLeagueGrayWindow.SetActive(false);
										headerCollection.teamChangeButton.isEnabled = true;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(false));
							}
							matchResult.ContentsDestroy();
							break;
						// TeamResult has no ungray branch for the league header, because the reset
						// at the top of the Date branch has already cleared it. A new season
						// reloads the teams through the coroutine.
						case PennantSceneType.TeamResult:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								// The series is compared before gameSeriesId is overwritten below,
								// so changing it discards the data. For example, with gameSeriesId
								// 0 and a drum value of 1, a fresh DataList is created. This
								// comparison runs even when CheckBegginerSeason sends the value to
								// selectedDay instead.
								if (gameSeriesId != selectedID)
								{
									dataList = null;
									dataList = new PennantSceneWorker.DataList();
								}
								selectedSeason = id;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									if (gameSeriesId == 1)
									{
										headerCollection.headerLeagueGrayWindow.SetActive(true);
										headerCollection.teamChangeButton.isEnabled = false;
									}
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								// The same season redraws through ChangeTeamResult(-1, -1) instead
								// of running the full team reload.
								ChangeTeamResult(-1, -1);
							}
							// The team header ends up grayed on every TeamResult path.
							headerCollection.headerTeamGrayWindow.SetActive(true);
							break;
						// PlayerResult mirrors TeamResult but does not touch any gray window, so
						// the header stays in the reset state. The same season redraws through
						// ChangePlayerResult(-1, -1, -1).
						case PennantSceneType.PlayerResult:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								if (gameSeriesId != selectedID)
								{
									dataList = null;
									dataList = new PennantSceneWorker.DataList();
								}
								selectedSeason = id;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									selectedDay = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									gameSeriesId = selectedID;
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
								ChangePlayerResult(-1, -1, -1);
							}
							break;
						case PennantSceneType.ExcellentResult:
						{
							// isNewData records whether dataList was replaced. Since selectedID is
							// 0 in this scene, any non-zero gameSeriesId counts as a change. For
							// example, gameSeriesId 1 resets the data. Neither branch assigns the
							// day or the series, so the header shows their previous values.
							bool isNewData = false;
							if (selectedSeason != id)
							{
								selectedSeason = id;
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								isNewData = true;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
							}
							else
							{
								if (gameSeriesId != selectedID)
								{
									dataList = null;
									dataList = new PennantSceneWorker.DataList();
									isNewData = true;
								}
								selectedSeason = id;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
							}
							headerCollection.headerTeamGrayWindow.SetActive(true);
							headerCollection.headerPennantGrayWindow.SetActive(true);
							if (gameSeriesId == 1)
							{
								headerCollection.headerLeagueGrayWindow.SetActive(true);
								headerCollection.teamChangeButton.isEnabled = false;
							}
							// New data copies the current excellentScore info type into the fresh
							// list before the team reload starts. Unchanged data just redraws with
							// that info type.
							if (isNewData)
							{
								dataList.ExcellentScoreDataList.infoType = excellentScore.infoType;
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							else
							{
								ChangeExcellentScore((int)excellentScore.infoType, -1, -1);
							}
							break;
						}
						// MvpResult replaces dataList in the same way as ExcellentResult. However,
						// the header graying and the team reload happen only when
						// CheckBegginerSeason is false; when it is true, only the header label is
						// updated.
						case PennantSceneType.MvpResult:
							if (selectedSeason != id)
							{
								selectedSeason = id;
								dataList = null;
								dataList = new PennantSceneWorker.DataList();
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
							}
							else
							{
								if (gameSeriesId != selectedID)
								{
									dataList = null;
									dataList = new PennantSceneWorker.DataList();
								}
								selectedSeason = id;
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), selectedDay.ToString());
								}
								else
								{
									OnShowHeaderLabel(selectedLeagueName, selectedTeamName, selectedSeason.ToString(), gameSeriesId.ToString());
								}
							}
							if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
							{
								headerCollection.headerTeamGrayWindow.SetActive(true);
								headerCollection.headerPennantGrayWindow.SetActive(true);
								if (gameSeriesId == 1)
								{
									headerCollection.headerLeagueGrayWindow.SetActive(true);
									headerCollection.teamChangeButton.isEnabled = false;
								}
								StartCoroutine(CoRequestGetPennantTeam(true));
							}
							break;
						}
					}
					break;
				}
				}
				break;
			}
			// The four change buttons only record which kind of drumroll is open; Decide reads
			// this value later.
			case "Button_Team_Change":
				DrumDataType = DrumrollDataType.Team;
				break;
			case "Button_Date_Change":
				DrumDataType = DrumrollDataType.Date;
				break;
			case "Button_Category":
				DrumDataType = DrumrollDataType.Category;
				break;
			case "Button_Sort":
				DrumDataType = DrumrollDataType.Sort;
				break;
			case "Button_Today":
			{
				// Today jumps to teamInfo's current season and day. The data is discarded only
				// when the season differs, and the case exits early when both season and day
				// already match.
				if (teamInfo.pennantCnt != selectedSeason)
				{
					dataList = null;
					dataList = new PennantSceneWorker.DataList();
				}
				bool isTeam = selectedSeason != teamInfo.pennantCnt;
				bool isDay = selectedDay != teamInfo.pennantDay;
				if (!isTeam && !isDay)
				{
					break;
				}
				selectedSeason = teamInfo.pennantCnt;
				selectedDay = teamInfo.pennantDay;
				// The series is derived from the day. For example, with pennantCnt 5, pennantDay 3
				// and a selection of 4/2, isTeam is true, the data is reset, gameSeriesId becomes
				// 1, and RequestID receives true.
				if (selectedDay == 3)
				{
					gameSeriesId = 1;
				}
				else
				{
					gameSeriesId = 0;
				}
				FadeOutCurrentDateWindow(DateShowType);
				RequestID(PSceneType, isTeam);
				break;
			}
			case "Button_Record_Home":
				break;
			case "Button_Record_Visitor":
				break;
			// All ten process and result buttons do the same thing: they switch to the climax
			// game-list view, fade the headline out, fade the return button in and show the
			// scoreboard buttons.
			case "Button_Process_1":
			case "Button_Process_2":
			case "Button_Process_3":
			case "Button_Process_4":
			case "Button_Process_5":
			case "Button_Result_1":
			case "Button_Result_2":
			case "Button_Result_3":
			case "Button_Result_4":
			case "Button_Result_5":
				BackType = BackButtonType.CTournament;
				DateShowType = CurrentDateShowType.CTGameList;
				CreatePlayTweenAnimation(scheduleWindowCollection.CTHeadline, PennantSceneAnimationType.FadeOut);
				CreatePlayTweenAnimation(scoreBoardCollection.ReturnButton, PennantSceneAnimationType.FadeIn);
				PlayAndShowScoreboardButtons(true);
				break;
			case "Tab_Tournament":
			{
				// The tournament view receives the league name exactly as the header label
				// currently shows it.
				scheduleWindowCollection.CTTournament.GetComponent<ClimaxTournamentValue>().SetTournamentData(climaxTournamentInfo, headerCollection.leagueNameLabel.GetComponent<UILabel>().text);
				PlayAndShowScoreboardButtons(false);
				DateShowType = CurrentDateShowType.CTournament;
				break;
			}
			case "Tab_Schedule":
				scheduleWindowCollection.CTSchedule.GetComponent<ClimaxTournamentScheduleValue>().SetData(climaxTournamentInfo);
				PlayAndShowScoreboardButtons(true);
				CreatePlayTweenAnimation(scheduleWindowCollection.CTSchedule, PennantSceneAnimationType.FadeIn);
				DateShowType = CurrentDateShowType.CTDate;
				break;
			case "Button_Full":
				// In game-id mode, the cached game is replayed. A cached summary response selects
				// the tournament path with its tournamentId; a null one selects the pennant path.
				// Otherwise the browse panel tween is reset and the normal confirmed request runs.
				if (inputedGameIdEnabled)
				{
					if (cachedSummaryResponse != null)
					{
						RequestGoToTournament3D(cachedGameId, cachedSummaryResponse.tournamentId, cachedScoreboardInfo, UIBaseballHelper.SceneType.Normal);
					}
					else
					{
						RequestGoToPennant3D(cachedGameId, UIBaseballHelper.SceneType.Normal);
					}
				}
				else
				{
					PanelGameBrowseOpenTween.ResetToBeginning();
					RequestPlayBaseballSceneConfirmed();
				}
				break;
			case "Button_Digest":
				// Digest takes the same decisions as Full but requests the Digest scene type and
				// the digest confirmation.
				if (inputedGameIdEnabled)
				{
					if (cachedSummaryResponse != null)
					{
						RequestGoToTournament3D(cachedGameId, cachedSummaryResponse.tournamentId, cachedScoreboardInfo, UIBaseballHelper.SceneType.Digest);
					}
					else
					{
						RequestGoToPennant3D(cachedGameId, UIBaseballHelper.SceneType.Digest);
					}
				}
				else
				{
					PanelGameBrowseOpenTween.ResetToBeginning();
					RequestPlayBaseballDigestSceneConfirmed();
				}
				break;
			// The record tabs pass 0 for batting, 1 for pitching and 2 for fielding as the first
			// argument. Only PlayerResult and TeamResult react to them.
			case "Tab_Batting_Record":
				switch (PSceneType)
				{
				case PennantSceneType.PlayerResult:
					ChangePlayerResult(0, -1, -1);
					break;
				case PennantSceneType.TeamResult:
					ChangeTeamResult(0, -1);
					break;
				}
				break;
			case "Tab_Pitching_Record":
				switch (PSceneType)
				{
				case PennantSceneType.PlayerResult:
					ChangePlayerResult(1, -1, -1);
					break;
				case PennantSceneType.TeamResult:
					ChangeTeamResult(1, -1);
					break;
				}
				break;
			case "Tab_Fielding_Record":
				switch (PSceneType)
				{
				case PennantSceneType.PlayerResult:
					ChangePlayerResult(2, -1, -1);
					break;
				case PennantSceneType.TeamResult:
					ChangeTeamResult(2, -1);
					break;
				}
				break;
			case "Button_Default":
				switch (PSceneType)
				{
				case PennantSceneType.Ranking:
				{
					rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().SetDefaultCategory(true);
					// When CheckBegginerSeason is true, only the ranking rows whose week equals
					// selectedDay are shown, with their count. Otherwise the whole list is shown.
					// The last flag is true only when selectedSeason is the app's current
					// pennantCnt.
					if (MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason(selectedSeason))
					{
						List<TeamRankDataList> list = new List<TeamRankDataList>();
						list = teamRankDataList.FindAll((TeamRankDataList a) => a.week == selectedDay);
						rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().SetData(list, list.Count, gameSeriesId, true, false, selectedSeason == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt);
					}
					else
					{
						rankingWindowCollection.ranking.GetComponent<TeamRankingValue>().SetData(teamRankDataList, teamRankDataList.Count, gameSeriesId, false, false, selectedSeason == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt);
					}
					break;
				}
				case PennantSceneType.PlayerResult:
					// The split is reset to 0, and the defaults are taken from the dataList entry
					// at [selectedInfoType, 0]. That entry must already have been fetched.
					selectedInfoSplit = 0;
					playerScore.SetSplitLabel(selectedInfoSplit);
					playerScore.SetDefaultData(dataList.PlayerScoreDataList[selectedInfoType, selectedInfoSplit].playerResultList);
					break;
				case PennantSceneType.TeamResult:
					selectedInfoSplit = 0;
					teamScore.SetSplitLabel(selectedInfoSplit);
					teamScore.SetDefaultData(dataList.TeamScoreDataList[selectedInfoType, selectedInfoSplit].teamResultList);
					break;
				}
				break;
			case "Label_PlayerName":
				break;
			case "Tab_Pitcher":
				if (PSceneType == PennantSceneType.ExcellentResult)
				{
					// The stored type is set first, then the view redraws: 1 for pitcher and 0 for
					// fielder. Each of these applies only in ExcellentResult or MvpResult.
					dataList.ExcellentScoreDataList.infoType = PlayerScoreType.Pitcher;
					ChangeExcellentScore(1, -1, -1);
				}
				else if (PSceneType == PennantSceneType.MvpResult)
				{
					dataList.titleMvpData.titleReceiver.type = PlayerScoreType.Pitcher;
					ChangeMvpScoreType(1);
				}
				break;
			case "Tab_Fielder":
				if (PSceneType == PennantSceneType.ExcellentResult)
				{
					dataList.ExcellentScoreDataList.infoType = PlayerScoreType.Fielder;
					ChangeExcellentScore(0, -1, -1);
				}
				else if (PSceneType == PennantSceneType.MvpResult)
				{
					dataList.titleMvpData.titleReceiver.type = PlayerScoreType.Fielder;
					ChangeMvpScoreType(0);
				}
				break;
			case "Button_Excellent_Player":
				// The excellent-player button opens the MvpResult scene and requests it with
				// false.
				PSceneType = PennantSceneType.MvpResult;
				RequestID(PSceneType, false);
				break;
			case "Button_Menu":
				// While not in game-id mode, the open game id is passed to ChaseGameResult before
				// the scoreboard is destroyed. In either mode the menu cover is shown again
				// afterwards.
				scoreBoardOpened = false;
				if (ScoreBoard != null)
				{
					if (!inputedGameIdEnabled)
					{
						ChaseGameResult(ScoreBoardWorker.OpenGameId);
					}
					UnityEngine.Object.DestroyImmediate(ScoreBoard.gameObject);
				}
				NGUITools.SetActive(MenuCoverButton.gameObject, true);
				break;
			case "Tab_Ranking":
				// Each tab sets PSceneType before calling RequestID, so the request receives the
				// new scene type, with false.
				PSceneType = PennantSceneType.Ranking;
				RequestID(PSceneType, false);
				break;
			case "Tab_Win_Lose_Records":
				PSceneType = PennantSceneType.MatchResult;
				RequestID(PSceneType, false);
				break;
			case "Tab_Ranikng_Transition":
				PSceneType = PennantSceneType.RankMovement;
				RequestID(PSceneType, false);
				break;
			case "Button_main":
				// The main button ends the scene worker; it also got clip 1 above.
				TerminateSceneWorker();
				break;
			case "Button_GameIdScoreBoard":
				break;
			case "Button_Decide_GameId":
				break;
			}
		}
	}
}
