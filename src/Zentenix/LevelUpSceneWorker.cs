/*
 * Runs the level-up scene for a ball-club building. Start waits for assets, raises the top bar,
 * subscribes to LevelUp cues and builds a LevelUpInfo from the scene parameters, then fetches its
 * preparation facility data before posting FirstUpdate. A LevelUpItemStart cue completes one
 * preparation condition on the server, updates MP on the top bar, closes the item panel and checks
 * for an owner level-up. LevelUpEnd refreshes the user status, restores the top bar depth, runs
 * the level-up or cancel action taken from the parameters and terminates the scene. A nonzero
 * server status shows an error dialog and skips the success callback.
 */
using UnityEngine;

namespace Zentenix
{
	public class LevelUpSceneWorker : SceneWorker, ICueReceiver<LevelUpCue>
	{
		Cue.CallBackTable<LevelUpCue> callBackTable;

		LevelUpInfo LevelUp;
		
		System.Action cancelAct;


		System.Action LevelUpAct;

		TopBarSceneWorker topBarScene = null;
		System.Collections.IEnumerator Start()
		{
			yield return WaitForLoadAsset();
			this.topBarScene = SceneManager.FindWorker<TopBarSceneWorker>();
			if (isPreview)
			{
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					// A preview run may lack a top bar, so one is added here.
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}
			// Paired with UndoTopBarDepth in OnReceivedCue_LevelUpEnd.
			WindowManager.ChangeTopBarDepth(20,false);
			AddCueReceiver( Cue.Stream.LevelUp, this );
			object[] param = SceneManager.GetParameter(Zentenix.ScenePattern.LevelUp_New);

			if(param != null && param.Length > 0)
			{
				// Parameter layout: [0] is the building spec id, [1] the cancel action and [2] the
				// level-up action; an entry of the wrong type leaves that action null.
				if(param[1] is System.Action) cancelAct = (System.Action)param[1];
				if (param[2] is System.Action) LevelUpAct = (System.Action)param[2];

				LevelUp = new LevelUpInfo();
				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec((int)param[0]);

				LevelUp.SetBallClubBuildingSpec(spec);

				StartCoroutine(CoGetPreparationTeamfacility());
			}
		}


		public override void OnDestroy()
		{
			this.RemoveCueReceiver( this );
			base.OnDestroy();
		}

		public void OnReceivedCue( LevelUpCue cue )
		{
			if( callBackTable == null )
			{
				callBackTable = new Cue.CallBackTable<LevelUpCue>
				{
					{ LevelUpCue.Id.LevelUpEnd,OnReceivedCue_LevelUpEnd},
					{ LevelUpCue.Id.LevelUpItemStart,OnReceivedCue_LevelUpItemStart},
				};
			}
			callBackTable.Execute( cue );
			return;
		}

		System.Collections.IEnumerator CoGetPreparationTeamfacility()
		{

			bool isFinish = false;
			RequestGetPreparationTeamfacility(LevelUp.param.type,response =>
			{
				LevelUp.SetPreparationTeamfacilityInfo(response);
				isFinish = true;
			});
			// isFinish is set only inside the success callback, so FirstUpdate is posted only
			// after the response has been stored in LevelUp; the flag is checked once per frame.
			while (!isFinish)
				yield return null;

			PostCue( new LevelUpCue( Cue.Category.Data, LevelUpCue.Id.FirstUpdate ).With(LevelUp) );
		}

		
		System.Collections.IEnumerator CoFinishPreparationTeamfacility(string conditionId)
		{
			// MP is read before the request so that the top bar can be given both the old and the
			// new amount.
			var mp = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp;
			var service = RequestFinishPreparationTeamfacility(conditionId);
			yield return WaitTask( service );

			if( service.isSuccess && service.response.status == 0 )
			{
				var Send = new HomeTownUITopBarPanel.SendUpdatePoint( TopBarSceneWorker.PointType.MP , mp, service.response.pointInfo.mp );
				PostCue( new HomeTownUICue( Cue.Category.Data, HomeTownUICue.Id.FixUITopBarPoint ).With( Send ) );
				PostCue( new TopBarCue( Cue.Category.Data, TopBarCue.Id.UpdatePoint ).With( service.response.pointInfo ) );
				
			}

			// Posted whether or not the request succeeded, so the item panel closes in both cases.
			PostCue( new LevelUpCue( Cue.Category.Data, LevelUpCue.Id.LevelUpItemPanelClose ) );

			if( service.isSuccess && service.response.status == 0 )
			{
				// The sound and the owner level-up check follow only a successful finish, after a
				// 0.3 second pause.
				yield return new WaitForSeconds( 0.3f );
				SeHandler.Instance.Play( 153 );
				var task2 = PostCue( new TopBarCue( Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent ) );
				yield return WaitTask( task2 );
			}
		}



