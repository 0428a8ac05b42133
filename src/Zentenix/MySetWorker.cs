/*
 * Loads, shows, applies and saves numbered team setups ("my sets") for the team organization
 * screen, driven by cues. A TeamOrganization OpenMySet cue stores the current team as
 * organizationData and fetches set 1. MySet cues then fetch other sets, open the load and save
 * windows with currentMySetNo, apply the chosen set to the current team, or upload the current
 * team into it. Fetched and saved sets are cached in OrganizationDic by set number, so a set is
 * requested from the server only until it is cached. Server work runs in coroutines that wait on
 * each request and stop early when the daily-process check returns LateAtNight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Random = UnityEngine.Random;
using static Zentenix.Cue;

namespace Zentenix
{
	/// <summary>
	/// Registered on both cue streams in Start and removed in OnDestroy. The handlers share the
	/// fields below, so a fetch coroutine that finishes late overwrites currentMySetNo and
	/// currentMyset with whatever set it fetched.
	/// </summary>
	public class MySetWorker : MonoBehaviourExtends, ICueReceiver<TeamOrganizationCue>, ICueReceiver<MySetCue>
	{
		/// <summary>
		/// One set: its number, team lineup and manager and coach data. The parameterless
		/// constructor gives empty team and manager objects, which serve as placeholders until a
		/// fetch fills them.
		/// </summary>
		[Serializable]
		public class OrganizationData
		{
			public int mySetNo;		    // マイセット番号
			public TeamOrganizationInfo team;
			public ManagerInfo managerInfo;

			public OrganizationData()
			{
				team = new TeamOrganizationInfo();
				managerInfo = new ManagerInfo();
			}

			/// <summary>
			/// Stores the given references as they are. DecideLoad passes a deep-copied team
			/// together with the cached managerInfo.
			/// </summary>
			public OrganizationData(int mySetNo, TeamOrganizationInfo info, ManagerInfo mInfo)
			{
				this.mySetNo = mySetNo;
				this.team = info;
				this.managerInfo = mInfo;
			}
		}

		private CallBackTable<TeamOrganizationCue> callBackTable;
		private CallBackTable<MySetCue> callBackTableMySet;
		private OrganizationData organizationData;					// 通知を受けた情報
		private OrganizationData currentMyset;						// 割り当てられたマイセット
		/// <summary>
		/// The set number used by the load and save windows and by DecideLoad and DecideSave. It
		/// starts at 1 and changes only when a fetch or save finishes.
		/// </summary>
		private int currentMySetNo = 1;
		/// <summary>
		/// Cache of sets keyed by set number. FixMySetData fills it and SetMySetData overwrites
		/// entries; no entry is removed anywhere here.
		/// </summary>
		private Dictionary<int, OrganizationData> OrganizationDic;

		/// <summary>
		/// Allocates the shared data fields, which every cue handler reads, so handlers depend on
		/// Start having run.
		/// </summary>
		private void Start()
		{
			AddCueReceiver(Cue.Stream.TeamOrganization, this);
			AddCueReceiver(Cue.Stream.MySet, this);
			organizationData = new OrganizationData();
			currentMyset = new OrganizationData();
			OrganizationDic = new Dictionary<int, OrganizationData>();
		}

		private void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		#region ICueReceiver
		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			// The dispatch table is built lazily on the first cue, and OpenMySet is its only
			// entry.
			if (callBackTable == null)
			{
				callBackTable = new CallBackTable<TeamOrganizationCue>() {
					{ TeamOrganizationCue.Id.OpenMySet,			OnReceivedCue_OpenMySet },
				};
			}
			callBackTable.Execute(cue);
		}

		// マイセットを開く
		public void OnReceivedCue_OpenMySet(TeamOrganizationCue cue)
		{
			// 通知されたマイセットを保持
			organizationData = (OrganizationData)cue.parameter;

			// Opening always shows set 1, taken from the cache when present. If the daily-process
			// check stops the fetch, none of the three cues is posted. FixNowTeam carries the
			// notified team, while FirstUpdate carries set 1.
			StartCoroutine(FixMySetData(1, data =>
			{
				currentMySetNo = data.mySetNo = 1;
				currentMyset = data;
				// UI処理に通知
				PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.OpenMainWindow));
				PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.FixNowTeam).With(organizationData));
				// 最初のチーム切替
				PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.FirstUpdate).With(data));
			}));
		}

		public void OnReceivedCue(MySetCue cue)
		{
			if (callBackTableMySet == null)
			{
				// Built once on the first MySet cue; it maps five button ids to the handlers
				// below.
				callBackTableMySet = new CallBackTable<MySetCue>() {
					{ MySetCue.Id.SelectMySet,				OnReceivedCue_SelectMySet },
					{ MySetCue.Id.DecideLoad,				OnReceivedCue_DecideLoad },
					{ MySetCue.Id.DecideSave,				OnReceivedCue_DecideSave },
					{ MySetCue.Id.SelectSave,				OnReceivedCue_SelectSave },
					{ MySetCue.Id.SelectLoad,				OnReceivedCue_SelectLoad },
				};
			}
			callBackTableMySet.Execute(cue);
		}

		// マイセット選択ボタン
		public void OnReceivedCue_SelectMySet(MySetCue cue)
		{
			// The number is set once the fetch ends, so Load and Save windows use the set last shown.
			StartCoroutine(FixMySetData((int)cue.parameter, data =>
			{
				currentMySetNo = data.mySetNo;
				currentMyset = data;
				PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.FixMySetTeam).With(data));
			}));
		}

		// マイセット読み込みボタン
		private void OnReceivedCue_SelectLoad(MySetCue cue)
		{
			// Only opens the window for the set last shown; nothing is loaded until DecideLoad
			// runs.
			PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.OpenLoadWindow).With(currentMySetNo));
		}

		// マイセット読み込み確定ボタン
		public void OnReceivedCue_DecideLoad(MySetCue cue)
		{
            // When currentMyset was set by a fetch callback, it is the cached entry itself, so the
            // deep copy below carries the notified NextStartPitcher.
            currentMyset.team.NextStartPitcher = organizationData.team.NextStartPitcher;
			// ディープコピーでデータをコピー
			TeamOrganizationInfo copy = (TeamOrganizationInfo)DeepCopyUtils.DeepCopy(OrganizationDic[currentMySetNo].team);
			OrganizationData copyData = new OrganizationData(OrganizationDic[currentMySetNo].mySetNo, copy, OrganizationDic[currentMySetNo].managerInfo);
			// 選手の怪我状態を反映
			MargeTeamOrganizationInfo(organizationData.team, copyData.team);

			// Dataレイヤー通知
			PostCue(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.DecideMyset).With(copyData));
			// 現在のチームを右下に反映
			PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.FixNowTeam).With(copyData));
		}

		// マイセット保存ボタン
		private void OnReceivedCue_SelectSave(MySetCue cue)
		{
			PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.OpenSaveWindow).With(currentMySetNo));
		}

		// マイセット保存確定ボタン
		public void OnReceivedCue_DecideSave(MySetCue cue)
		{
			// Saves the notified team, not the displayed set, under currentMySetNo.
			StartCoroutine(SetMySetData(organizationData, currentMySetNo));
		}
		#endregion

		#region 保存
		// マイセットを保存
		IEnumerator SetMySetData(OrganizationData data, int mySetNo)
		{
			// The order is sent first. The manager info is sent only if the order step passes the
			// daily-process check.
			var orderRequest = RequestUpdateMySetOrder(0, mySetNo, data);
			yield return WaitTask(orderRequest);

			// DayChange falls through and the save continues. LateAtNight ends the coroutine, so
			// nothing is cached and no cue is posted.
			var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(orderRequest.response.result, orderRequest.response.status);
			yield return WaitTask(task);
			if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.DayChange)
			{
			}
			else if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
			{
				yield break;
			}

			var mangerInfoRequest = RequestSetMySetManagerInfo(0, mySetNo, data);
			yield return WaitTask(mangerInfoRequest);

			task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(mangerInfoRequest.response.result, mangerInfoRequest.response.status);
			yield return WaitTask(task);
			if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.DayChange)
			{
			}
			else if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
			{
				yield break;
			}

			currentMySetNo = mySetNo;

			// Caches a deep copy of the field organizationData, which is the same object
			// DecideSave passes as data. Later edits to the notified team therefore leave the
			// saved set unchanged.
			OrganizationDic[currentMySetNo] = (OrganizationData)DeepCopyUtils.DeepCopy(organizationData);
			OrganizationDic[currentMySetNo].mySetNo = mySetNo;
			PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.FixMySetTeam).With(OrganizationDic[currentMySetNo]));
		}
		#endregion

		#region 取得
		/// <summary>
		/// A coroutine, so it hands the set to action instead of returning it. On a cache hit no
		/// request is made. On a miss it reads manager info, then the first-team list, builds the
		/// set from a copy of organizationData and caches it. A LateAtNight result at either step
		/// ends the coroutine before caching and before action runs.
		/// </summary>
		IEnumerator FixMySetData(int mySetNo, Action<OrganizationData> action = null)
		{
			OrganizationData data;

			if (!OrganizationDic.TryGetValue(mySetNo, out data))
			{
				data = new OrganizationData();

				var managerCardInfo = new ManagerCardInfo();
				var coroach1CardInfo = new ManagerCardInfo();
				var coroach2CardInfo = new ManagerCardInfo();
				var managerInfo = new ManagerInfo();

				// Every call in this class passes gameType 0.
				var managerInfoRequest = RequestGetMySetManagerInfo(0, mySetNo);
				yield return WaitTask(managerInfoRequest);

				var response = managerInfoRequest.response;
				var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(response.result, response.status);
				yield return WaitTask(task);
				if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.DayChange)
				{
				}
				else if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
				{
					yield break;
				}

				{
					// Fills the three card infos from the response's ids, rarity, remaining and
					// contract flag. They are attached to managerInfo only if the lineup counts
					// below check out.
					managerInfo.firstManagerDefaultData = response;
					managerInfo.firstManagerData.spec = ApplicationModel.Instance.GetManagerSpec(response.managerId);
					managerInfo.firstCoach1Data.spec = ApplicationModel.Instance.GetManagerSpec(response.coach1Id);
					managerInfo.firstCoach2Data.spec = ApplicationModel.Instance.GetManagerSpec(response.coach2Id);

					managerCardInfo.planLineId = response.managerId;
					managerCardInfo.rarity = response.rarity;
					managerCardInfo.remaining = response.remaining;
					managerCardInfo.contractFlag = response.contractFlag;

					coroach1CardInfo.planLineId = response.coach1Id;
					coroach1CardInfo.rarity = response.coach1Rarity;
					coroach1CardInfo.remaining = response.coach1Remaining;
					coroach1CardInfo.contractFlag = response.coach1ContractFlag;

					coroach2CardInfo.planLineId = response.coach2Id;
					coroach2CardInfo.rarity = response.coach2Rarity;
					coroach2CardInfo.remaining = response.coach2Remaining;
					coroach2CardInfo.contractFlag = response.coach2ContractFlag;
				}

				var firstTeamListRequest = RequestGetMySetFirstTeamList(0, mySetNo);
				yield return WaitTask(firstTeamListRequest);

				var firstTeamList = firstTeamListRequest.response;
				task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(firstTeamList.result, firstTeamList.status);
				yield return WaitTask(task);
				if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.DayChange)
				{
				}
				else if ((TeamOrganizationSceneWorker.DailyProcess)(int)task.Result == TeamOrganizationSceneWorker.DailyProcess.LateAtNight)
				{
					yield break;
				}

				{
					// Starts from a deep copy of the notified team, so fields the first-team list
					// doesn't set keep their notified values and organizationData itself is
					// untouched.
					data = (OrganizationData)DeepCopyUtils.DeepCopy(organizationData);
					// Playerを上書く
					var info = data.team;
					// 9, 6 and 3 match the fielder, rotation and middle-relief slot ranges that
					// RequestUpdateMySetOrder sends. On any other count, such as 8 fielders, the
					// team becomes an empty TeamOrganizationInfo and data keeps the notified
					// managerInfo from the copy.
					if (firstTeamList.fieldPlayers.Count == 9 && firstTeamList.pitchers.Count == 6 && firstTeamList.middleRelievers.Count == 3)
					{
						info.UpdateFirstTeam(firstTeamList);

						// Managerを上書く
						managerInfo.firstManagerData.info = managerCardInfo;
						managerInfo.firstCoach1Data.info = coroach1CardInfo;
						managerInfo.firstCoach2Data.info = coroach2CardInfo;

						data.managerInfo = managerInfo;
					}
					else
					{
						 var str = "選手情報数が正しくないもしくはマイセット登録されていない可能性あり\n";
						 str += "fieldPlayers : " + firstTeamList.fieldPlayers.Count + " BatterCounts : " + TeamOrganizationInfo.BatterCounts + "\n";
						 str += "pitchers : " + firstTeamList.pitchers.Count + " StarterCounts : " + TeamOrganizationInfo.StarterCounts + "\n";
						 str += "middleRelievers : " + firstTeamList.middleRelievers + " MiddleCountse : " + TeamOrganizationInfo.MiddleCounts;
						info = new TeamOrganizationInfo();
					}
					data.team = info;
				}

				// A set holding the empty team is cached too, so it is not requested again.
				OrganizationDic[mySetNo] = data;
			}
			else
			{
			}

			// Runs on hits and misses alike, keeping the entry's number in step with its key.
			OrganizationDic[mySetNo].mySetNo = mySetNo;
			action.Call(OrganizationDic[mySetNo]);
		}
		#endregion

		#region 正規化処理
		// チームの情報が変わっているデータがあったら上書きする
		bool MargeTeamOrganizationInfo(TeamOrganizationInfo before, TeamOrganizationInfo after)
		{
			// プレイヤーの数が違うなら、チームメンバー変更があったということで正規化しない
			if (before.Player.Count != after.Player.Count)
			{
				return false;
			}

			// 通常TeamOrganizationInfoの変化できるのはpitcherのみだが、優先順位をつけるため全てチェックする
			bool marge = false;
			// marge only moves from false to true, so it ends true if any slot was marked.
			for (int i = 0; i < before.Player.Count; i++)
			{
				if (before.Player[i].playerId == 0 && after.Player[i].playerId == 0)
				{
					after.Player[i].isChanged = false;
				}
				else if (before.Player[i].isChanged)
				{
					marge = after.Player[i].isChanged = true;
				}
				else if (before.Player[i].playerId != after.Player[i].playerId)
				{
					marge = after.Player[i].isChanged = true;
				}
				else if (before.Player[i].originalId != after.Player[i].originalId)
				{
					marge = after.Player[i].isChanged = true;
				}
				else if (before.Player[i].PositionId != after.Player[i].PositionId)
				{
					marge = after.Player[i].isChanged = true;
				}
				else
				{
				}
			}

			// TeamOrganizationInfoの変更があったかどうかを上書く
			after.isChanged = marge;

			// Assumes after.Player has at least 25 slots, the fixed count RequestUpdateMySetOrder
			// also uses. Slots with no entry in the player info table are skipped.
			for (int i = 0; i < 25; i++)
			{
				var player = after.Player[i];
				PlayerInfo info;
				if (!after.TryGetValuePlayerInfoTable(player, out info))
				{
					continue;
				}

				// When IsStuding is true, the ids are cleared both in the info table and in the
				// slot. SetPlayerInfoTable receives player before its ids are cleared.
				if (info.IsStuding())
				{
					info.playerId = 0;
					info.cardId = 0;
					info.originalPlayerId = 0;

					after.SetPlayerInfoTable(player, info);

					// PlayerDataを再生成できないので、再作成
					player.playerId = 0;
					player.teamId = 0;
					player.originalId = 0;
					// The edited local is written back into slot i.
					after.Player[i] = player;
				}
				else
				{
				}
			}

			return true;
		}
		#endregion

		#region API
		//　マイセット（選手情報）登録・更新/マイセット（選手情報）取得
		ProtocolService.GetMySetManagerInfo RequestGetMySetManagerInfo(int gameType, int mySetNo, Action<ProtocolService.GetMySetManagerInfo.Response> onAction = null)
		{
			// Returned to the coroutine, which waits on it and reads response directly. onAction
			// runs only on an OK status; any other status shows a server error dialog.
			var service = new ProtocolService.GetMySetManagerInfo();
			service.request.gameType = gameType;
			service.request.setNo = mySetNo;
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				var response = s.responseObject as ProtocolService.GetMySetManagerInfo.Response;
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
		ProtocolService.SetMySetManagerInfo RequestSetMySetManagerInfo(int gameType, int mySetNo, OrganizationData data, Action<ProtocolService.SetMySetManagerInfo.Response> onAction = null)
		{
			var service = new ProtocolService.SetMySetManagerInfo();
			service.request.gameType = gameType;
			service.request.setNo = mySetNo;
			// managerId comes from the default data, but the coach ids come from spec.CardId;
			// startingPitcher is sent as gamesStarted.
			service.request.managerId = data.managerInfo.firstManagerDefaultData.managerId;
			service.request.coach1Id = data.managerInfo.firstCoach1Data.spec.CardId;
			service.request.coach2Id = data.managerInfo.firstCoach2Data.spec.CardId;
			service.request.batting = data.managerInfo.firstManagerDefaultData.batting;
			service.request.stolenBase = data.managerInfo.firstManagerDefaultData.stolenBase;
			service.request.bunt = data.managerInfo.firstManagerDefaultData.bunt;
			service.request.pinchHitter = data.managerInfo.firstManagerDefaultData.pinchHitter;
			service.request.gamesStarted = data.managerInfo.firstManagerDefaultData.startingPitcher;

			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				var response = s.responseObject as ProtocolService.SetMySetManagerInfo.Response;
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

		//　1軍チーム編成登録・更新/1軍チーム編成取得
		ProtocolService.GetMySetFirstTeamList RequestGetMySetFirstTeamList(int gameType, int mySetNo, Action<ProtocolService.GetMySetFirstTeamList.Response> onAction = null)
		{
			var service = new ProtocolService.GetMySetFirstTeamList();
			service.request.gameType = gameType;
			service.request.setNo = mySetNo;
			// includeSlump is 1 only for gameType 0, which every call here passes.
			if (gameType == 0)
			{
				service.request.includeSlump = 1;
			}
			else
			{
				service.request.includeSlump = 0;
			}
			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				var response = s.responseObject as ProtocolService.GetMySetFirstTeamList.Response;
				if (ProtocolCommon.IsStatusOkInTeamOrganization(response.status))
				{
					var ids = new List<long>();

					// Collects the originalId of every detail so their player info can be fetched
					// before onAction runs.
					foreach (var detail in response.originalDetails)
					{
						ids.Add(detail.originalId);
					}
					if (ids.Count == 0)
					{
						// 編成変更で変更可能枚数が0の場合もaddしないので通る
						onAction.Call(response);
						return;
					}

					// isHold stays true until GetOriginalPlayerInfo answers, and onAction waits
					// for that answer.
					service.isHold = true;
					ProtocolCommon.GetOriginalPlayerInfo(ids, response2 =>
					{
						service.isHold = false;
						onAction.Call(response);
					});
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
					// Unlike the other requests, this one also runs onAction after an error
					// status.
					onAction.Call(response);
				}
			};
			return service;
		}
		
		ProtocolService.UpdateMySetOrder RequestUpdateMySetOrder(int gameType, int mySetNo, OrganizationData data, Action<ProtocolService.UpdateMySetOrder.Response> onAction = null)
		{
			var service = new ProtocolService.UpdateMySetOrder();

			service.request.fieldPlayers = new List<FieldOrder>();
			service.request.benchPlayers = new List<long>();
			service.request.pitchers = new List<PitcherOrder>();
			service.request.middleRelievers = new List<long>();
			service.request.gameType = gameType;
			service.request.setNo = mySetNo;

			// Slots map by index: 0 to 8 are fielders with batting order i+1 (slot 0 gives order
			// 1); 9 to 13 are the bench; 14 to 19 are starters with rotation i-13 (slot 14 gives
			// 1, slot 19 gives 6); 20 to 22 are middle relievers; 23 is the setupper; 24 is
			// prevention.
			for (int i = 0; i < 25; i++)
			{
				var player = data.team.Player[i];

				if (i < 9)
				{
					service.request.fieldPlayers.Add(new FieldOrder() {
						order = i + 1,
						playerId = player.playerId,
						position = player.PositionId
					});
				}
				else if (i <= 13)
				{
					service.request.benchPlayers.Add(player.playerId);
				}
				else if (i <= 19)
				{
					service.request.pitchers.Add(new PitcherOrder() {
						rotation = i + 1 - 14,
						playerId = player.playerId
					});
				}
				else if (i <= 22)
				{
					service.request.middleRelievers.Add(player.playerId);
				}
				else if (i == 23)
				{
					service.request.setupper = player.playerId;
				}
				else if (i == 24)
				{
					service.request.prevention = player.playerId;
				}
			}

			ProtocolManager.Request(service);
			service.onReceiveResponse += s =>
			{
				var response = s.responseObject as ProtocolService.UpdateMySetOrder.Response;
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
