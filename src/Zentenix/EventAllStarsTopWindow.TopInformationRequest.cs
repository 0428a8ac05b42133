/*
 * Refreshes the all-stars event top window by sending two batched server requests in sequence and
 * pushing each response into the UI. The first batch fetches event info and guild info, plus a
 * screen-transition notice on the first entry. The event's eventStatus then decides which requests
 * go into the second batch. Status 1 drops ten of the eighteen possible requests. Status 0 drops
 * the four score and dialog requests. The responses are read in a fixed order, and a failing
 * status shows an error dialog whose callback closes the window. The m_stopUpdateTimer flag is set
 * on entry and cleared only after the last step, so every early exit leaves it set.
 */
namespace Zentenix
{
	/// <summary>
	/// イベントトップ
	/// </summary>
	public partial class EventAllStarsTopWindow : AppUIWindow
	{
		/// <summary>
		/// Coroutine that loads all top-screen data. prevStatus and afterStatus are the sequence
		/// states before and after this load, and the pair None→Top marks the first entry into the
		/// screen. isAutoUpdate is true when the call comes from the periodic refresh rather than
		/// from a user action or screen change.
		/// </summary>
		private System.Collections.IEnumerator CoRequestGetTopInformation(Zentenix.EventAllStarsTopWindow.SeqStatus prevStatus, Zentenix.EventAllStarsTopWindow.SeqStatus afterStatus, bool isAutoUpdate = false)
		{
			// Pauses the auto-update timer while requests are in flight, so a second refresh is
			// not started on top of this one. It is only cleared at the very end of a fully
			// successful run.
			m_stopUpdateTimer = true;
			// A manual refresh restarts the auto-update countdown from zero, while an auto refresh
			// keeps its own timer value.
			if (!isAutoUpdate)
			{
				m_autoUpdateTimer = 0f;
			}
			ProtocolServiceList protocolServiceList = new ProtocolServiceList();
			// The transition request is added only on the first entry into the screen (None→Top),
			// so refreshes and other state changes do not send it again.
			if (prevStatus == Zentenix.EventAllStarsTopWindow.SeqStatus.None && afterStatus == Zentenix.EventAllStarsTopWindow.SeqStatus.Top)
			{
				global::Zentenix.ProtocolService.TransitionScreen transitionScreen = new global::Zentenix.ProtocolService.TransitionScreen();
				transitionScreen.request.screenId = 12;
				protocolServiceList.Add(transitionScreen);
			}
			global::Zentenix.ProtocolService.GetGvgEventInfo getGvgEventInfo = new global::Zentenix.ProtocolService.GetGvgEventInfo();
			protocolServiceList.Add(getGvgEventInfo);
			global::Zentenix.ProtocolService.GetGuildInfo getGuildInfo = new global::Zentenix.ProtocolService.GetGuildInfo();
			// The guild id comes from the shared ApplicationModel singleton, so guild info is
			// fetched for the player's current guild.
			getGuildInfo.request.guildId = MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId;
			protocolServiceList.Add(getGuildInfo);
			global::Zentenix.ProtocolService.ExecMultiApi protocol = global::Zentenix.ProtocolManager.RequestMulti(protocolServiceList, false);
			// Suspends the coroutine until the batched first request finishes.
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(protocol);
			// On a failed batch the coroutine just stops, with no dialog and no UI changes, and
			// the timer stays paused.
			if (!protocol.isSuccess)
			{
				yield break;
			}
			// Guild info is checked before event info. In this first batch any non-zero status
			// counts as an error, and unlike the second batch, 4101 is not tolerated here.
			m_getGuildInfoResponse = protocolServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGuildInfo>() as global::Zentenix.ProtocolService.GetGuildInfo.Response;
			if (m_getGuildInfoResponse != null && m_getGuildInfoResponse.status != 0)
			{
				// The window is closed from the dialog's callback, so it closes only after the
				// player dismisses the error.
				ShowStatusErrorDialog(m_getGuildInfoResponse.status, delegate
				{
					base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
				});
				yield break;
			}
			// A null event-info response skips the status check and the detail-button toggle
			// below.
			m_getGvgEventInfoResponse = (protocolServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgEventInfo>() as global::Zentenix.ProtocolService.GetGvgEventInfo.Response);
			if (m_getGvgEventInfoResponse != null)
			{
				if (m_getGvgEventInfoResponse.status != 0)
				{
					ShowStatusErrorDialog(m_getGvgEventInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
				if (m_eventDetail != null)
				{
					// The detail object is shown only when isDetailOpenPeriod is exactly 1, and
					// any other value hides it. The object itself is touched only when
					// m_eventDetail is assigned.
					if (m_getGvgEventInfoResponse.isDetailOpenPeriod == 1)
					{
						global::NGUITools.SetActive(m_eventDetail.gameObject, true);
					}
					else
					{
						global::NGUITools.SetActive(m_eventDetail.gameObject, false);
					}
				}
			}
			// eventStatus 3 is accepted only on the first entry (None→Top). For example, a Top→Top
			// refresh that finds status 3 shows error code 4101 and closes the window, while the
			// same status on first entry goes on to load the detail data.
			if (m_getGvgEventInfoResponse.eventStatus == 3 && (prevStatus != Zentenix.EventAllStarsTopWindow.SeqStatus.None || afterStatus != Zentenix.EventAllStarsTopWindow.SeqStatus.Top))
			{
				ShowStatusErrorDialog(4101, delegate
				{
					base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
				});
				yield break;
			}
			// The second batch is sized by eventStatus. Status 1 yields 8 requests (guild points,
			// own guild, team power, the four score and dialog requests, game time). Status 0
			// yields 14, with the four score and dialog requests left out. Any other status yields
			// all 18.
			ProtocolServiceList detailServiceList = new ProtocolServiceList();
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgGameResult getGvgGameResult = new global::Zentenix.ProtocolService.GetGvgGameResult();
				getGvgGameResult.request.eventId = m_getGvgEventInfoResponse.eventId;
				// lastUpdateTime sends the game time saved by the previous successful run, which
				// is written at the end of this coroutine.
				getGvgGameResult.request.lastUpdateTime = m_lastUpdateTimeStamp;
				detailServiceList.Add(getGvgGameResult);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGuildPointBoostSetting getGuildPointBoostSetting = new global::Zentenix.ProtocolService.GetGuildPointBoostSetting();
				getGuildPointBoostSetting.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGuildPointBoostSetting);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec getGvgBoostTimeRemainingSec = new global::Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec();
				getGvgBoostTimeRemainingSec.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgBoostTimeRemainingSec);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec getGvgBonusTimeRemainingSec = new global::Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec();
				getGvgBonusTimeRemainingSec.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgBonusTimeRemainingSec);
			}
			// Guild point info is requested whatever the event status is.
			global::Zentenix.ProtocolService.GetGuildPointInfo getGuildPointInfo = new global::Zentenix.ProtocolService.GetGuildPointInfo();
			getGuildPointInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
			detailServiceList.Add(getGuildPointInfo);
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgBonusTimeInfo getGvgBonusTimeInfo = new global::Zentenix.ProtocolService.GetGvgBonusTimeInfo();
				getGvgBonusTimeInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgBonusTimeInfo);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgBoostTimeInfo getGvgBoostTimeInfo = new global::Zentenix.ProtocolService.GetGvgBoostTimeInfo();
				getGvgBoostTimeInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgBoostTimeInfo);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgComboInfo getGvgComboInfo = new global::Zentenix.ProtocolService.GetGvgComboInfo();
				getGvgComboInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgComboInfo);
			}
			// Own-guild info and team power below are also requested in every status, so their
			// setup can run even when eventStatus is 1.
			global::Zentenix.ProtocolService.GetGvgOwnGuildInfo getGvgOwnGuildInfo = new global::Zentenix.ProtocolService.GetGvgOwnGuildInfo();
			getGvgOwnGuildInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
			detailServiceList.Add(getGvgOwnGuildInfo);
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgOpponentGuildInfo getGvgOpponentGuildInfo = new global::Zentenix.ProtocolService.GetGvgOpponentGuildInfo();
				getGvgOpponentGuildInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgOpponentGuildInfo);
			}
			global::Zentenix.ProtocolService.GetGvgTeamPowerInfo getGvgTeamPowerInfo = new global::Zentenix.ProtocolService.GetGvgTeamPowerInfo();
			getGvgTeamPowerInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
			detailServiceList.Add(getGvgTeamPowerInfo);
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo getGvgGuildPointRecoverInfo = new global::Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo();
				getGvgGuildPointRecoverInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgGuildPointRecoverInfo);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				global::Zentenix.ProtocolService.GetGvgEventPointByRentablePlayer getGvgEventPointByRentablePlayer = new global::Zentenix.ProtocolService.GetGvgEventPointByRentablePlayer();
				getGvgEventPointByRentablePlayer.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgEventPointByRentablePlayer);
			}
			// The four score and dialog requests are only added once eventStatus is non-zero.
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				global::Zentenix.ProtocolService.GetGvgTeamScore getGvgTeamScore = new global::Zentenix.ProtocolService.GetGvgTeamScore();
				getGvgTeamScore.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgTeamScore);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				global::Zentenix.ProtocolService.GetGvgGuildMiddleScore getGvgGuildMiddleScore = new global::Zentenix.ProtocolService.GetGvgGuildMiddleScore();
				getGvgGuildMiddleScore.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgGuildMiddleScore);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				global::Zentenix.ProtocolService.GetGvgGuildScore getGvgGuildScore = new global::Zentenix.ProtocolService.GetGvgGuildScore();
				getGvgGuildScore.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgGuildScore);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				global::Zentenix.ProtocolService.GetGvgDialogInfo getGvgDialogInfo = new global::Zentenix.ProtocolService.GetGvgDialogInfo();
				getGvgDialogInfo.request.eventId = m_getGvgEventInfoResponse.eventId;
				detailServiceList.Add(getGvgDialogInfo);
			}
			// Server game time is always requested last. Its value becomes m_lastUpdateTimeStamp
			// for the next refresh.
			global::Zentenix.ProtocolService.GetGameDateTime getGameDateTimeService = new global::Zentenix.ProtocolService.GetGameDateTime();
			detailServiceList.Add(getGameDateTimeService);
			global::Zentenix.ProtocolService.ExecMultiApi detailProtocol = global::Zentenix.ProtocolManager.RequestMulti(detailServiceList, false);
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(detailProtocol);
			// As with the first batch, a failed second batch ends the coroutine silently and
			// leaves the timer paused.
			if (!detailProtocol.isSuccess)
			{
				yield break;
			}
			// From here each response is read in the same order it was requested. In this batch
			// status 4101 is tolerated alongside 0, and any other non-zero status shows a dialog
			// and stops before the later sections are set up.
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgGameResultResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgGameResult>() as global::Zentenix.ProtocolService.GetGvgGameResult.Response);
				// The game-result response is only stored here. It is used later to decide whether
				// the opponent guild is shown.
				if (m_getGvgGameResultResponse != null && m_getGvgGameResultResponse.status != 0 && m_getGvgGameResultResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgGameResultResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				// The point boost setting is only stored and validated here, with no setup call.
				m_getGuildPointBoostSettingResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGuildPointBoostSetting>() as global::Zentenix.ProtocolService.GetGuildPointBoostSetting.Response);
				if (m_getGuildPointBoostSettingResponse != null && m_getGuildPointBoostSettingResponse.status != 0 && m_getGuildPointBoostSettingResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGuildPointBoostSettingResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgBoostTimeRemainingSecResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec>() as global::Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec.Response);
				if (m_getGvgBoostTimeRemainingSecResponse != null)
				{
					if (m_getGvgBoostTimeRemainingSecResponse.status != 0 && m_getGvgBoostTimeRemainingSecResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgBoostTimeRemainingSecResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					// SetupBoostTime receives true only on the first entry (None→Top), and false
					// on every refresh.
					SetupBoostTime(prevStatus == Zentenix.EventAllStarsTopWindow.SeqStatus.None && afterStatus == Zentenix.EventAllStarsTopWindow.SeqStatus.Top);
				}
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgBonusTimeRemainingSecResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec>() as global::Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec.Response);
				if (m_getGvgBonusTimeRemainingSecResponse != null)
				{
					if (m_getGvgBonusTimeRemainingSecResponse.status != 0 && m_getGvgBonusTimeRemainingSecResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgBonusTimeRemainingSecResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					SetupBonusTime();
				}
			}
			// This read is not gated on eventStatus, matching the request, which was always added.
			// SetupGuildPointInfo runs only when a response is present and its status is 0 or
			// 4101.
			m_getGuildPointInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGuildPointInfo>() as global::Zentenix.ProtocolService.GetGuildPointInfo.Response);
			if (m_getGuildPointInfoResponse != null)
			{
				if (m_getGuildPointInfoResponse.status != 0 && m_getGuildPointInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGuildPointInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
				SetupGuildPointInfo();
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgBonusTimeInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgBonusTimeInfo>() as global::Zentenix.ProtocolService.GetGvgBonusTimeInfo.Response);
				if (m_getGvgBonusTimeInfoResponse != null)
				{
					if (m_getGvgBonusTimeInfoResponse.status != 0 && m_getGvgBonusTimeInfoResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgBonusTimeInfoResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					// Bonus-time info and boost-time info below are set up in this order, each
					// only after its own status passes.
					SetupBonusTimeInfo();
				}
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgBoostTimeInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgBoostTimeInfo>() as global::Zentenix.ProtocolService.GetGvgBoostTimeInfo.Response);
				if (m_getGvgBoostTimeInfoResponse != null)
				{
					if (m_getGvgBoostTimeInfoResponse.status != 0 && m_getGvgBoostTimeInfoResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgBoostTimeInfoResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					SetupBoostTimeInfo();
				}
			}
			// Unlike its request, this read is not gated on eventStatus. The setup runs only when
			// a non-null response with status 0 or 4101 comes back.
			m_getGvgComboInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgComboInfo>() as global::Zentenix.ProtocolService.GetGvgComboInfo.Response);
			if (m_getGvgComboInfoResponse != null)
			{
				if (m_getGvgComboInfoResponse.status != 0 && m_getGvgComboInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgComboInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
				SetupComboInfo();
			}
			// The previous own-guild response is kept before it is overwritten, so during
			// SetupOwnGuildInfo the field m_prevGetGvgOwnGuildInfoResponse holds the result of the
			// last run.
			m_prevGetGvgOwnGuildInfoResponse = m_getGvgOwnGuildInfoResponse;
			m_getGvgOwnGuildInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgOwnGuildInfo>() as global::Zentenix.ProtocolService.GetGvgOwnGuildInfo.Response);
			if (m_getGvgOwnGuildInfoResponse != null)
			{
				if (m_getGvgOwnGuildInfoResponse.status != 0 && m_getGvgOwnGuildInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgOwnGuildInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
				// SetupOwnGuildInfo gets the sequence states, so it can tell the first entry apart
				// from a refresh.
				SetupOwnGuildInfo(prevStatus, afterStatus);
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				// The opponent response is rotated into m_prevGetGvgOpponentGuildInfoResponse the
				// same way, but only when eventStatus is not 1.
				m_prevGetGvgOpponentGuildInfoResponse = m_getGvgOpponentGuildInfoResponse;
				m_getGvgOpponentGuildInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgOpponentGuildInfo>() as global::Zentenix.ProtocolService.GetGvgOpponentGuildInfo.Response);
				if (m_getGvgOpponentGuildInfoResponse != null)
				{
					// The opponent request tolerates 4103 in addition to 0 and 4101, so a response
					// with that status passes the check and still reaches the defeatGuild test.
					if (m_getGvgOpponentGuildInfoResponse.status != 0 && m_getGvgOpponentGuildInfoResponse.status != 4103 && m_getGvgOpponentGuildInfoResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgOpponentGuildInfoResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					// The opponent section is set up only when the game result from this same run
					// has defeatGuild equal to 0. Both responses exist only when eventStatus is
					// not 1.
					if (m_getGvgGameResultResponse.defeatGuild == 0)
					{
						SetupEnemyGuildInfo(prevStatus, afterStatus);
					}
				}
			}
			m_getGvgTeamPowerInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgTeamPowerInfo>() as global::Zentenix.ProtocolService.GetGvgTeamPowerInfo.Response);
			if (m_getGvgTeamPowerInfoResponse != null)
			{
				// Team power info is read in every status and tolerates 4104 and 4105 as well as 0
				// and 4101. SetupTeamPowerInfo runs for any of these four statuses.
				if (m_getGvgTeamPowerInfoResponse.status != 0 && m_getGvgTeamPowerInfoResponse.status != 4104 && m_getGvgTeamPowerInfoResponse.status != 4105 && m_getGvgTeamPowerInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgTeamPowerInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
				SetupTeamPowerInfo();
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				// The guild-point recovery info and the rentable-player event points below are
				// only validated and stored, with no setup call in this method.
				m_getGvgGuildPointRecoverInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo>() as global::Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo.Response);
				if (m_getGvgGuildPointRecoverInfoResponse != null && m_getGvgGuildPointRecoverInfoResponse.status != 0 && m_getGvgGuildPointRecoverInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgGuildPointRecoverInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			if (m_getGvgEventInfoResponse.eventStatus != 1)
			{
				m_getGvgEventPointByRentablePlayerResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgEventPointByRentablePlayer>() as global::Zentenix.ProtocolService.GetGvgEventPointByRentablePlayer.Response);
				if (m_getGvgEventPointByRentablePlayerResponse != null && m_getGvgEventPointByRentablePlayerResponse.status != 0 && m_getGvgEventPointByRentablePlayerResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgEventPointByRentablePlayerResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			// When eventStatus is 0, no team score was requested, yet SetupTeamRanking still runs,
			// using whatever m_getGvgTeamScoreResponse already holds.
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				m_getGvgTeamScoreResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgTeamScore>() as global::Zentenix.ProtocolService.GetGvgTeamScore.Response);
				if (m_getGvgTeamScoreResponse != null)
				{
					if (m_getGvgTeamScoreResponse.status != 0 && m_getGvgTeamScoreResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgTeamScoreResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					// When eventStatus is non-zero, SetupTeamRanking runs only if the team score
					// response is present and its status is 0 or 4101.
					SetupTeamRanking();
				}
			}
			else
			{
				SetupTeamRanking();
			}
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				m_getGvgGuildMiddleScoreResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgGuildMiddleScore>() as global::Zentenix.ProtocolService.GetGvgGuildMiddleScore.Response);
				// The middle guild score is only validated and stored here.
				if (m_getGvgGuildMiddleScoreResponse != null && m_getGvgGuildMiddleScoreResponse.status != 0 && m_getGvgGuildMiddleScoreResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgGuildMiddleScoreResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			// Same pattern as the team ranking: SetupGuildRanking runs without a new fetch when
			// eventStatus is 0, and only after a passing response otherwise.
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				m_getGvgGuildScoreResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgGuildScore>() as global::Zentenix.ProtocolService.GetGvgGuildScore.Response);
				if (m_getGvgGuildScoreResponse != null)
				{
					if (m_getGvgGuildScoreResponse.status != 0 && m_getGvgGuildScoreResponse.status != 4101)
					{
						ShowStatusErrorDialog(m_getGvgGuildScoreResponse.status, delegate
						{
							base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
						});
						yield break;
					}
					SetupGuildRanking();
				}
			}
			else
			{
				SetupGuildRanking();
			}
			// Dialog info is only stored, and only requested once eventStatus is non-zero.
			if (m_getGvgEventInfoResponse.eventStatus != 0)
			{
				m_getGvgDialogInfoResponse = (detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGvgDialogInfo>() as global::Zentenix.ProtocolService.GetGvgDialogInfo.Response);
				if (m_getGvgDialogInfoResponse != null && m_getGvgDialogInfoResponse.status != 0 && m_getGvgDialogInfoResponse.status != 4101)
				{
					ShowStatusErrorDialog(m_getGvgDialogInfoResponse.status, delegate
					{
						base.Close(global::Zentenix.Define.CommonDefine.QuestLink.None);
					});
					yield break;
				}
			}
			// This is a direct cast rather than an as-cast, so a response of another type would
			// throw here instead of yielding null. A null response leaves the previous timestamp
			// in place.
			global::Zentenix.ProtocolService.GetGameDateTime.Response getGameDateTime = (global::Zentenix.ProtocolService.GetGameDateTime.Response)detailServiceList.GetServiceResponse<global::Zentenix.ProtocolService.GetGameDateTime>();
			if (getGameDateTime != null)
			{
				m_lastUpdateTimeStamp = getGameDateTime.gameDateTime;
			}
			// SetupTop runs only after every section above has been validated and set up. Any
			// early exit skips it along with the BGM change.
			SetupTop(prevStatus, afterStatus);
			MonoBehaviourSingleton<global::Zentenix.BgmSelector>.Instance.ChangeBgm(global::Zentenix.BgmSelector.Bgm.Guild);
			// Resumes the auto-update timer, but only on a run that got through every check.
			m_stopUpdateTimer = false;
		}
	}
}
