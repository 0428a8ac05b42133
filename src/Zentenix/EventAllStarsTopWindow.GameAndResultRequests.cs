/*
 * Loads the event's game screen data from the server in batched requests, stores each response in
 * a window field and refreshes the matching part of the window from it.
 * CoRequestGetGameInformation runs in two rounds: the first fetches event info and the chat log,
 * and the second sends a larger batch in which every event request carries the eventId from the
 * first round. CoRequestGetResultInformation starts a game through StartGvgGame, whose callback
 * OnReceiveStartGvgGame stores the response, and then refreshes bonus and point data before
 * SetupResult. CoRequestGetGuildPointInformation refreshes only guild point data and can move the
 * sequence to Result. All three coroutines set m_stopUpdateTimer on entry and clear it only when
 * they run to the end, so any early exit leaves it set.
 */
namespace Zentenix
{
    public partial class EventAllStarsTopWindow : AppUIWindow
    {
        /// <summary>
        /// Refreshes the whole game view. prevStatus and afterStatus are passed on to
        /// SetupOwnGuildInfo, SetupEnemyGuildInfo and SetupGame, and ignoreBoostEvent goes to
        /// SetupBoostTime. Each response is checked in request order, and the first non-zero status
        /// shows an error dialog and ends the coroutine. Setup calls made before that point have
        /// already updated the window, so the screen can be left partly refreshed.
        /// </summary>
        private System.Collections.IEnumerator CoRequestGetGameInformation(EventAllStarsTopWindow.SeqStatus prevStatus, EventAllStarsTopWindow.SeqStatus afterStatus, bool ignoreBoostEvent, bool isAutoUpdate = false)
        {
            // Stays true while requests are in flight. It is reset only at the very end, so every
            // yield break below leaves the timer stopped.
            this.m_stopUpdateTimer = true;
            // An automatic refresh keeps the accumulated auto-update time. A manual refresh
            // restarts it from zero.
            if (!isAutoUpdate)
            {
                this.m_autoUpdateTimer = 0f;
            }
            // Starts the update button's cooldown at the full interval and disables the button.
            // Nothing in this method enables it again.
            this.m_updateButtonTimer = UPDATE_BUTTON_INTERVAL_SEC;
            this.m_updateButton.Enabled = false;
            {
                // This first round has to finish before the second one, because every event
                // request in the second round is built from the eventId in this round's event
                // info.
                ProtocolServiceList serviceList = new ProtocolServiceList();
                
                Zentenix.ProtocolService.GetGvgEventInfo getGvgEventInfo = new Zentenix.ProtocolService.GetGvgEventInfo();
                serviceList.Add(getGvgEventInfo);

                Zentenix.ProtocolService.GetGuildChatLog getGuildChatLog = new Zentenix.ProtocolService.GetGuildChatLog();
                getGuildChatLog.request.logNum = CHAT_LOG_NUM;
                // Sends 1 when the message filter preference is on and 0 when it is off.
                getGuildChatLog.request.senderType = (MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled ? 1 : 0);
                serviceList.Add(getGuildChatLog);

                // Both requests travel in one multi-API call. If the call as a whole fails, the
                // coroutine ends quietly with no dialog.
                Zentenix.ProtocolService.ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
                yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
                if (!multiApi.isSuccess)
                {
                    yield break;
                }
                // The 'as' cast gives null when the response is missing or of another type. A null
                // event info skips the status check, but the second round still reads eventId from
                // this field.
                this.m_getGvgEventInfoResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGvgEventInfo>() as Zentenix.ProtocolService.GetGvgEventInfo.Response);
                if (this.m_getGvgEventInfoResponse != null && this.m_getGvgEventInfoResponse.status != 0)
                {
                    // The dialog's button closes the window. The coroutine does not wait for the
                    // button and ends right after showing the dialog.
                    this.ShowStatusErrorDialog(this.m_getGvgEventInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                // The chat log is read only after the event info has passed its status check.
                this.m_getGuildChatLogResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGuildChatLog>() as Zentenix.ProtocolService.GetGuildChatLog.Response);
            }
            // A missing chat log is not an error. It only skips SetupChatLog.
            if (this.m_getGuildChatLogResponse != null)
            {
                if (this.m_getGuildChatLogResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGuildChatLogResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupChatLog();
            }
            // Second round. Each service except GetGameDateTime is built with the same eventId,
            // and all of them go out as one multi-API call.
            ProtocolServiceList serviceList2 = new ProtocolServiceList();

            Zentenix.ProtocolService.GetGvgOwnGuildWinInfo getGvgOwnGuildWinInfo = new Zentenix.ProtocolService.GetGvgOwnGuildWinInfo();
            getGvgOwnGuildWinInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgOwnGuildWinInfo);

            Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec getGvgBoostTimeRemainingSec = new Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec();
            getGvgBoostTimeRemainingSec.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgBoostTimeRemainingSec);

            Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec getGvgBonusTimeRemainingSec = new Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec();
            getGvgBonusTimeRemainingSec.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgBonusTimeRemainingSec);

