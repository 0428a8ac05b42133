/*
 * Drives a fan club screen, turning UI cues into server requests and server replies into cues back
 * to the panels. Start loads assets, raises the top bar, registers for fan club cues, fetches
 * facility and fan club data in that order, and then posts the main panel open cue carrying the
 * shared FanClubModel. Later cues go through a lazily built callback table to coroutines that each
 * pair a Request method with follow-up steps. The pennant schedule kept in the model serves as a
 * cache: several paths clear it so the next schedule request fetches it again. Leaving the screen
 * undoes the top bar depth and terminates the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// Scene worker that also receives FanClubCue so panels can drive it; the model below is the
	/// single store the request callbacks write into.
	/// </summary>
	public class FanClubSceneWorker : SceneWorker, ICueReceiver<FanClubCue>
	{
		/// <summary>
		/// Looked up or created in Start only in preview mode; otherwise it keeps whatever was
		/// assigned before Start.
		/// </summary>
		public TopBarSceneWorker topBarWorker ;

		/// <summary>
		/// Filled by the Set calls in the request callbacks; scheduleInfo and facilityInfo act as
		/// caches that skip their requests when non-null.
		/// </summary>
		public FanClubModel FanClub = new FanClubModel();


		/// <summary>
		/// The order matters: the receiver is registered before the requests start, facility data
		/// is fetched before fan club info, and the main panel open cue is posted only after both
		/// coroutines finish, so the panel gets a populated model.
		/// </summary>
		private IEnumerator Start()
		{
			yield return WaitForLoadAsset();
			// In preview the top bar scene may not exist yet, so it is added once and looked up
			// again.
			if ( isPreview ){
				topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				if( topBarWorker == null ){
					SceneManager.AddScene( ScenePattern.TopBar );
					topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
				}
			}

			// Raised here and lowered by UndoTopBarDepth in both exit handlers.
			WindowManager.ChangeTopBarDepth( 20 );

			AddCueReceiver( Cue.Stream.FanClub, this );

			yield return StartCoroutine( CoPreparationTeamfacility() );

			yield return StartCoroutine( CoRequestGetFanClubInfo() );

			PostCue( new FanClubCue( Cue.Category.Data, FanClubCue.Id.MainPanelOpen ).With( FanClub ) );
			// Each preference independently decides whether the town camera or town root is turned
			// off while this screen shows.
			if (PrefsManager.Instance.HomeTownSceneChangeActiveCamera)
			{
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera ).With( false ) );
			}
			if (PrefsManager.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot ).With( false ) );
			}

		}

		/// <summary>
		/// Unregisters before anything else so no cue reaches a half-destroyed worker, then clears
		/// the help button scene id and the big card player cache.
		/// </summary>
		public override void OnDestroy()
		{
			RemoveCueReceiver( this );
			// Searches again instead of using the field, so the current top bar worker is cleared
			// even when the field was never set.
			TopBarSceneWorker topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>( );
			if ( topBarWorker != null)
			{
				topBarWorker.HelpButton.ClearSceneId( );
			}
			BigCardSceneWorker.ClearCachePlayers( );
			base.OnDestroy( );
		}

		// ============================================================
		#region Cue
		// ============================================================
		private Cue.CallBackTable<FanClubCue> callBackTable;

		/// <summary>
		/// The table is built on the first cue and reused after that; Execute dispatches by cue id.
		/// </summary>
		public void OnReceivedCue( FanClubCue cue )
		{
			if ( callBackTable == null )
			{
				callBackTable = new Cue.CallBackTable<FanClubCue>()
				{
					{ FanClubCue.Id.HomeTownButton , OnReceivedCue_HomeTownButton } ,
					{ FanClubCue.Id.PlayerBigCardInfo , OnReceivedCue_OpenBigPlayerCard } ,
					{ FanClubCue.Id.OtherPlayerBigCardInfo , OnReceivedCue_OpenOtherBigPlayerCard } ,
					{ FanClubCue.Id.FanClubPanelEnd , OnReceivedCue_FanClubPanelEnd } ,
					{ FanClubCue.Id.FanFestPlanExecute, (c) => StartCoroutine( CoRequestExecuteFanFestPlan( ) ) },
					{ FanClubCue.Id.FanPlanResultRequest, (c) => StartCoroutine( CoRequestReportFanClubPlanResult( ) ) },

					{ FanClubCue.Id.SchedulePanelOpenRequest, (c) => StartCoroutine( CoRequestGetFanClubPennantSchedule( (int)c.parameter ) ) },
					{ FanClubCue.Id.ConfirmPanelOpenRequest, (c) => StartCoroutine( CoRequestGetFanClubExeConfirmInfo( (FanClubCue.OpenPlanConfirmParam)c.parameter ) ) },
					{ FanClubCue.Id.PlanExecuteRequest, (c) => StartCoroutine( CoRequestPlanExecuteRequest( (int)c.parameter ) ) },
					{ FanClubCue.Id.PlanChancelRequestConfirm, (c) => StartCoroutine( CoRequestGetFanClubCancelPlanInfo( (long)c.parameter ) ) },
					{ FanClubCue.Id.PlanChancelRequest, (c) => StartCoroutine( CoRequestPlanChancelRequest( (long)c.parameter ) )},
				};
			}

			callBackTable.Execute( cue );
		}


		/// <summary>
		/// Stops town movement at once, asks the main menu for the home town function, then
		/// restores the top bar depth raised in Start before ending this scene.
		/// </summary>
		private void OnReceivedCue_HomeTownButton( FanClubCue cue )
		{
			PostCue( new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.StopMovingImmidiate ) );
			PostCue( new MainMenuCue( Cue.Category.UI, MainMenuCue.Id.FuncButton ).With( MainMenuCue.FuncButtonId.HomeTown ) );
			WindowManager.UndoTopBarDepth();
			TerminateScene();
		}

		/// <summary>
		/// Terminates this scene first and then switches to the Top scene pattern.
		/// </summary>
		private void OnReceivedCue_FanClubPanelEnd( FanClubCue cue )
		{
			WindowManager.UndoTopBarDepth();
			TerminateScene();
			SceneManager.ChangeScene( ScenePattern.Top );
		}

		/// <summary>
		/// Both handlers read the same OpenBigCardParam; they differ only in display type, Full
		/// here and Other below.
		/// </summary>
		private void OnReceivedCue_OpenBigPlayerCard( FanClubCue cue )
		{
			var param = (FanClubCue.OpenBigCardParam)cue.parameter;
			BigCardSceneWorker.AddBigCardScene(param.teamId, param.playerId, true, Define.BigCard.BigCardDispType.Full, param.teamLogoId);
		}
		private void OnReceivedCue_OpenOtherBigPlayerCard( FanClubCue cue )
		{
			var param = (FanClubCue.OpenBigCardParam)cue.parameter;
			BigCardSceneWorker.AddBigCardScene(param.teamId, param.playerId, true, Define.BigCard.BigCardDispType.Other, param.teamLogoId);
		}

		// ============================================================
		#endregion
		// ============================================================


		#region SceneWorker events

		public override void OnAddedWorker( SceneWorker addedWorker )
		{
			base.OnAddedWorker( addedWorker );

		}

		/// <summary>
		/// Team info is copied from the application model first, because the figure request reads
		/// FanClub.LeagueType when it is built.
		/// </summary>
		private IEnumerator CoRequestGetFanClubInfo()
		{
			FanClub.SetTeamInfo( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo );

			var request = RequestGetFanClubFigureInfo( res =>
			{
				FanClub.SetFanClubFigureInfo( res );
			} );
			yield return WaitTask( request );
		}

		/// <summary>
		/// The callback also runs for NOT_PLANED, so the schedule cache is cleared in that case as
		/// well, but only OK refreshes and reopens the main panel; NOT_PLANED and every other
		/// status post the cancel caution panel.
		/// </summary>
		private IEnumerator CoRequestPlanChancelRequest( long frameId )
		{
			var request = RequestCancelFanClubPlan( frameId, ( res ) =>
			{
				FanClub.SetFanClubPennantSchedule( null );
			} );
			yield return WaitTask( request );

			if( request.response.status == ProtocolService.CancelFanClubPlan.Response.Status.OK)
			{
				yield return StartCoroutine( CoRequestGetFanClubInfo() );
				PostCue( new FanClubCue( Cue.Category.UI, FanClubCue.Id.MainPanelReOpen ).With(FanClubCue.ConfirmPanelType.PlanCancel) );
			}else{
				PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Cancel) );
			}

		}


		/// <summary>
		/// Whatever the reply status, the fan club info is refreshed and the main panel reopened;
		/// an ErrorFanClubExecute reply has already cleared the schedule and posted a caution panel
		/// from inside RequestExecuteFanClubPlan.
		/// </summary>
		private IEnumerator CoRequestPlanExecuteRequest( int planId )
		{
			var request = RequestExecuteFanClubPlan( planId, ( res ) =>
			{
				FanClub.SetFanClubPennantSchedule( null );
			} );
			yield return WaitTask( request );

			yield return StartCoroutine( CoRequestGetFanClubInfo() );

			PostCue( new FanClubCue( Cue.Category.UI, FanClubCue.Id.MainPanelReOpen ).With(FanClubCue.ConfirmPanelType.PlanConfirm) );
		}

		/// <summary>
		/// Uses the cached schedule when present and skips the request; the plan id is passed
		/// through unchanged so the schedule panel knows which plan opened it.
		/// </summary>
		private IEnumerator CoRequestGetFanClubPennantSchedule( int id )
		{

			if( FanClub.scheduleInfo != null )
			{

				PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.SchedulePanelOpen).With( new FanClubCue.OpenScheduleParam(){
					planID = id,
					leagueType = FanClub.LeagueType,
					info = FanClub.scheduleInfo

				}));
				yield break;
			}

			var request = RequestGetFanClubPennantSchedule( ( res ) =>
			{
				FanClub.SetFanClubPennantSchedule( res );
			} );
			yield return WaitTask( request );


			// Passes the request's response object rather than the model field; on an OK reply
			// both refer to the same schedule.
			PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.SchedulePanelOpen).With( new FanClubCue.OpenScheduleParam(){
					planID = id,
					leagueType = FanClub.LeagueType,
					info = request.response
				})
			);
		}

		/// <summary>
		/// result stays null unless the reply is OK and any original player lookup has finished, so
		/// on error statuses the coroutine stops without refreshing or posting the result event.
		/// </summary>
		private IEnumerator CoRequestReportFanClubPlanResult( )
		{
			ProtocolService.ReportFanClubPlanResult.Response result = null;
			var request = RequestReportFanClubPlanResult( ( res ) =>
			{
				result = res;
			} );
			yield return WaitTask( request );

			if( result == null) yield break;

			yield return StartCoroutine( CoRequestGetFanClubInfo() );

			PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.FanPlanResultEvent ).With(result) );

		}

		/// <summary>
		/// result starts as a new empty response, so the result cue always carries a non-null
		/// object even when the OK callback never ran; info is refreshed before the cue either way.
		/// </summary>
		private IEnumerator CoRequestExecuteFanFestPlan( )
		{
			var result = new ProtocolService.ExecuteFanFestPlan.Response();
			var request = RequestExecuteFanFestPlan( ( res ) =>
			{
				result = res;
			} );
			yield return WaitTask( request );

			yield return StartCoroutine( CoRequestGetFanClubInfo() );

			PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.FanFestPlanExecuteResult ).With(result) );
		}

		/// <summary>
		/// Skipped when facility info is already in the model; otherwise it polls each frame until
		/// the success callback sets isFinish.
		/// </summary>
		private IEnumerator CoPreparationTeamfacility()
		{
			if( FanClub.facilityInfo != null ) yield break;

			bool isFinish = false;
			ProtocolCommon.RequestGetPreparationTeamfacility(
					7,
					( response ) => {
						// The model is updated before the flag is set and the detail panel cue is
						// posted, so anything woken by the flag already sees the facility info.
						FanClub.SetFanClubFacilityInfo(response);
							isFinish = true;
							PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.DetailPanelSet ).With(response) );
					},
					(ProtocolStatusCode error ) => {
						PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Level) );
					}
				);
			while( !isFinish )
			{
				yield return null;
			}

		}
		/// <summary>
		/// ゲーム日付、時刻取得
		/// </summary>
		/// <returns>The coroutine.</returns>
		private IEnumerator CoRequestGetGameDateTime()
		{
			// Calls the game date-time request with no callback and just waits for its task.
			var request = ProtocolCommon.RequestGetGameDateTime( null);
			yield return WaitTask( request );
		}

		/// <summary>
		/// gameCnt chooses what to confirm; the reply's schedule gets the caller's planID written
		/// into it because the panel needs it, and frameId is 0 since no frame exists yet for a
		/// plan being confirmed.
		/// </summary>
		private IEnumerator CoRequestGetFanClubExeConfirmInfo( FanClubCue.OpenPlanConfirmParam param )
		{
			bool error = false;
			var request = RequestGetFanClubExeConfirmInfo( param.gameCnt,
				( response ) =>
				{
					response.fanClubPlanSchedule.planId = param.planID;
					PostCue( new FanClubCue( Cue.Category.UI , FanClubCue.Id.ConfirmPanelOpen).With( new FanClubCue.ConfirmParamParam(){
						planSchedule = response.fanClubPlanSchedule ,
						panelType = FanClubCue.ConfirmPanelType.PlanConfirm,
						frameId = 0
					} ) );
				},
				( errorRes ) =>
				{
					PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Execute) );
					error = true;
				}
			);
			yield return WaitTask( request );

			// error is set only by the ErrorFanClubExecute path; the schedule cache is then
			// dropped and the main panel reopened in its schedule error state after a fresh info
			// fetch.
			if( error )
			{
				FanClub.SetFanClubPennantSchedule( null );
				yield return StartCoroutine( CoRequestGetFanClubInfo() );
				PostCue( new FanClubCue( Cue.Category.UI, FanClubCue.Id.MainPanelReOpen ).With(FanClubCue.ConfirmPanelType.SchedulePanelError) );
			}
		}

		/// <summary>
		/// Same flow as the confirm coroutine, but keyed by frameID, which is carried into the
		/// cancel confirm panel so the later cancel request can use it.
		/// </summary>
		private IEnumerator CoRequestGetFanClubCancelPlanInfo( long frameID )
		{
			bool error = false;
			var request = RequestGetFanClubCancelPlanInfo( frameID ,
				( response ) =>
				{
					PostCue( new FanClubCue( Cue.Category.UI , FanClubCue.Id.ConfirmPanelOpen).With( new FanClubCue.ConfirmParamParam(){
						planSchedule = response.fanClubPlanSchedule ,
						panelType = FanClubCue.ConfirmPanelType.PlanCancel,
						frameId = frameID
					} ) );
				},
				( errorRes ) =>
				{
					PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Cancel) );
					error = true;
				}
			);
			yield return WaitTask( request );

			// Here error means the server replied NOT_PLANED for this frame.
			if( error )
			{
				FanClub.SetFanClubPennantSchedule( null );
				yield return StartCoroutine( CoRequestGetFanClubInfo() );
				PostCue( new FanClubCue( Cue.Category.UI, FanClubCue.Id.MainPanelReOpen ).With(FanClubCue.ConfirmPanelType.PlanCancelError) );
			}
		}

		/// <summary>
		/// The league type comes from the model, so team info must already be set.
		/// ErrorFanClubCancel is also passed to onAction, so the model still takes the figure info
		/// in that status; other non-OK statuses only show the server error dialog.
		/// </summary>
		public ProtocolService.GetFanClubFigureInfo RequestGetFanClubFigureInfo( System.Action<ProtocolService.GetFanClubFigureInfo.Response> onAction )
		{
			var service = new ProtocolService.GetFanClubFigureInfo();
			service.request.type = FanClub.LeagueType;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.GetFanClubFigureInfo.Response;
				if( response.status == ProtocolService.GetFanClubFigureInfo.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubCancel ){
					if( onAction != null ) onAction( response );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};


			return service;
		}

		/// <summary>
		/// Unlike its neighbours this returns nothing, so callers cannot wait on the task.
		/// </summary>
		public void RequestAbortFanServicePlan( long planLineId , System.Action<ProtocolService.AbortFanServicePlan.Response> onAction )
		{
			var service = new ProtocolService.AbortFanServicePlan();
			service.request.planLineId = planLineId;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.AbortFanServicePlan.Response;
				if( response.status == ProtocolService.AbortFanServicePlan.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};
		}
		/// <summary>
		/// Only OK reaches onAction; the limit-over, fan fest and any other statuses all show the
		/// server error dialog.
		/// </summary>
		public ProtocolService.ExecuteFanFestPlan RequestExecuteFanFestPlan( System.Action<ProtocolService.ExecuteFanFestPlan.Response> onAction )
		{
			var service = new ProtocolService.ExecuteFanFestPlan();

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.ExecuteFanFestPlan.Response;
				if( response.status == ProtocolService.ExecuteFanFestPlan.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				} else if ( response.status == (int)ProtocolStatusCode.ErrorFanClubLimitOver ) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				} else if ( response.status == (int)ProtocolStatusCode.ErrorFanClubFanFes ) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};

			return service;
		}
		/// <summary>
		/// On OK, an original player lookup may run before onAction; ErrorPennantUnconfirmedGame
		/// opens the unconfirmed game caution panel instead of the server error dialog.
		/// </summary>
		public ProtocolService.ReportFanClubPlanResult RequestReportFanClubPlanResult( System.Action<ProtocolService.ReportFanClubPlanResult.Response> onAction )
		{
			var service = new ProtocolService.ReportFanClubPlanResult();

			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				var response = s.responseObject as ProtocolService.ReportFanClubPlanResult.Response;
				if( response.status == ProtocolService.ReportFanClubPlanResult.Response.Status.OK )
				{
					List<long> originalPlayerIds = null;
					// Collects original player ids for entries with no card yet; for example
					// players (cardId 0, original 15), (cardId 3, original 15) and (cardId 0,
					// original 0) give the list [15]. Ids are not de-duplicated.
					if (!response.fanClubPlanResultInfo.IsNullOrEmpty())
					{
						foreach (var result in response.fanClubPlanResultInfo)
						{
							if (result.fanClubPlayerLists.IsNullOrEmpty())
							{
								continue;
							}
							foreach (var player in result.fanClubPlayerLists)
							{
								if (player.cardId == 0 && player.originalplayerId > 0)
								{
									if (originalPlayerIds == null)
									{
										originalPlayerIds = new List<long>();
									}
									originalPlayerIds.Add(player.originalplayerId);
								}
							}
						}
					}
					// With nothing to look up, onAction runs at once; the list stays null when no
					// entry matched.
					if (originalPlayerIds.IsNullOrEmpty())
					{
						if (onAction != null) onAction(response);
						return;
					}

					// The service is marked held while the original player info is fetched and
					// released just before onAction, so the outer response is delivered only after
					// the lookup reply.
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo(originalPlayerIds,
						( response2 ) =>
						{
							service.isHold = false;
							if (onAction != null) onAction(response);
						});
				} else if ( response.status == (int)ProtocolStatusCode.ErrorFanClubLimitOver ) {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				} else if( response.status == (int)ProtocolStatusCode.ErrorPennantUnconfirmedGame ) {
					PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.UnconfirmedGame) );
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};


			return service;
		}
		/// <summary>
		/// League type again comes from the model. Limit-over, cancel and other statuses show the
		/// server error dialog, while an unconfirmed game opens the caution panel; none of them
		/// reach onAction, so the cache stays as it was.
		/// </summary>
		public ProtocolService.GetFanClubPennantSchedule RequestGetFanClubPennantSchedule( System.Action<ProtocolService.GetFanClubPennantSchedule.Response> onAction )
		{
			var service = new ProtocolService.GetFanClubPennantSchedule();
			service.request.type = FanClub.LeagueType;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.GetFanClubPennantSchedule.Response;


				if( response.status == ProtocolService.GetFanClubPennantSchedule.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubLimitOver ){
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubCancel ){
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}else if( response.status == (int)ProtocolStatusCode.ErrorPennantUnconfirmedGame ){
					PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.UnconfirmedGame) );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}


			};

			return service;
		}

		/// <summary>
		/// On ErrorFanClubExecute the schedule cache is cleared here and the execute caution panel
		/// posted; only OK reaches onAction.
		/// </summary>
		private ProtocolService.ExecuteFanClubPlan RequestExecuteFanClubPlan( int planId , System.Action<ProtocolService.ExecuteFanClubPlan.Response> onAction )
		{
			var service = new ProtocolService.ExecuteFanClubPlan();
			service.request.planId = planId;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.ExecuteFanClubPlan.Response;


				if( response.status == ProtocolService.ExecuteFanClubPlan.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubLimitOver ){
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubExecute ){
					FanClub.SetFanClubPennantSchedule(null);
					PostCue( new FanClubCue( Cue.Category.Data , FanClubCue.Id.CautionPanelOpen).With(FanClubCue.ErrorType.Execute) );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}


			};

			return service;
		}

		/// <summary>
		/// NOT_PLANED is treated like OK for the callback; the caller tells them apart by status
		/// afterwards.
		/// </summary>
		private ProtocolService.CancelFanClubPlan RequestCancelFanClubPlan( long frameId , System.Action<ProtocolService.CancelFanClubPlan.Response> onAction )
		{
			var service = new ProtocolService.CancelFanClubPlan();
			service.request.frameID = frameId;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.CancelFanClubPlan.Response;


				if( response.status == ProtocolService.CancelFanClubPlan.Response.Status.OK )
				{
					if( onAction != null ) onAction( response );
				}else if( response.status == ProtocolService.CancelFanClubPlan.Response.Status.NOT_PLANED ){
					if( onAction != null ) onAction( response );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}


			};

			return service;
		}

		/// <summary>
		/// On OK the schedule is scanned for original player ids; when either id list comes back
		/// empty the response is delivered at once, otherwise it is held until the player info
		/// lookup answers. ErrorFanClubExecute goes to onErrAction rather than a dialog.
		/// </summary>
		private ProtocolService.GetFanClubExeConfirmInfo RequestGetFanClubExeConfirmInfo( int gameCnt , System.Action<ProtocolService.GetFanClubExeConfirmInfo.Response> onAction , System.Action<ProtocolService.GetFanClubExeConfirmInfo.Response> onErrAction )
		{
			var service = new ProtocolService.GetFanClubExeConfirmInfo();
			service.request.gameCnt = gameCnt;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.GetFanClubExeConfirmInfo.Response;
				if( response.status == ProtocolService.GetFanClubExeConfirmInfo.Response.Status.OK )
				{
					List<long> playerIds = new List<long>();
					List<long> teamIds = new List<long>();
					CollectOriginalPlayerIdForSchedule(response.fanClubPlanSchedule, playerIds, teamIds);
					if (playerIds.IsNullOrEmpty() || teamIds.IsNullOrEmpty())
					{
						// カード抽選詳細を取得するのにオリジナル選手IDが不要な場合
						if( onAction != null ) onAction( response );
						return;
					}

					// カード抽選詳細を取得するのにオリジナル選手IDが必要な場合
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo(playerIds, teamIds,
						(response2) =>
						{
							service.isHold = false;
							if (onAction != null) onAction(response);
						});
				}else if( response.status == (int)ProtocolStatusCode.ErrorFanClubExecute ){
					if( onErrAction != null ) onErrAction( response );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}


			};

			return service;
		}

		/// <summary>
		/// Mirrors the confirm request: the same original player lookup and hold on OK, with
		/// NOT_PLANED routed to onErrAction.
		/// </summary>
		private ProtocolService.GetFanClubCancelPlanInfo RequestGetFanClubCancelPlanInfo( long frameID , System.Action<ProtocolService.GetFanClubCancelPlanInfo.Response> onAction , System.Action<ProtocolService.GetFanClubCancelPlanInfo.Response> onErrAction )
		{
			var service = new ProtocolService.GetFanClubCancelPlanInfo();
			service.request.frameID = frameID;

			ProtocolManager.Request(service);
			service.onReceiveResponse += ( s ) => {
				var response = s.responseObject as ProtocolService.GetFanClubCancelPlanInfo.Response;
				if( response.status == ProtocolService.GetFanClubCancelPlanInfo.Response.Status.OK )
				{
					List<long> playerIds = new List<long>();
					List<long> teamIds = new List<long>();
					CollectOriginalPlayerIdForSchedule(response.fanClubPlanSchedule, playerIds, teamIds);
					if (playerIds.IsNullOrEmpty() || teamIds.IsNullOrEmpty())
					{
						// カード抽選詳細を取得するのにオリジナル選手IDが不要な場合
						if (onAction != null) onAction(response);
						return;
					}

					// カード抽選詳細を取得するのにオリジナル選手IDが必要な場合
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo(playerIds, teamIds,
						(response2) =>
						{
							service.isHold = false;
							if (onAction != null) onAction(response);
						});
				}else if( response.status == ProtocolService.GetFanClubCancelPlanInfo.Response.Status.NOT_PLANED ){
					if( onErrAction != null ) onErrAction( response );
				}else{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}


			};

			return service;
		}

		/// <summary>
		/// Builds two parallel two-element lists, own match then target match, so index 0 and 1
		/// pair each player info with its team id; both match objects must be non-null or building
		/// the lists throws NullReferenceException.
		/// </summary>
		private static void CollectOriginalPlayerIdForSchedule(ProtocolService.Param.FanClubPlanSchedule schedule, List<long> outPlayerIds, List<long> outTeamIds)
		{
			var playerInfos = new List<ProtocolService.Param.PlayerInfo>() {
				schedule.ownFanClubPlanMatch.playerInfo, schedule.targetFanClubPlanMatch.playerInfo
			};
			var teamIds = new List<long>() {
				schedule.ownFanClubPlanMatch.team_id, schedule.targetFanClubPlanMatch.team_id
			};
			// The shared helper fills the output lists; callers check them for emptiness to decide
			// whether a lookup is needed.
			ProtocolCommon.CollectOriginalPlayerId(playerInfos, teamIds, outPlayerIds, outTeamIds);
		}
		#endregion
	}
}
