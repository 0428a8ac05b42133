/*
 * Drives an older team-colour flow against the server for the team's CurrentTeam. The sidebar
 * TeamColor button fetches colour info, runs the daily-process check, then posts GoToMain with
 * players and response and opens the colour UI. Back saves each frame's chosen colour, but only
 * while teamColorPanel.isWork is set. TeamColor cues either request affected-player data, posted
 * as OpenEffectPanel, or use a colour ticket and post an updated ticket dialog. Each Request
 * method sends its call, shows a server error on a bad status and still invokes its callback;
 * Start must run first because it fetches team and creates the reused payloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
	public class TeamColorWorkerOld : MonoBehaviourExtends
	, ICueReceiver<TeamColorCue>
	, ICueReceiver<TeamOrganizationCue>
	{
		#region variable
		/// <summary>
		/// Supplies settingColorListItemProperty, isChanged and the decide button when saving on
		/// Back.
		/// </summary>
		public TeamColorMainPanelOld teamColorMainPanel;
		public TeamColorPanel teamColorPanel;

		/// <summary>
		/// Days added to the ticket dialog's day count after a ticket is used, so 5 becomes 25.
		/// </summary>
		const int extendDays = 20;
		#endregion variable

		#region Cache

		private Cue.CallBackTable<TeamColorCue> callBackTeamColorTable;
		private Cue.CallBackTable<TeamOrganizationCue> callBackTeamOrganizationTable;

		/// <summary>
		/// ticketDialogParam and playersAndTeamColorInfo are created once in Start and reused for
		/// every post. effectPlayersAndTeamInfo is rebuilt on each request.
		/// </summary>
		TeamOrganizationCue.TicketDialogParam ticketDialogParam;
		TeamColorCue.PlayersAndTeamColorInfo playersAndTeamColorInfo;
		TeamColorCue.EffectPlayersAndTeamInfo effectPlayersAndTeamInfo;

		/// <summary>
		/// Read from the TeamOrganizationSceneWorker on the same GameObject. Its CurrentTeam is the
		/// type sent with every request.
		/// </summary>
		TeamOrganizationInfo team;

		#endregion Cache

		/// <summary>
		/// Set only after CoStartTeamColor passes the daily and status checks. Nothing in this
		/// class resets it.
		/// </summary>
		public bool IsChecked { get; private set; }

		#region Monobehaviour
		void Start()
		{
			// CueHandlingReceiver
			AddCueReceiver( Cue.Stream.TeamColor, this );
			AddCueReceiver( Cue.Stream.TeamOrganization, this );


			playersAndTeamColorInfo = new TeamColorCue.PlayersAndTeamColorInfo();
			ticketDialogParam = new TeamOrganizationCue.TicketDialogParam();
			team = GetComponent<TeamOrganizationSceneWorker>().Team;
		}
		void Update() { }

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		#endregion Monobehaviour

		#region Request
		/// <summary>
		/// Returns the service so callers can wait on it with WaitTask and then read
		/// service.response. The response handler is attached right after Request is issued.
		/// </summary>
		ProtocolService.GetTeamColorInfo RequestGetTeamColorInfo( int type, Action<ProtocolService.GetTeamColorInfo.Response> onAction = null )
		{
			var service = new ProtocolService.GetTeamColorInfo();
			service.request.type = type;
			ProtocolManager.Request( service, -1f );

			service.onReceiveResponse += delegate( ProtocolService.ProtocolServiceBase s )
			{
				var response = s.responseObject as ProtocolService.GetTeamColorInfo.Response;

				// The OK branch is empty: only a failing status needs extra work, and the callback
				// runs in both cases.
				if( ProtocolCommon.IsStatusOkInTeamOrganization( response.status ))
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				onAction.Call( response );
			};
			return service;
		}

		/// <summary>
		/// Same pattern as the other requests, sending the colour numbers whose affected players
		/// are wanted.
		/// </summary>
		ProtocolService.GetColorEffectedPlayerInfo RequestGetColorEffectedPlayerInfo( List<int> idList, int type, Action<ProtocolService.GetColorEffectedPlayerInfo.Response> onAction = null )
		{
			var service = new ProtocolService.GetColorEffectedPlayerInfo();
			service.request.teamColorNos = idList;
			service.request.type = type;
			ProtocolManager.Request( service, -1f );

			service.onReceiveResponse += delegate( ProtocolService.ProtocolServiceBase s )
			{
				var response = s.responseObject as ProtocolService.GetColorEffectedPlayerInfo.Response;

				if( ProtocolCommon.IsStatusOkInTeamOrganization( response.status ))
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				onAction.Call( response );
			};
			return service;
		}

		/// <summary>
		/// Sends every frame's colour choice for team.CurrentTeam.
		/// </summary>
		ProtocolService.UpdateSettingTeamColor RequestUpdateSettingTeamColor(
			List<Zentenix.ProtocolService.Param.TeamColorFrameParam> paramList, Action<ProtocolService.UpdateSettingTeamColor.Response> onAction = null )
		{
			var service = new ProtocolService.UpdateSettingTeamColor();
			var type = team.CurrentTeam;
			service.request.type = type;
			service.request.frameParams = paramList;
			ProtocolManager.Request( service, -1f );

			service.onReceiveResponse += delegate( ProtocolService.ProtocolServiceBase s )
			{
				var response = s.responseObject as ProtocolService.UpdateSettingTeamColor.Response;

				if( ProtocolCommon.IsStatusOkInTeamOrganization( response.status ))
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				onAction.Call( response );
			};
			return service;
		}

		/// <summary>
		/// The callback receives only response.date, which CoUseTeamColorTicket uses to set the
		/// server time.
		/// </summary>
		ProtocolService.UseTeamColorTicket RequestUseTeamColorTicket( int type, Action<string> onAction = null )
		{
			var service = new ProtocolService.UseTeamColorTicket();
			service.request.type = type;
			ProtocolManager.Request( service, -1f );

			service.onReceiveResponse += delegate( ProtocolService.ProtocolServiceBase s )
			{
				var response = s.responseObject as ProtocolService.UseTeamColorTicket.Response;

				if( ProtocolCommon.IsStatusOkInTeamOrganization( response.status ))
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				onAction.Call( response.date );
			};
			return service;
		}


		public ProtocolService.EraseTeamColorNewFlag RequestEraseTeamColorNewFlag( int type, Action<ProtocolService.EraseTeamColorNewFlag.Response> onAction = null )
		{
			var service = new ProtocolService.EraseTeamColorNewFlag();
			service.request.type = type;
			ProtocolManager.Request( service, -1f );

			service.onReceiveResponse += delegate( ProtocolService.ProtocolServiceBase s )
			{
				var response = s.responseObject as ProtocolService.EraseTeamColorNewFlag.Response;

				if( ProtocolCommon.IsStatusOkInTeamOrganization( response.status ))
				{
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}

				onAction.Call( response );
			};
			return service;
		}
		#endregion Request

		#region CueHandling
		/// <summary>
		/// ColorEffectedPlayerInfo expects a List&lt;int&gt; parameter and OpenTicketConfirm a
		/// TicketDialogParam. The `as` casts give null for any other parameter type.
		/// </summary>
		public void OnReceivedCue( TeamColorCue cue )
		{
			if( callBackTeamColorTable == null ){
				callBackTeamColorTable = new Cue.CallBackTable<TeamColorCue>{
					{ TeamColorCue.Id.ColorEffectedPlayerInfo,
						c => OnReceivedCue_ColorEffectedPlayerInfo( c, c.parameter as List<int>)},
					{ TeamColorCue.Id.OpenTicketConfirm,
						c => OnReceivedCue_OpenTicketConfirm( c, c.parameter as TeamOrganizationCue.TicketDialogParam)},
				};
			}

			callBackTeamColorTable.Execute( cue );
		}

		public void OnReceivedCue( TeamOrganizationCue cue )
		{
			if( callBackTeamOrganizationTable == null ){
				// The parameter is unboxed with a direct cast, so a parameter that is not a
				// SideBarButtonId throws InvalidCastException.
				callBackTeamOrganizationTable = new Cue.CallBackTable<TeamOrganizationCue>{
					{ TeamOrganizationCue.Id.SideBarMenuButton,
						c=>OnReceivedCue_SideBarButton(c, (TeamOrganizationCue.SideBarButtonId)c.parameter)},
				};
			}

			callBackTeamOrganizationTable.Execute( cue );
		}

		void OnReceivedCue_SideBarButton(TeamOrganizationCue cue, TeamOrganizationCue.SideBarButtonId type)
		{
			if(type == TeamOrganizationCue.SideBarButtonId.TeamColor){
				StartCoroutine(CoStartTeamColor());
			}else if(type == TeamOrganizationCue.SideBarButtonId.Back){
				// Frames with no colour are skipped, so paramList can be shorter than
				// settingColorListItemProperty.
				if(teamColorPanel.isWork){
					var paramList = new List<Zentenix.ProtocolService.Param.TeamColorFrameParam>();
					foreach(var item in teamColorMainPanel.settingColorListItemProperty){
						Zentenix.ProtocolService.Param.TeamColorFrameParam param = new Zentenix.ProtocolService.Param.TeamColorFrameParam();
						if(item.Info == null){
							continue;
						}
						param.frameId = item.FrameInfo.param.frameId;
						param.teamColorNo = item.Info.teamColorNo;
						paramList.Add(param);
					}

					RequestUpdateSettingTeamColor(paramList,
						(response) => {
						// After saving, the main panel is marked unchanged and its decide button
						// is disabled. The daily-process check then runs on the response.
						teamColorMainPanel.isChanged = false;
						teamColorMainPanel.widgets.decideButton.isEnabled = false;

						var checkDaily = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(response.result, response.status);
						WaitTask(checkDaily);
					});
				}
			}

		}

		void OnReceivedCue_ColorEffectedPlayerInfo( TeamColorCue cue, List<int> IdList )
		{
			StartCoroutine( CoGetColorEffectedPlayerInfo( IdList ));
		}

		void OnReceivedCue_OpenTicketConfirm( TeamColorCue cue, TeamOrganizationCue.TicketDialogParam param )
		{
			StartCoroutine( CoUseTeamColorTicket( param ));
		}

		/// <summary>
		/// Runs in this order: request, wait, daily check, stop on LateAtNight, stop on a bad
		/// status. Only then does it store the data and post the Data cue, followed by the UI cue.
		/// </summary>
		IEnumerator CoStartTeamColor()
		{
			var service = RequestGetTeamColorInfo(team.CurrentTeam);
			yield return WaitTask( service );
			var response = service.response;
			
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(response.result, response.status);
			yield return WaitTask(task);
			
			var dailyResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;

			// 日付チェック
			if( dailyResult == TeamOrganizationSceneWorker.DailyProcess.DayChange){
				// dailyProcess of TeamOrganizationWorker is dealing with
			}else if(dailyResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight){
				// 深夜です
				yield break;
			}

			if( !ProtocolCommon.IsStatusOkInTeamOrganization( response.status )){
				yield break;
			}

			playersAndTeamColorInfo.players = team.GetPlayerInfoList();
			playersAndTeamColorInfo.response = response;

			RealServerTime.SetRealServerTime( response.date );

			PostCue( new TeamColorCue( Cue.Category.Data, TeamColorCue.Id.GoToMain)
					.With( playersAndTeamColorInfo ));

			PostCue( new TeamColorCue( Cue.Category.UI, TeamColorCue.Id.OpenTeamColor ));

			// Marks the check as done and clears the main menu's IsChangedTeamColor flag.
			IsChecked = true;
			MonoBehaviourSingleton<ApplicationModel>.Instance.MainMenu.IsChangedTeamColor = false;
		}

		/// <summary>
		/// Joins the team's players with response.players by playerId. Team players missing from
		/// the response are left out of the effect list.
		/// </summary>
		IEnumerator CoGetColorEffectedPlayerInfo( List<int> IdList )
		{
			var service = RequestGetColorEffectedPlayerInfo( IdList, team.CurrentTeam );
			yield return WaitTask( service );
			var response = service.response;
			
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(response.result, response.status);
			yield return WaitTask(task);
			
			var dailyResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;

			// 日付チェック
			if( dailyResult == TeamOrganizationSceneWorker.DailyProcess.DayChange){
				// dailyProcess of TeamOrganizationWorker is dealing with
			}else if(dailyResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight){
				// 深夜です
				yield break;
			}

			effectPlayersAndTeamInfo = new TeamColorCue.EffectPlayersAndTeamInfo();

			var player = team.GetPlayerInfoList();
			foreach(var p in player){
				var effectPLayer = response.players.Find( a => a.playerId == p.playerId);
				if(effectPLayer != null){
					var effectInfoList = new TeamColorCue.EffectPlayerInfo(p,effectPLayer.playerParams);
					effectPlayersAndTeamInfo.players.Add(effectInfoList);
				}
			}
			
			effectPlayersAndTeamInfo.response = response;
			RealServerTime.SetRealServerTime(response.date);
			PostCue( new TeamColorCue( Cue.Category.Data, TeamColorCue.Id.OpenEffectPanel )
					.With( effectPlayersAndTeamInfo ));
		}

		IEnumerator CoUseTeamColorTicket( TeamOrganizationCue.TicketDialogParam param )
		{
			// Filled by the request callback, then applied with SetRealServerTime once both checks
			// pass.
			var resDate = string.Empty;
			var service = RequestUseTeamColorTicket( team.CurrentTeam, (date) => resDate = date );
			yield return WaitTask( service );

			var response = service.response;
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(response.result, response.status);
			yield return WaitTask(task);
			
			var dailyResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;

			// 日付チェック
			if( dailyResult == TeamOrganizationSceneWorker.DailyProcess.DayChange){
				// dailyProcess of TeamOrganizationWorker is dealing with
			}else if(dailyResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight){
				// 深夜です
				yield break;
			}

			if( !ProtocolCommon.IsStatusOkInTeamOrganization( response.status )){
				yield break;
			}

			// The dialog values are computed locally from param, not from the response. For
			// example, day 10 with 3 tickets becomes day 30 with 2 tickets.
			ticketDialogParam.type = TeamOrganizationCue.TicketDialogType.TeamColorConfirm;
			ticketDialogParam.day = param.day + extendDays;
			ticketDialogParam.ticketNum = param.ticketNum - 1;

			RealServerTime.SetRealServerTime( resDate );

			PostCue( new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog)
					.With( ticketDialogParam ));
		}

		#endregion CueHandling
	}

}