            Zentenix.ProtocolService.GetGvgBonusTimeGauge getGvgBonusTimeGauge = new Zentenix.ProtocolService.GetGvgBonusTimeGauge();
            getGvgBonusTimeGauge.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgBonusTimeGauge);

            Zentenix.ProtocolService.GetGuildPointInfo getGuildPointInfo = new Zentenix.ProtocolService.GetGuildPointInfo();
            getGuildPointInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGuildPointInfo);

            Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo getGvgGuildPointRecoverInfo = new Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo();
            getGvgGuildPointRecoverInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgGuildPointRecoverInfo);

            Zentenix.ProtocolService.GetGvgComboInfo getGvgComboInfo = new Zentenix.ProtocolService.GetGvgComboInfo();
            getGvgComboInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgComboInfo);

            Zentenix.ProtocolService.GetGvgOwnGuildInfo getGvgOwnGuildInfo = new Zentenix.ProtocolService.GetGvgOwnGuildInfo();
            getGvgOwnGuildInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgOwnGuildInfo);

            Zentenix.ProtocolService.GetGvgOpponentGuildInfo getGvgOpponentGuildInfo = new Zentenix.ProtocolService.GetGvgOpponentGuildInfo();
            getGvgOpponentGuildInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgOpponentGuildInfo);

            Zentenix.ProtocolService.GetGvgBoostItemNum getGvgBoostItemNum = new Zentenix.ProtocolService.GetGvgBoostItemNum();
            getGvgBoostItemNum.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgBoostItemNum);

            Zentenix.ProtocolService.GetGvgGuildLog getGvgGuildLog = new Zentenix.ProtocolService.GetGvgGuildLog();
            getGvgGuildLog.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgGuildLog);

            Zentenix.ProtocolService.GetGvgTeamScore getGvgTeamScore = new Zentenix.ProtocolService.GetGvgTeamScore();
            getGvgTeamScore.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgTeamScore);

            Zentenix.ProtocolService.GetGvgGuildMiddleScore getGvgGuildMiddleScore = new Zentenix.ProtocolService.GetGvgGuildMiddleScore();
            getGvgGuildMiddleScore.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgGuildMiddleScore);

            Zentenix.ProtocolService.GetGvgGuildScore getGvgGuildScore = new Zentenix.ProtocolService.GetGvgGuildScore();
            getGvgGuildScore.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgGuildScore);

            Zentenix.ProtocolService.GetGvgGameResult getGvgGameResult = new Zentenix.ProtocolService.GetGvgGameResult();
            getGvgGameResult.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            // Sends the timestamp saved from the previous round's game date-time response. At the
            // end of this round it is replaced with the server time returned in this same batch,
            // so each call asks relative to the time of the last successful fetch.
            getGvgGameResult.request.lastUpdateTime = this.m_lastUpdateTimeStamp;
            serviceList2.Add(getGvgGameResult);

            Zentenix.ProtocolService.GetGvgDialogInfo getGvgDialogInfo = new Zentenix.ProtocolService.GetGvgDialogInfo();
            getGvgDialogInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList2.Add(getGvgDialogInfo);

            // Takes no eventId. Its result only feeds m_lastUpdateTimeStamp near the end.
            Zentenix.ProtocolService.GetGameDateTime getGameDateTime = new Zentenix.ProtocolService.GetGameDateTime();
            serviceList2.Add(getGameDateTime);
            {
                Zentenix.ProtocolService.ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList2, false);
                yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
                if (!multiApi.isSuccess)
                {
                    yield break;
                }
            }
            // The game result is checked before the others because the opponent step further down
            // reads its defeatGuild value.
            this.m_getGvgGameResultResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgGameResult>() as Zentenix.ProtocolService.GetGvgGameResult.Response);
            if (this.m_getGvgGameResultResponse != null && this.m_getGvgGameResultResponse.status != 0)
            {
                this.ShowStatusErrorDialog(this.m_getGvgGameResultResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
                yield break;
            }
            // From here on, each response follows the same shape: a null response skips its Setup
            // call, a non-zero status shows the closing dialog and stops, and a success calls the
            // matching Setup method.
            this.m_getGvgOwnGuildWinInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgOwnGuildWinInfo>() as Zentenix.ProtocolService.GetGvgOwnGuildWinInfo.Response);
            if (this.m_getGvgOwnGuildWinInfoResponse != null)
            {
                if (this.m_getGvgOwnGuildWinInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgOwnGuildWinInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupWinInfo();
            }
            this.m_getGvgBoostTimeRemainingSecResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec>() as Zentenix.ProtocolService.GetGvgBoostTimeRemainingSec.Response);
            if (this.m_getGvgBoostTimeRemainingSecResponse != null)
            {
                if (this.m_getGvgBoostTimeRemainingSecResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgBoostTimeRemainingSecResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                // Passes the caller's ignoreBoostEvent flag through to the boost-time display.
                this.SetupBoostTime(ignoreBoostEvent);
            }
            this.m_getGvgBonusTimeRemainingSecResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec>() as Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec.Response);
            if (this.m_getGvgBonusTimeRemainingSecResponse != null)
            {
                if (this.m_getGvgBonusTimeRemainingSecResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgBonusTimeRemainingSecResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupBonusTime();
            }
            this.m_getGuildPointInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGuildPointInfo>() as Zentenix.ProtocolService.GetGuildPointInfo.Response);
            if (this.m_getGuildPointInfoResponse != null)
            {
                if (this.m_getGuildPointInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGuildPointInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupGuildPointInfo();
            }
            this.m_getGvgGuildPointRecoverInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo>() as Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo.Response);
            // The recover info is stored and status-checked only. No Setup call here reads it.
            if (this.m_getGvgGuildPointRecoverInfoResponse != null && this.m_getGvgGuildPointRecoverInfoResponse.status != 0)
            {
                this.ShowStatusErrorDialog(this.m_getGvgGuildPointRecoverInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
                yield break;
            }
            this.m_getGvgComboInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgComboInfo>() as Zentenix.ProtocolService.GetGvgComboInfo.Response);
            if (this.m_getGvgComboInfoResponse != null)
            {
                if (this.m_getGvgComboInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgComboInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupComboInfo();
            }
            // Keeps the previous round's own-guild response before overwriting it. When the new
            // response is null, the current field becomes null while the previous field still
            // holds the older data.
            this.m_prevGetGvgOwnGuildInfoResponse = this.m_getGvgOwnGuildInfoResponse;
            this.m_getGvgOwnGuildInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgOwnGuildInfo>() as Zentenix.ProtocolService.GetGvgOwnGuildInfo.Response);
            if (this.m_getGvgOwnGuildInfoResponse != null)
            {
                if (this.m_getGvgOwnGuildInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgOwnGuildInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupOwnGuildInfo(prevStatus, afterStatus);
            }
            // Same hand-over as for the own guild: the last opponent response moves into
            // m_prevGetGvgOpponentGuildInfoResponse before the new one is stored.
            this.m_prevGetGvgOpponentGuildInfoResponse = this.m_getGvgOpponentGuildInfoResponse;
            this.m_getGvgOpponentGuildInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgOpponentGuildInfo>() as Zentenix.ProtocolService.GetGvgOpponentGuildInfo.Response);
            if (this.m_getGvgOpponentGuildInfoResponse != null)
            {
                // Status 4103 is accepted along with 0, so with 4103 the flow goes on to the
                // defeatGuild check instead of showing a dialog.
                if (this.m_getGvgOpponentGuildInfoResponse.status != 0 && this.m_getGvgOpponentGuildInfoResponse.status != 4103)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgOpponentGuildInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                // The enemy guild display is set up only when defeatGuild is 0. For any other
                // value the new opponent response is stored but not shown.
                if (this.m_getGvgGameResultResponse.defeatGuild == 0)
                {
                    this.SetupEnemyGuildInfo(prevStatus, afterStatus);
                }
            }
            this.m_getGvgBoostItemNumResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgBoostItemNum>() as Zentenix.ProtocolService.GetGvgBoostItemNum.Response);
            if (this.m_getGvgBoostItemNumResponse != null)
            {
                if (this.m_getGvgBoostItemNumResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgBoostItemNumResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupBoostItem();
            }
            this.m_getGvgGuildLogResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildLog>() as Zentenix.ProtocolService.GetGvgGuildLog.Response);
            if (this.m_getGvgGuildLogResponse != null)
            {
                if (this.m_getGvgGuildLogResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgGuildLogResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupGameLog();
            }
            this.m_getGvgTeamScoreResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgTeamScore>() as Zentenix.ProtocolService.GetGvgTeamScore.Response);
            if (this.m_getGvgTeamScoreResponse != null)
            {
                if (this.m_getGvgTeamScoreResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgTeamScoreResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupTeamRanking();
            }
            // The middle score is read and checked only when eventStatus is non-zero. Otherwise
            // the field keeps whatever an earlier round left in it. No Setup call is made for it
            // here in either case.
            if (this.m_getGvgEventInfoResponse.eventStatus != 0)
            {
                this.m_getGvgGuildMiddleScoreResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildMiddleScore>() as Zentenix.ProtocolService.GetGvgGuildMiddleScore.Response);
                if (this.m_getGvgGuildMiddleScoreResponse != null && this.m_getGvgGuildMiddleScoreResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgGuildMiddleScoreResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
            }
            this.m_getGvgGuildScoreResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildScore>() as Zentenix.ProtocolService.GetGvgGuildScore.Response);
            if (this.m_getGvgGuildScoreResponse != null)
            {
                if (this.m_getGvgGuildScoreResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgGuildScoreResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupGuildRanking();
            }
            // The bonus time gauge is only stored and status-checked. Its display is left to other
            // code that reads m_getGvgBonusTimeGaugeReponse.
            this.m_getGvgBonusTimeGaugeReponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgBonusTimeGauge>() as Zentenix.ProtocolService.GetGvgBonusTimeGauge.Response);
            if (this.m_getGvgBonusTimeGaugeReponse != null && this.m_getGvgBonusTimeGaugeReponse.status != 0)
            {
                this.ShowStatusErrorDialog(this.m_getGvgBonusTimeGaugeReponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
                yield break;
            }
            this.m_getGvgDialogInfoResponse = (serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGvgDialogInfo>() as Zentenix.ProtocolService.GetGvgDialogInfo.Response);
            // Status 4101 is accepted along with 0 for the dialog info, so the round goes on in
            // that case.
            if (this.m_getGvgDialogInfoResponse != null && this.m_getGvgDialogInfoResponse.status != 0 && this.m_getGvgDialogInfoResponse.status != 4101)
            {
                this.ShowStatusErrorDialog(this.m_getGvgDialogInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
                yield break;
            }
            // This line uses a direct cast instead of 'as'. A null response gives null, but a
            // response of another type would throw InvalidCastException.
            Zentenix.ProtocolService.GetGameDateTime.Response gameDateTime = (Zentenix.ProtocolService.GetGameDateTime.Response)serviceList2.GetServiceResponse<Zentenix.ProtocolService.GetGameDateTime>();
            if (gameDateTime != null)
            {
                // A missing date-time response leaves the old timestamp, so the next
                // GetGvgGameResult request reuses it.
                this.m_lastUpdateTimeStamp = gameDateTime.gameDateTime;
            }
            // This is reached only after every status check above has passed.
            this.m_stopUpdateTimer = false;
            // Runs last so that it sees every field filled in during this round. The GvG BGM is
            // selected after the screen is set up.
            this.SetupGame(prevStatus, afterStatus);
            MonoBehaviourSingleton<BgmSelector>.Instance.ChangeBgm(BgmSelector.Bgm.GvG);
            yield break;
        }

        /// <summary>
        /// Starts a game against the currently selected enemy team and then refreshes bonus time,
        /// guild points and bonus time info before showing the result. Unlike
        /// CoRequestGetGameInformation, it always resets the auto-update timer.
        /// </summary>
        private System.Collections.IEnumerator CoRequestGetResultInformation(EventAllStarsTopWindow.SeqStatus prevStatus, EventAllStarsTopWindow.SeqStatus afterStatus)
        {
            this.m_stopUpdateTimer = true;
            this.m_autoUpdateTimer = 0f;
            Zentenix.ProtocolService.StartGvgGame service = new Zentenix.ProtocolService.StartGvgGame();
            service.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            // The team comes from the selected enemy guild team, and the guild point amount comes
            // from m_useGuildPoint. Both must be set before this coroutine starts.
            service.request.teamId = this.m_currentEnemyGuildTeam.m_enemyGuildMemberInfo.member.teamId;
            service.request.useGuildPoint = this.m_useGuildPoint;
            // The check below reads m_startGvgGameResponse, which this callback fills in. For the
            // check to see this request's outcome, the callback has to run before the request
            // finishes yielding.
            service.onReceiveResponse += new Zentenix.ProtocolService.ProtocolServiceBase.OnReceiveResponse(this.OnReceiveStartGvgGame);
            yield return ProtocolManager.Request(service, -1f);
            // A non-zero status other than 4103 already got its dialog in the callback, so the
            // coroutine just stops. With 4103 it continues as if the game had started.
            if (this.m_startGvgGameResponse.status != 0 && this.m_startGvgGameResponse.status != 4103)
            {
                yield break;
            }
            // The follow-up requests run only after the game start has been accepted, and they go
            // out together as one multi-API call.
            ProtocolServiceList serviceList = new ProtocolServiceList();

            Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec getGvgBonusTimeRemainingSec = new Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec();
            getGvgBonusTimeRemainingSec.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList.Add(getGvgBonusTimeRemainingSec);

            Zentenix.ProtocolService.GetGuildPointInfo getGuildPointInfo = new Zentenix.ProtocolService.GetGuildPointInfo();
            getGuildPointInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList.Add(getGuildPointInfo);

            Zentenix.ProtocolService.GetGvgBonusTimeInfo getGvgBonusTimeInfo = new Zentenix.ProtocolService.GetGvgBonusTimeInfo();
            getGvgBonusTimeInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList.Add(getGvgBonusTimeInfo);

            // A failed multi-API call ends the coroutine without a dialog and without clearing
            // m_stopUpdateTimer.
            Zentenix.ProtocolService.ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
            yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
            if (!multiApi.isSuccess)
            {
                yield break;
            }
            // Same handling as in the game-information round: a null response skips its Setup
            // call, and a non-zero status shows the closing dialog and stops.
            this.m_getGvgBonusTimeRemainingSecResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec>() as Zentenix.ProtocolService.GetGvgBonusTimeRemainingSec.Response);
            if (this.m_getGvgBonusTimeRemainingSecResponse != null)
            {
                if (this.m_getGvgBonusTimeRemainingSecResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgBonusTimeRemainingSecResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupBonusTime();
            }
            this.m_getGuildPointInfoResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGuildPointInfo>() as Zentenix.ProtocolService.GetGuildPointInfo.Response);
            if (this.m_getGuildPointInfoResponse != null)
            {
                if (this.m_getGuildPointInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGuildPointInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupGuildPointInfo();
            }
            // The bonus time info is requested only in this coroutine. Its Setup call runs after
            // the points are refreshed.
            this.m_getGvgBonusTimeInfoResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGvgBonusTimeInfo>() as Zentenix.ProtocolService.GetGvgBonusTimeInfo.Response);
            if (this.m_getGvgBonusTimeInfoResponse != null)
            {
                if (this.m_getGvgBonusTimeInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGvgBonusTimeInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupBonusTimeInfo();
            }
            // Reached only when all three responses passed. SetupResult then builds the result
            // display from the fields refreshed here.
            this.m_stopUpdateTimer = false;
            this.SetupResult();
            yield break;
        }
        /// <summary>
        /// Response callback for StartGvgGame. A null or mistyped response returns early with no
        /// dialog, which leaves m_startGvgGameResponse null for the coroutine's check.
        /// </summary>
        private void OnReceiveStartGvgGame(Zentenix.ProtocolService.ProtocolServiceBase response)
        {
            this.m_startGvgGameResponse = (response.responseObject as Zentenix.ProtocolService.StartGvgGame.Response);
            if (this.m_startGvgGameResponse == null)
            {
                return;
            }
            // Status 0 and status 4103 show no dialog. Every other status shows the error dialog.
            if (this.m_startGvgGameResponse.status != 0 && this.m_startGvgGameResponse.status != 4103)
            {
                this.ShowStatusErrorDialog(this.m_startGvgGameResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    // The lambda reads the field when the button is pressed, not when the dialog
                    // is created. For status 4105 the window goes back to the Top sequence instead
                    // of closing.
                    if (this.m_startGvgGameResponse.status == 4105)
                    {
                        this.m_requestSeqStatus = EventAllStarsTopWindow.SeqStatus.Top;
                        return;
                    }
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
            }
        }
        /// <summary>
        /// Refreshes guild points and their recovery info. When toResult is set and the points
        /// cover m_useGuildPoint, it requests the Result sequence. onAction is invoked only on the
        /// success path at the end.
        /// </summary>
        private System.Collections.IEnumerator CoRequestGetGuildPointInformation(bool toResult, System.Action onAction = null)
        {
            // Stops the update timer and resets the auto-update time, just as the result flow
            // does.
            this.m_stopUpdateTimer = true;
            this.m_autoUpdateTimer = 0f;
            ProtocolServiceList serviceList = new ProtocolServiceList();

            Zentenix.ProtocolService.GetGuildPointInfo getGuildPointInfo = new Zentenix.ProtocolService.GetGuildPointInfo();
            getGuildPointInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList.Add(getGuildPointInfo);

            Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo getGvgGuildPointRecoverInfo = new Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo();
            getGvgGuildPointRecoverInfo.request.eventId = this.m_getGvgEventInfoResponse.eventId;
            serviceList.Add(getGvgGuildPointRecoverInfo);

            // Both requests go out as one multi-API call, and a failed call ends the coroutine
            // with no dialog.
            Zentenix.ProtocolService.ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
            yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
            if (!multiApi.isSuccess)
            {
                yield break;
            }
            // A null point response skips SetupGuildPointInfo, but the comparison further down
            // still reads this field.
            this.m_getGuildPointInfoResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGuildPointInfo>() as Zentenix.ProtocolService.GetGuildPointInfo.Response);
            if (this.m_getGuildPointInfoResponse != null)
            {
                if (this.m_getGuildPointInfoResponse.status != 0)
                {
                    this.ShowStatusErrorDialog(this.m_getGuildPointInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                    {
                        base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                    }));
                    yield break;
                }
                this.SetupGuildPointInfo();
            }
            // The recover info is only stored and checked for a status error here.
            this.m_getGvgGuildPointRecoverInfoResponse = (serviceList.GetServiceResponse<Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo>() as Zentenix.ProtocolService.GetGvgGuildPointRecoverInfo.Response);
            if (this.m_getGvgGuildPointRecoverInfoResponse != null && this.m_getGvgGuildPointRecoverInfoResponse.status != 0)
            {
                this.ShowStatusErrorDialog(this.m_getGvgGuildPointRecoverInfoResponse.status, new System.Action<SystemDialogManager.Button>((SystemDialogManager.Button s) =>
                {
                    base.Close(Zentenix.Define.CommonDefine.QuestLink.Null);
                }));
                yield break;
            }
            // The cost is compared with the sum of the two point pools. For example,
            // m_useGuildPoint 3 with gp 2 and yellGp 1 gives 3 <= 3, so Result is requested. With
            // gp 1 and yellGp 1 the sum is 2, so the sequence stays unchanged.
            if (toResult && this.m_useGuildPoint <= this.m_getGuildPointInfoResponse.gp + this.m_getGuildPointInfoResponse.yellGp)
            {
                // This sets only the requested sequence status. The move itself is handled by
                // whatever code reads m_requestSeqStatus.
                this.m_requestSeqStatus = EventAllStarsTopWindow.SeqStatus.Result;
            }
            this.m_stopUpdateTimer = false;
            // Invoked after the timer flag is cleared. Any early yield break above skips it, so
            // the caller's action does not run on an error.
            onAction.Call();
            yield break;
        }
        /// <summary>
        /// Writes the own guild's total and today's win counts to their labels from the stored
        /// win-info response. CoRequestGetGameInformation calls it only after that response has
        /// passed its status check.
        /// </summary>
        public void SetupWinInfo()
        {
            this.m_gameTotalWinNumLabel.Text = this.m_getGvgOwnGuildWinInfoResponse.totalWinNum.ToString();
            this.m_gameTodaysWinNumLabel.Text = this.m_getGvgOwnGuildWinInfoResponse.todaysWinNum.ToString();
        }
    }
}