		void OnReceivedCue_LevelUpEnd(LevelUpCue cue)
		{
			// The parameter must be a bool: true runs LevelUpAct and false runs cancelAct.
			bool isLevelUp = (bool)cue.parameter;

			HomeTownSceneWorker.RequestGetUpdateUserStatus(() =>
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.FixInformationIcon).With(MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo));
			}, false);

			WindowManager.UndoTopBarDepth();
			if( isLevelUp ) LevelUpAct();
			else cancelAct();
			// The scene terminates only after the chosen action has run.
			TerminateScene();

		}

		void OnReceivedCue_LevelUpItemStart(LevelUpCue cue)
		{
			string conditionId = (string)cue.parameter;
			StartCoroutine(CoFinishPreparationTeamfacility(conditionId));
		}
		



		public void RequestGetPreparationTeamfacility(int type, System.Action<Zentenix.ProtocolService.GetPreparationTeamfacility.Response> onAction)
		{
			var service = new Zentenix.ProtocolService.GetPreparationTeamfacility();
			service.request.type = type;

			ProtocolManager.Request(service);
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as Zentenix.ProtocolService.GetPreparationTeamfacility.Response;
				// A nonzero status shows a server error and never calls onAction.
				if ( response.status == 0 )
				{
					if( onAction != null ) onAction( response );
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError( response.status );
				}
			};
		}

        public Zentenix.ProtocolService.FinishPreparationTeamfacility RequestFinishPreparationTeamfacility(string condition, System.Action<Zentenix.ProtocolService.FinishPreparationTeamfacility.Response> onAction=null)
		{
			var service = new Zentenix.ProtocolService.FinishPreparationTeamfacility();
			service.request.type = 0;
			service.request.condition = condition;
			ProtocolManager.Request(service);
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as Zentenix.ProtocolService.FinishPreparationTeamfacility.Response;
				if (response.status == 0)
				{
					onAction?.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			// The service is returned so the caller can wait on it and read isSuccess and response
			// itself.
			return service;
		}

		private void RequestGetPointAndTaskInfo(System.Action<bool> onAction)
		{
			bool isSuccess = true;
			{
                var service = new Zentenix.ProtocolService.GetPointInfo();
				ProtocolManager.Request(service);
				service.onReceiveResponse += (s) =>
				{
					var response = s.responseObject as Zentenix.ProtocolService.GetPointInfo.Response;
					if (response.status == 0)
					{
						// topBarScene was looked up in Start and may be null; Unity's bool
						// conversion also treats a destroyed worker as false.
						if(this.topBarScene)
						{
							this.topBarScene.UpdateWidgets();
						}
						MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
					}
					else
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
					}
				};
			}
			{
                var service = new Zentenix.ProtocolService.GetTaskInfo();
				ProtocolManager.Request(service);
				service.onReceiveResponse += (s) =>
				{
					var response = s.responseObject as Zentenix.ProtocolService.GetTaskInfo.Response;
					if (response.status == 0)
					{
                        MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo = response.taskInfo;

						isSuccess = true;
					}
					else
					{
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
					}
					// Called only from the task-info handler, so it does not wait for the
					// point-info response.
					onAction?.Invoke(isSuccess);
				};
			}
		}
	}
}
