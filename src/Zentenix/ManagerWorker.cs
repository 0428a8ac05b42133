/*
 * Drives the manager and coach panel of the team organization scene. It listens on the Manager and
 * TeamOrganization cue streams and dispatches each cue id through lazily built callback tables,
 * turning cues into server requests, list openings or window openings. Fetches and saves go
 * through paired Request methods, which switch to the Gvg variants when team.CurrentTeam is 3, and
 * results are written into the shared Manager object before display cues are posted. Each
 * coroutine waits for its request, then hands the result and status to
 * TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess, and stops early only on LateAtNight.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zentenix
{
	public class ManagerWorker : MonoBehaviourExtends, ICueReceiverBase
		, ICueReceiver<ManagerCue>
		, ICueReceiver<TeamOrganizationCue>
	{


		/// <summary>
		/// Shared model filled from server responses and passed along in cues; the handlers here
		/// change this one instance and never reassign it.
		/// </summary>
		public ManagerInfo Manager = new ManagerInfo();

		public bool ManagerOpen = false;

		Cue.CallBackTable<ManagerCue> callBackTable = null;
		Cue.CallBackTable<TeamOrganizationCue> callBackTableTeam = null;

		TeamOrganizationInfo team = null;

		/// <summary>
		/// Static, so this and mySetManagerInfo can be read across instances;
		/// OnReceivedCue_FixManagerData sets them, and both a finished save and OnDestroy clear
		/// them so they do not outlive the scene.
		/// </summary>
		public static bool isChangeFromMyset = false;

		public static ManagerInfo mySetManagerInfo;

		ManagerEffectPanel managerEffectPanel = null;



		#region For Unity

		void Start()
		{
			// The worker must sit on the same GameObject as TeamOrganizationSceneWorker; team is
			// read before the receivers are registered, so every handler can use it.
			TeamOrganizationSceneWorker teamOrganizationSceneWorker = this.GetComponent<TeamOrganizationSceneWorker>();
			team = teamOrganizationSceneWorker.Team;

			AddCueReceiver(Cue.Stream.Manager, this);
			AddCueReceiver(Cue.Stream.TeamOrganization, this);
		}

		void OnDestroy()
		{
			// Disposes the effect panel, unregisters from all streams and resets the static my-set
			// state, which would otherwise carry into the next instance.
			if (managerEffectPanel != null)
			{
				managerEffectPanel.Dispose();
			}
			managerEffectPanel = null;

			RemoveCueReceiver(this);
			isChangeFromMyset = false;
			mySetManagerInfo = null;
		}
		#endregion



		public void OpenBigCard(ManagerCard info)
		{
			// Opens the BigCard scene with the card as its only argument.
			SceneManager.AddScene(ScenePattern.BigCard
					, new object[]{
					info
				}
			);
		}


		private void OnClose(object sender, object args)
		{
		}

		//------------------------------------------------------------------------------------//
		//////////////////////////////////////    OnReceivedCue    ///////////////////////////
		//------------------------------------------------------------------------------------//
		#region OnReceivedCue	

		public void OnReceivedCue(ManagerCue cue)
		{
			// The table is built on the first cue and reused for every later one.
			if ((callBackTable == null))
			{
				callBackTable = new Cue.CallBackTable<ManagerCue>
				{
					{ManagerCue.Id.MiniCardDoubleClick,OnReceivedCue_MiniCardDoubleClick},
					{ManagerCue.Id.ManagerListButton,OnReceivedCue_ManagerListButton},
					{ManagerCue.Id.Coach1ListButton,OnReceivedCue_Coach1ListButton},
					{ManagerCue.Id.Coach2ListButton,OnReceivedCue_Coach2ListButton},

					{ManagerCue.Id.TempManagerUpdate,OnReceivedCue_ManagerDataUpdate},
					{ManagerCue.Id.FixManagerData,OnReceivedCue_FixManagerData},
					{ManagerCue.Id.ManagerEffectWindow,OnReceivedCue_ManagerEffectWindow},
			

				};
			}
			callBackTable.Execute(cue);
		}

		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			// Built once on the first cue, like the Manager table above.
			if ((callBackTableTeam == null))
			{
				callBackTableTeam = new Cue.CallBackTable<TeamOrganizationCue>
				{
					{TeamOrganizationCue.Id.SideBarMenuButton,OnReceivedCue_ManagerPanelOpen},
					{TeamOrganizationCue.Id.FirstUpdate,OnReceivedCue_ManagerDataSet},
			

				};
			}
			callBackTableTeam.Execute(cue);
		}

		public void OnReceivedCue_ManagerDataUpdate(ManagerCue cue)
		{
			// The parameter must be the dictionary that RequestSetManagerInfo and
			// RequestSetGvgManagerInfo read, holding all eight keys.
			Dictionary<string, int> param = (Dictionary<string, int>)cue.parameter;
			// Each StartCoroutine runs its coroutine up to its first yield, so the set request is
			// sent before the refreshing get request, in the same frame; neither coroutine is
			// awaited here.
			StartCoroutine(CoManagerDataUpdate(param));
			// Fix表示更新
			StartCoroutine(CoManagerGetData());

			// ManagerListButton is the id this class's table maps to
			// OnReceivedCue_ManagerListButton, so after the reset the manager list is fetched
			// again.
			Manager.ResetManagerListData();
			PostCue(new ManagerCue(Cue.Category.UI, ManagerCue.Id.ManagerListButton));
		}


		// スタッフパネルが開かれた時に取得
		public void OnReceivedCue_ManagerPanelOpen(TeamOrganizationCue cue)
		{
			TeamOrganizationCue.SideBarButtonId panelId = (TeamOrganizationCue.SideBarButtonId)cue.parameter;
			// Only the Manager side bar button triggers a fetch; any other panel id returns at
			// once.
			if (panelId != Zentenix.TeamOrganizationCue.SideBarButtonId.Manager)
			{
				return;
			}
			// Passing first as true adds the transition-screen request and sends the tournament id
			// when CurrentTeam is 2.
			StartCoroutine(CoManagerGetData(true));
		}

		public void OnReceivedCue_ManagerDataSet(TeamOrganizationCue cue)
		{
			// Skipped during the tutorial, so Manager stays unfilled and no FirstManagerUpdate is
			// posted.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial) { return; }

			// Both branches fill Manager, push it into team and post FirstManagerUpdate with it;
			// unlike CoManagerGetData they do no daily-process check, and the non-Gvg call passes
			// isUpdate false, so a tournament id is sent when CurrentTeam is 2.
			if (team.CurrentTeam == 3)
			{
				RequestGetGvgManagerInfo(response =>
				{
					Manager.SetManagerData(response);
					team.SetManagerInfo(Manager);
					PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.FirstManagerUpdate).With(Manager));
				}
				);
			}
			else
			{
				RequestGetManagerInfo(false, response =>
				{
					Manager.SetManagerData(response);
					team.SetManagerInfo(Manager);
					PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.FirstManagerUpdate).With(Manager));
				}
				);
			}
		}

		public enum ManagerType
		{
			MANAGER = 0,
			COACH1 = 1,
			COACH2 = 2,
		}

		/// <summary>
		/// Shared by the three list-button handlers and CoOpenManagerList; it is read only after
		/// the request completes, so a later button press before then changes which list opens.
		/// </summary>
		ManagerType managerType;
		void OnReceivedCue_ManagerListButton(ManagerCue cue)
		{
			managerType = ManagerType.MANAGER;
			StartCoroutine(CoOpenManagerList());
		}


		void OnReceivedCue_Coach1ListButton(ManagerCue cue)
		{
			managerType = ManagerType.COACH1;
			StartCoroutine(CoOpenManagerList());
		}

		void OnReceivedCue_Coach2ListButton(ManagerCue cue)
		{
			managerType = ManagerType.COACH2;
			StartCoroutine(CoOpenManagerList());
		}

		public IEnumerator CoOpenManagerList()
		{
			var service = RequestGetManagerCardInfo(response =>
			{
				Manager.UpdateManagerListData(response);
			});
			yield return WaitTask(service);

			// The response callback fills Manager's list data; here DayChange continues like any
			// other result, and only LateAtNight stops before a list-open cue is posted.
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(service.response.result, service.response.status);
			yield return WaitTask(task);
			// 1日経過
			var dailyProcessResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.DayChange)
			{
			}
			else if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
			{
				yield break;
			}

			// Picks the open-list cue that matches the button that started this coroutine.
			switch (managerType)
			{
				case ManagerType.MANAGER:
					PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.OpenChangeList));
					break;
				case ManagerType.COACH1:
					PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.OpenChangeCoach1List));
					break;
				case ManagerType.COACH2:
					PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.OpenChangeCoach2List));
					break;
			}
		}



		IEnumerator CoManagerGetData(bool first = false)
		{
			// With first set, isUpdate becomes false; for example, first true with CurrentTeam 2
			// sends the tournament id, while a refresh with first false sends tournamentId 0.
			if (first)
			{
				var request = ProtocolCommon.RequestTransitionScreen(2);
				yield return WaitTask(request);
			}

			bool isUpdate = !first;
			ProtocolServiceBridge bridge;
			if (team.CurrentTeam == 3)
			{
				var service = RequestGetGvgManagerInfo(response =>
				{
					Manager.SetManagerData(response);
				});
				// ProtocolServiceBridge wraps either service type, so the wait and the
				// daily-process check below share one path.
				bridge = new ProtocolServiceBridge(service);
			}
			else
			{
				var service = RequestGetManagerInfo(isUpdate, response =>
				{
					Manager.SetManagerData(response);
				});
				bridge = new ProtocolServiceBridge(service);
			}
			yield return WaitTask(bridge.service);

			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
			yield return WaitTask(task);
			// 1日経過
			var dailyProcessResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.DayChange)
			{
			}
			else if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
			{
				yield break;
			}

			// 表示Update要求
			PostCue(new ManagerCue(Cue.Category.Data, ManagerCue.Id.FirstUpdate).With(new ManagerCue.ModelParam() { team = team, manager = Manager }));
		}



		IEnumerator CoManagerDataUpdate(Dictionary<string, int> rquestData)
		{
			ProtocolServiceBridge bridge;
			if (team.CurrentTeam == 3)
			{
				// onAction is null; the response matters only for its status, which is read
				// through the bridge.
				var service = RequestSetGvgManagerInfo(rquestData, null);
				bridge = new ProtocolServiceBridge(service);
			}
			else
			{
				var service = RequestSetManagerInfo(rquestData, null);
				bridge = new ProtocolServiceBridge(service);
			}
			yield return WaitTask(bridge.service);

			// The my-set state is cleared once the save request finishes and before the
			// daily-process check, so it is reset even when LateAtNight stops the coroutine.
			isChangeFromMyset = false;
			mySetManagerInfo = null;

			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(bridge.result, bridge.status);
			yield return WaitTask(task);
			// 1日経過
			var dailyProcessResult = (TeamOrganizationSceneWorker.DailyProcess)task.Result;
			if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.DayChange)
			{
			}
			else if (dailyProcessResult == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
			{
				yield break;
			}
		}





		//大きなプレイヤーカードを開く
		private void OnReceivedCue_MiniCardDoubleClick(ManagerCue cue)
		{
			// Plays sound 0, then opens the big card for the clicked card.
			SeHandler.Instance.Play(0);
			var param = (ManagerCard)cue.parameter;
			OpenBigCard(param);
		}


		private void OnReceivedCue_FixManagerData(ManagerCue cue)
		{
			// Keeps the incoming set in the static field and marks whether its first manager and
			// its policies differ from the current Manager, so code reading the static flags can
			// see what changed.
			mySetManagerInfo = (ManagerInfo)cue.parameter;
			mySetManagerInfo.IsChangedManager = mySetManagerInfo.IsChangedFirstManager(Manager);
			mySetManagerInfo.IsChangedPolicy = mySetManagerInfo.IsChangedPolicies(Manager);
			isChangeFromMyset = true;
		}

		private void OnReceivedCue_ManagerEffectWindow(ManagerCue cue)
		{
			// Panel_Set_Manager_Effect is looked up as a child of this object's parent.
			var Panel_Set_Manager_Effect = UnityExtention.FindChild(this.transform.parent.gameObject, "Panel_Set_Manager_Effect");
			var currentData = (ManagerInfo)cue.parameter;
			if (managerEffectPanel == null)
			{
				// The panel is created only on the first cue, with that cue's data; later cues
				// reopen the same instance.
				managerEffectPanel = new ManagerEffectPanel(null, Panel_Set_Manager_Effect, currentData);
			}
			managerEffectPanel.onClose += OnClose;
			managerEffectPanel.Open();
		}



#endregion



#region 通信処理

		public ProtocolService.GetManagerInfo RequestGetManagerInfo(bool isUpdate = false, Action<ProtocolService.GetManagerInfo.Response> onAction = null)
		{
			// 送信
			var service = new ProtocolService.GetManagerInfo();
			service.request.gameType = team.CurrentTeam;
			service.request.teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
			// tournamentId is filled only when CurrentTeam is 2 and this is not an update; every
			// other case sends 0.
			if (team.CurrentTeam == 2 
				&& !isUpdate)
			{
				service.request.tournamentId = team.Tournament.tournamentInfo.tournamentId;
			}
			else
			{
				service.request.tournamentId = 0;
			}
			ProtocolManager.Request(service);

			// 受信
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.GetManagerInfo.Response;
				// onAction runs only for a status that IsStatusOkInTeamOrganization accepts; any
				// other status shows a server error dialog and skips the callback.
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					var manager = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(response.managerId);
					onAction.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}

		private ProtocolService.GetManagerCardInfo RequestGetManagerCardInfo(Action<List<ManagerCard>> onAction)
		{
			// 送信
			var service = new ProtocolService.GetManagerCardInfo();
			service.request.gameType = team.CurrentTeam;
			ProtocolManager.Request(service);

			// 受信
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.GetManagerCardInfo.Response;
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					if (onAction != null)
					{
						var list = new List<ManagerCard>();
						// Each server card is paired with the spec looked up by its planLineId.
						foreach (var res in response.managerCards)
						{
							var managerCard = new ManagerCard();
							managerCard.info = res;
							managerCard.spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(res.planLineId);
							list.Add(managerCard);
						}
						// Cards with hasFlag true come first, and OrderByDescending is stable, so
						// for example [A false, B true, C false] becomes [B, A, C].
						var listOrder = list.OrderByDescending(mem => mem.info.hasFlag).ToList();
						onAction(listOrder);
					}
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}

		public ProtocolService.SetManagerInfo RequestSetManagerInfo(Dictionary<string, int> rquestData, Action<ProtocolService.SetManagerInfo.Response> onAction = null)
		{
			// 送信
			var service = new ProtocolService.SetManagerInfo();
			service.request.gameType = team.CurrentTeam;
			// All eight keys must be present; a missing key makes the Dictionary indexer throw
			// KeyNotFoundException before the request is sent.
			service.request.managerId = rquestData["managerId"];
			service.request.batting = rquestData["batting"];
			service.request.stolenBase = rquestData["stolenBase"];
			service.request.bunt = rquestData["bunt"];
			service.request.pinchHitter = rquestData["pinchHitter"];
			service.request.gamesStarted = rquestData["gamesStarted"];
			service.request.coach1Id = rquestData["coach1Id"];
			service.request.coach2Id = rquestData["coach2Id"];
			ProtocolManager.Request(service);

			// 受信
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.SetManagerInfo.Response;
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					onAction.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}

		public ProtocolService.GetGvgManagerInfo RequestGetGvgManagerInfo(Action<ProtocolService.GetManagerInfo.Response> onAction = null)
		{
			// 送信
			var service = new ProtocolService.GetGvgManagerInfo();
			service.request.eventId = team.Gvg.EventId;
			ProtocolManager.Request(service);

			// 受信
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.GetGvgManagerInfo.Response;
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					var manager = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(response.managerCardId);
					// Normalize turns the Gvg response into the GetManagerInfo.Response shape, so
					// callers can pass either variant to Manager.SetManagerData.
					onAction.Call(ProtocolService.Param.ProtocolExtension.Normalize(response));
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}


		public ProtocolService.SetGvgManagerInfo RequestSetGvgManagerInfo(Dictionary<string, int> rquestData, Action<ProtocolService.SetGvgManagerInfo.Response> onAction = null)
		{
			// 送信
			var service = new ProtocolService.SetGvgManagerInfo();
			service.request.eventId = team.Gvg.EventId;
			// Uses the same dictionary keys as RequestSetManagerInfo, but managerId fills
			// managerCardId and gamesStarted fills startingPitcher.
			service.request.managerCardId = rquestData["managerId"];
			service.request.batting = rquestData["batting"];
			service.request.stolenBase = rquestData["stolenBase"];
			service.request.bunt = rquestData["bunt"];
			service.request.pinchHitter = rquestData["pinchHitter"];
			service.request.startingPitcher = rquestData["gamesStarted"];
			service.request.coach1Id = rquestData["coach1Id"];
			service.request.coach2Id = rquestData["coach2Id"];
			ProtocolManager.Request(service);

			// 受信
			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.SetGvgManagerInfo.Response;
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					onAction.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};
			return service;
		}

#endregion
	}
	
}
