/*
 * Runs the study-abroad screen. Start registers the worker for study-abroad cues and attaches the
 * immediate-completion panel. It then loads facility info, the study-abroad list and the game time
 * in that order, and only after that posts a cue that opens the main panel with the shared
 * StudyAbroadInfo. UI cues then arrive through OnReceivedCue, which routes them by id to handlers.
 * Most handlers run as coroutines that wait on a server request, update StudyAbroadInfo, refetch
 * the backup batter or pitcher list and the study-abroad list, and post a result cue back to the
 * UI. The facility level, immediate ticket and time stamp from the info response are kept in
 * fields and reused when filling completion data and sending the starting-member return. On
 * destroy the worker unregisters and sends an exit request, and a static helper computes a
 * potential value from a player's age and cost, a place spec and a facility level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	#region Enum・Const・Class・Delegate

	public class StudyAbroadSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<StudyAbroadCue>
	{
		#region Variables
		/// <summary>
		/// Maps each handled cue id to its handler. It is built on the first cue that arrives in
		/// OnReceivedCue and reused for every later cue.
		/// </summary>
		private Cue.CallBackTable<StudyAbroadCue> callBackTable;

		/// <summary>
		/// Shared model for the screen: the selected player, place and day, the backup batter and
		/// pitcher lists, facility info and the study-abroad list. Start creates it, and the
		/// request coroutines fill it.
		/// </summary>
		private StudyAbroadInfo StudyAbroad;

		/// <summary>
		/// Read in Start before the facility request, so the open-error dialog in
		/// CoRequestGetPreparationTeamfacility can show it.
		/// </summary>
		private int UsableLevel;

		/// <summary>
		/// Taken from the latest study-abroad info response and copied into the completion data
		/// handed to the immediate-completion panel.
		/// </summary>
		private int currentFacilityLevel;

		/// <summary>
		/// Taken from the latest info response. After a successful immediate return, its itemNum is
		/// overwritten with the remaining ticket count, so the next completion data shows the
		/// current count.
		/// </summary>
		private Zentenix.ProtocolService.Param.SimpleItemInfo currentImmediateTicket;

		/// <summary>
		/// Saved only when the info request is made with saveTime true, which only Start does.
		/// Later reloads keep the first value, and the starting-member immediate return sends it to
		/// the server.
		/// </summary>
		private string timeStamp;

		/// <summary>
		/// Set only when the big-card cue carries a full PlayerInfo. A bare id leaves it unchanged.
		/// </summary>
		private Zentenix.ProtocolService.Param.PlayerInfo playerInfo;
		#endregion Variables



		#region Functions
		public StudyAbroadSceneWorker()
		{
		}

		/// <summary>
		/// The order matters. The cue receiver is added first so cues posted during loading reach
		/// this worker. UsableLevel is read before the facility request that may show it.
		/// MainPanelOpen is posted only after the facility, info (with saveTime true) and game-time
		/// requests have all finished, so the panel opens on filled data.
		/// </summary>
		private System.Collections.IEnumerator Start()
		{
			AddCueReceiver(Cue.Stream.StudyAbroad, this);

			StudyAbroad = new StudyAbroadInfo();

			// A top bar scene is added only when isPreview is set and no top bar worker is found.
			if (isPreview == true)
			{
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}

			// The completion panel component is attached up front. The immediate-complete handlers
			// still look it up and add it again if it is missing.
			var go = UnityExtention.FindChild(Root.gameObject, "Panel_Abroad_Immediate_Completion", true);
			go.AddComponent<StudyAbroadImmediateCompletionPanel>();

			yield return WaitForLoadAsset();

			// Raises the top bar depth while this screen is shown. Both exit handlers call
			// UndoTopBarDepth before terminating.
			WindowManager.ChangeTopBarDepth(20);

			UsableLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBallClubBuildingUsableLevel((int)Zentenix.HomeTown.BallClubFacilityType.StudyAbroad);

			yield return StartCoroutine(CoRequestGetPreparationTeamfacility());

			yield return StartCoroutine(CoRequestGetStudyAbroadInfo(true));

			yield return StartCoroutine(CoRequestGetGameDateTime());

			PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelOpen).With(StudyAbroad));

			// Two prefs flags decide separately whether the town camera and the town root are
			// switched off while this screen is open.
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveCamera)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveCamera).With(false));
			}
			if (MonoBehaviourSingleton<PrefsManager>.Instance.HomeTownSceneChangeActiveRoot)
			{
				PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.ChangeActiveRoot).With(false));
			}
		}

		private void Update()
		{
		}

		/// <summary>
		/// The receiver is removed before the exit request is sent, so no cue reaches the worker
		/// after destruction. The exit request is sent on every destroy, whichever way the screen
		/// was left.
		/// </summary>
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			RequestExitFunction();
			base.OnDestroy();
		}

		public void OnReceivedCue(StudyAbroadCue cue)
		{
			if (callBackTable == null)
			{
				// AddStudyAbroadEnableCountStart ignores the PlayerInfo it carries:
				// RequestAddStudyEnableCount rebuilds the assignment from the current selection
				// with countUp true. StudyAbroadStart runs the same assignment coroutine with
				// countUp false. ConditionPanelOpen sends the entrance request.
				callBackTable = new Cue.CallBackTable<StudyAbroadCue>()
				{
					{ StudyAbroadCue.Id.PanelEnd, OnReceivedCue_HomeTown},
					{ StudyAbroadCue.Id.PlayerBigCardInfo, OnReceivedCue_OpenBigPlayerCard},
					{ StudyAbroadCue.Id.StudyAbroadStart, c => StartCoroutine(RequestStudyAbroadAssign(c.parameter as StudyAbroadCue.StudyAbroadParam)) },
					{ StudyAbroadCue.Id.AddStudyAbroadEnableCountStart, c => RequestAddStudyEnableCount(c.parameter as Zentenix.ProtocolService.Param.PlayerInfo) },
					{ StudyAbroadCue.Id.PlayerListButton, OnReceivedCue_PlayerListButton},
					{ StudyAbroadCue.Id.HomeTownButton, OnReceivedCue_HomeTownButton},
					{ StudyAbroadCue.Id.ImmediateComplete, OnReceivedCue_ImmediateComplete},
					{ StudyAbroadCue.Id.StartingMemberImmediateComplete, OnReceivedCue_StartingMemberImmediateComplete},
					{ StudyAbroadCue.Id.ExecuteImmediateComplete, c => StartCoroutine(OnReceivedCue_ExecuteImmediateComplete(c)) },
					{ StudyAbroadCue.Id.ExecuteStartingMemberImmediateComplete, c => StartCoroutine(OnReceivedCue_ExecuteStartingMemberImmediateComplete(c)) },
					{ StudyAbroadCue.Id.ConditionPanelOpen, c => RequestEntranceFunction() },
				};
			}

			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Handles PanelEnd, which the error dialogs in this file also post. It undoes the top bar
		/// depth, terminates this scene and switches to the Top scene.
		/// </summary>
		private void OnReceivedCue_HomeTown(StudyAbroadCue cue)
		{
			WindowManager.UndoTopBarDepth();

			TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		/// <summary>
		/// Accepts either a full PlayerInfo, which is also stored in playerInfo, or a bare long
		/// player id. Any other parameter opens nothing. The card opens for the current team in
		/// full display.
		/// </summary>
		private void OnReceivedCue_OpenBigPlayerCard(StudyAbroadCue cue)
		{
			if (cue.parameter is Zentenix.ProtocolService.Param.PlayerInfo)
			{
				playerInfo = (Zentenix.ProtocolService.Param.PlayerInfo)cue.parameter;
				BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, playerInfo.playerId, true, Zentenix.Define.BigCard.BigCardDispType.Full);
			}
			else if (cue.parameter is long)
			{
				long playerId = (long)cue.parameter;
				BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, playerId, true, Zentenix.Define.BigCard.BigCardDispType.Full);
			}
		}

		/// <summary>
		/// The parameter must be a bool: true opens the fielder list, false the pitcher list. Each
		/// list is fetched only when its cached copy is null.
		/// </summary>
		private void OnReceivedCue_PlayerListButton(StudyAbroadCue cue)
		{
			bool isBatter = (bool)cue.parameter;
			if (isBatter == true)
			{
				StartCoroutine(CoGetBatterList());
			}
			else
			{
				StartCoroutine(CoGetPitcherList());
			}
		}

		/// <summary>
		/// Unlike PanelEnd, this does not change scenes itself. It stops town movement at once,
		/// asks the main menu to press its HomeTown function button, then undoes the depth and
		/// terminates.
		/// </summary>
		public void OnReceivedCue_HomeTownButton(StudyAbroadCue cue)
		{
			PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StopMovingImmidiate));
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
			WindowManager.UndoTopBarDepth();
			TerminateScene();
		}

		/// <summary>
		/// Runs in two server steps. First it fetches the return cost for the player in the
		/// SendCompletionData, then it fetches that player's list entry, and only then does it fill
		/// the panel in non-starting-member mode. BallCount is the model's current vm, shown next
		/// to the needed ticket and ball counts.
		/// </summary>
		private void OnReceivedCue_ImmediateComplete(StudyAbroadCue cue)
		{
			StudyAbroadImmediateCompletionPanel.SendCompletionData data = null;
			if (cue.parameter != null && cue.parameter is StudyAbroadImmediateCompletionPanel.SendCompletionData)
			{
				data = cue.parameter as StudyAbroadImmediateCompletionPanel.SendCompletionData;
			}
			// This callback runs only on a Success status and only while the worker is alive;
			// RequestGetAbroadImmediateReturnInfo handles the error statuses.
			RequestGetAbroadImmediateReturnInfo(data.Info.playerId, res =>
			{
				GameObject go = UnityExtention.FindChild(Root.gameObject, "Panel_Abroad_Immediate_Completion", true);

				StudyAbroadImmediateCompletionPanel panel = go.GetComponent<StudyAbroadImmediateCompletionPanel>();
				if (panel == null)
				{
					panel = go.AddComponent<StudyAbroadImmediateCompletionPanel>();
				}

				// Info is replaced by the player from the response, and the list lookup below
				// matches on that player's id.
				data.Info = res.player;
				data.BallCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
				data.NeedTicketCount = res.costTicket;
				data.NeedBallCount = res.costSc;
				data.FacilityLevel = currentFacilityLevel;
				data.TicketInfo = currentImmediateTicket;

				List<long> playerIds = new List<long>() { res.player.playerId };
				ProtocolCommon.GetPlayersList(playerIds,
					MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId,
					(Zentenix.ProtocolService.GetPlayersList.Response r) =>
					{
						// Find returns null when the returned list has no matching id, and the
						// panel then receives a null playerInfo.
						data.playerInfo = r.players.Find(x =>
						{
							return x.playerId == data.Info.playerId;
						});

						panel.SetCompletionData(data, false);
					}
				);
			});
		}

		/// <summary>
		/// Starting-member variant. It runs only when the selected player is a starting member and
		/// not a GvG-only one, and otherwise does nothing. Place and day come from the current
		/// selection. NeedBallCount is the sum of both costs, e.g. costSc 300 and abroadSecondSc
		/// 200 give 500, while the 200 is also kept on its own in NeedSecondAbroadBallCount.
		/// </summary>
		private void OnReceivedCue_StartingMemberImmediateComplete(StudyAbroadCue cue)
		{
			StudyAbroadImmediateCompletionPanel.SendCompletionData data = null;
			if (cue.parameter != null && cue.parameter is StudyAbroadImmediateCompletionPanel.SendCompletionData)
			{
				data = cue.parameter as StudyAbroadImmediateCompletionPanel.SendCompletionData;
			}


			if (Zentenix.ProtocolService.Param.ProtocolExtension.IsStartingMember(StudyAbroad.selectPlayer) && !Zentenix.ProtocolService.Param.ProtocolExtension.IsStartingMemberOnlyGvg(StudyAbroad.selectPlayer))
			{
				RequestGetAbroadImmediateReturnStartingMemberInfo(StudyAbroad.selectAbroadPlaceSpec.AbroadPlaceId, data.Info.playerId, StudyAbroad.selectDay, res =>
				{
					GameObject go = UnityExtention.FindChild(Root.gameObject, "Panel_Abroad_Immediate_Completion", true);

					StudyAbroadImmediateCompletionPanel panel = go.GetComponent<StudyAbroadImmediateCompletionPanel>();
					if (panel == null)
					{
						panel = go.AddComponent<StudyAbroadImmediateCompletionPanel>();
					}

					data.Info = res.player;
					data.BallCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
					data.NeedTicketCount = res.costTicket;
					data.NeedBallCount = res.costSc + res.abroadSecondSc;
					data.NeedSecondAbroadBallCount = res.abroadSecondSc;
					data.FacilityLevel = currentFacilityLevel;
					data.TicketInfo = currentImmediateTicket;

					List<long> playerIds = new List<long>() { res.player.playerId };
					ProtocolCommon.GetPlayersList(playerIds,
						MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId,
						(Zentenix.ProtocolService.GetPlayersList.Response r) =>
						{
							data.playerInfo = r.players.Find(x =>
							{
								return x.playerId == data.Info.playerId;
							});

							// true puts the panel in starting-member mode.
							panel.SetCompletionData(data, true);
						}
					);

				});
			}
		}

		/// <summary>
		/// The parameter is the player id; anything other than a long leaves it at 0. On a
		/// non-success status the coroutine stops, because the request's own handler has already
		/// shown the error. On success it refreshes the backup list that matches the returned
		/// player's type, reloads the study-abroad list and tells the UI the player returned.
		/// </summary>
		private System.Collections.IEnumerator OnReceivedCue_ExecuteImmediateComplete(StudyAbroadCue cue)
		{
			long playerId = 0;
			if (cue.parameter != null && cue.parameter is long)
			{
				playerId = (long)cue.parameter;
			}

			var ep = RequestExecAbroadImmediateReturnInfo(playerId, res =>
			{
			});

			yield return WaitTask(ep);

			if (ep.response.status != (int)Zentenix.Define.ErrorCode.StatusCode.Success)
			{
				yield break;
			}

			// A backup list is refreshed only when it already holds entries. Clearing it to null
			// first makes the fetch coroutine request it again, and that coroutine then reopens
			// the change list through OpenChangeList.
			if (ep.response.player.afterPlayerInfo.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER && !StudyAbroad.BackupBatter.IsNullOrEmpty())
			{
				StudyAbroad.SetBackupBatter(null);
				yield return StartCoroutine(CoGetBatterList());
			}
			else if (ep.response.player.afterPlayerInfo.type == Zentenix.Define.OriginalPlayer.PlayerType.PITCHER && !StudyAbroad.BackupPitcher.IsNullOrEmpty())
			{
				StudyAbroad.SetBackupPitcher(null);
				yield return StartCoroutine(CoGetPitcherList());
			}

			// CoRequestGetStudyAbroadInfo only requests when studyAbroadList.Count is zero, so the
			// reset is done before it to let the list load again.
			StudyAbroad.StudyAbroadListReset();
			yield return StartCoroutine(CoRequestGetStudyAbroadInfo());

			PostCueNR(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ReturnAbroadPlayer).With(ep.response.player));
		}

		/// <summary>
		/// Input is blocked for the whole exchange. The guard is lifted on a failed status, or
		/// after the top bar points are updated. A parameter of the wrong type leaves all fields at
		/// zero and isSecond false. The time stamp saved in Start is sent with the request.
		/// </summary>
		private System.Collections.IEnumerator OnReceivedCue_ExecuteStartingMemberImmediateComplete(StudyAbroadCue cue)
		{
			WindowManager.InputGuard(true);
			Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData data = new Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData();
			data.placeId = 0;
			data.playerId = 0;
			data.days = 0;
			data.isSecond = false;

			if (cue.parameter != null && cue.parameter is Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData)
			{
				data = (Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData)cue.parameter;
			}

			if (data.isSecond)
			{
				// セカンドラウンドの場合は帰還回数の加算をしているかを確認する
				var wait = true;
				// The wait ends when the count-up callback runs. RequestAddStudyEnableCount calls
				// it only for Success or AlreadyEnable.
				var countUpRequest = RequestAddStudyEnableCount(data.playerId, res =>
				{
					wait = false;
				});
				while (wait)
				{
					yield return null;
				}
			}

			var startTime = timeStamp;

			// Sends the timeStamp field saved by Start's info request.
			var ep = RequestExecAbroadImmediateReturnStartingMember(data.placeId, data.playerId, data.days, timeStamp, res =>
			{
			});

			yield return WaitTask(ep);

			if (ep.response.status != (int)Zentenix.Define.ErrorCode.StatusCode.Success)
			{
				WindowManager.InputGuard(false);
				yield break;
			}

			// Tells the UI the starting-member immediate return has ended, before the top bar
			// points are updated.
			MonoBehaviourSingleton<CueManager>.Instance.Post(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.StudyAbroadStartingMemberImmediateEnd));

			// The response pointInfo already has its vm replaced by restSc in the request handler,
			// so the top bar receives the remaining balance.
			var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(ep.response.pointInfo));
			yield return WaitTask(task);

			// Input is released before the owner level-up check, so any level-up event raised by
			// that check can take input.
			WindowManager.InputGuard(false);

			var ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return WaitTask(ownerLevelUp);

			if (ep.response.player.afterPlayerInfo.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER && !StudyAbroad.BackupBatter.IsNullOrEmpty())
			{
				StudyAbroad.SetBackupBatter(null);
				yield return StartCoroutine(CoGetBatterList());
			}
			else if (ep.response.player.afterPlayerInfo.type == Zentenix.Define.OriginalPlayer.PlayerType.PITCHER && !StudyAbroad.BackupPitcher.IsNullOrEmpty())
			{
				StudyAbroad.SetBackupPitcher(null);
				yield return StartCoroutine(CoGetPitcherList());
			}

			StudyAbroad.StudyAbroadListReset();
			yield return StartCoroutine(CoRequestGetStudyAbroadInfo());

			PostCueNR(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.ImmediateReturnAbroadPlayer).With(ep.response.player));
		}

		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);
		}

		/// <summary>
		/// When a big-card worker is removed, the panel is told the card closed and the big card's
		/// cached players are cleared.
		/// </summary>
		public override void OnRemovedWorker(SceneWorker removedWorker)
		{
			base.OnRemovedWorker(removedWorker);

			if (removedWorker is BigCardSceneWorker)
			{
				PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PlayerBigCardReturn));
				BigCardSceneWorker.ClearCachePlayers();
			}
		}

		#region 留学に必要な計算式群
		/// <summary>
		/// Returns AbilityExplosion plus age correction times cost correction plus the center rate,
		/// e.g. 10 + 2 × 1.5 + 3 = 16. The age is counted against real server time.
		/// </summary>
		public static float GetPotential(global::PlayerSpec playerSpec, global::AbroadPlaceSpec placeSpec, int facilityLevel)
		{
			DateTime birthday = new DateTime(playerSpec.BirthYear, playerSpec.BirthMonth, playerSpec.BirthDay);
			DateTime todayTime = RealServerTime.GetCurrentRealTime();
			// Year difference between today and the birthday. If this year's birthday is still
			// ahead, one is taken off, e.g. a gap of 24 with the birthday not yet reached gives
			// 23.
			int nowAge = todayTime.Year - birthday.Year;
			DateTime dt = birthday.AddYears(nowAge);
			if (dt > todayTime)
			{
				nowAge--;
			}

			// The age and cost corrections are both looked up under label E, the age one also by
			// the computed age. The center spec is looked up by the facility level passed in.
			global::AbroadAgeCorrectionSpec sageCorrectionSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadAgeCorrectionSpec((int)Zentenix.Define.AbroadComponent.Label.E, nowAge);
			global::AbroadCostCorrectionSpec scostCorrectionSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadCostCorrectionSpec((int)Zentenix.Define.AbroadComponent.Label.E);
			global::AbroadCenterSpec sstudyCenterLevelSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetStudyCenterLevelSpec(facilityLevel);

			double costCorrection = 0;
			// Picks the cost correction for costs 1 to 10. Any other cost leaves 0, which cancels
			// the age term entirely.
			switch (playerSpec.Cost)
			{
				case 1:
					costCorrection = scostCorrectionSpec.Cost1;
					break;
				case 2:
					costCorrection = scostCorrectionSpec.Cost2;
					break;
				case 3:
					costCorrection = scostCorrectionSpec.Cost3;
					break;
				case 4:
					costCorrection = scostCorrectionSpec.Cost4;
					break;
				case 5:
					costCorrection = scostCorrectionSpec.Cost5;
					break;
				case 6:
					costCorrection = scostCorrectionSpec.Cost6;
					break;
				case 7:
					costCorrection = scostCorrectionSpec.Cost7;
					break;
				case 8:
					costCorrection = scostCorrectionSpec.Cost8;
					break;
				case 9:
					costCorrection = scostCorrectionSpec.Cost9;
					break;
				case 10:
					costCorrection = scostCorrectionSpec.Cost10;
					break;
				default:
					break;
			}

			double estimatedHousePrice = placeSpec.AbilityExplosion + sageCorrectionSpec.Value * costCorrection + sstudyCenterLevelSpec.Rate;
			return (float)estimatedHousePrice;
		}

		#endregion

		#region 通信待機
		// 留学情報取得
		private System.Collections.IEnumerator CoRequestGetStudyAbroadInfo(bool saveTime = false)
		{
			// The request is skipped while the list already has entries. saveTime is passed
			// through so only the first load in Start records the time stamp.
			if (StudyAbroad.studyAbroadList.Count == 0)
			{
				var request = RequestGetStudyAbroadInfo(response =>
				{
					StudyAbroad.SetStudyAbroadInfo(response);
				}, saveTime);

				yield return WaitTask(request);
			}
		}

		//時間情報取得
		private System.Collections.IEnumerator CoRequestGetGameDateTime()
		{
			// Only waits for the game date-time request to finish; its result is not read here.
			var request = ProtocolCommon.RequestGetGameDateTime();
			yield return WaitTask(request);
		}

		// 留学施設情報取得
		private System.Collections.IEnumerator CoRequestGetPreparationTeamfacility()
		{
			// Requests only when facilityInfo is still null. isFinish is set only by the success
			// callback. On failure an OpenError dialog shows UsableLevel, and its action posts
			// PanelEnd, which terminates the scene.
			if (StudyAbroad.facilityInfo == null)
			{
				bool isFinish = false;

				ProtocolCommon.RequestGetPreparationTeamfacility((int)Zentenix.HomeTown.BallClubFacilityType.StudyAbroad, response =>
				{
					StudyAbroad.facilityInfo = response;
					isFinish = true;
				}, res =>
				{
					PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.DialogOpen).With(
						new StudyAbroadCue.DialogParam() { type = StudyAbroadCue.DialogType.OpenError, resultAction = b => { PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PanelEnd)); }, level = UsableLevel }));
				});

				while (!isFinish)
				{
					yield return null;
				}
			}
		}

		// 野手・捕手リストが空白ならば取得
		private System.Collections.IEnumerator CoGetBatterList()
		{
			// The fielder list, catchers included, is fetched only when the cached list is null.
			// OpenChangeList with isFielder true is posted in every case, so a cached list reopens
			// without a request.
			if (StudyAbroad.BackupBatter == null)
			{
				bool isFinish = false;

				// 捕手を含む野手リストを取得する。
				ProtocolCommon.GetMiniFieldPlayersList(0, response =>
				{
					StudyAbroad.SetBackupBatter(MiniCardInfo.ToPlayerInfos(response.fieldPlayers));
					isFinish = true;
				}, true);
				while (!isFinish)
				{
					yield return null;
				}
			}
			PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.OpenChangeList).With(new StudyAbroadCue.OpenChangeListParam() { info = StudyAbroad.BackupBatter, isFielder = true }));
		}

		// 投手リストが空白ならば取得
		private System.Collections.IEnumerator CoGetPitcherList()
		{
			// Same as the batter list: fetched only when null, then OpenChangeList is posted with
			// isFielder false in every case.
			if (StudyAbroad.BackupPitcher == null)
			{
				bool isFinish = false;

				ProtocolCommon.GetMiniPitchersList(0, response =>
				{
					StudyAbroad.SetBackupPitcher(MiniCardInfo.ToPlayerInfos(response.pitchers));
					isFinish = true;
				}, true);
				while (!isFinish)
				{
					yield return null;
				}
			}
			PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.OpenChangeList).With(new StudyAbroadCue.OpenChangeListParam() { info = StudyAbroad.BackupPitcher, isFielder = false }));
		}

		/// <summary>
		/// The info argument is not read. The assignment is built from the currently selected
		/// place, player and day, then run with the count-up step enabled.
		/// </summary>
		private void RequestAddStudyEnableCount(Zentenix.ProtocolService.Param.PlayerInfo info)
		{
			StudyAbroadCue.StudyAbroadParam param = new StudyAbroadCue.StudyAbroadParam()
			{
				placeId = StudyAbroad.selectAbroadPlaceSpec.AbroadPlaceId,
				player = StudyAbroad.selectPlayer,
				days = StudyAbroad.selectDay,
			};
			StartCoroutine(RequestStudyAbroadAssign(param, true));
		}

		/// <summary>
		/// With countUp, the return count is raised first. Only Success or AlreadyEnable from that
		/// step allow anything to go further. The assignment then runs, the top bar points are
		/// updated, the backup list for the player's type is refetched, the study-abroad list is
		/// reloaded, and StudyAbroadEnd is posted.
		/// </summary>
		private System.Collections.IEnumerator RequestStudyAbroadAssign(StudyAbroadCue.StudyAbroadParam param, bool countUp = false)
		{
			if (countUp)
			{
				//帰還回数増加が必要ならカウント増加を試みる
				var wait = true;
				var countUpRequest = RequestAddStudyEnableCount(param.player.playerId, res =>
				{
					wait = false;
				});
				// This second handler ends the wait on any status. It is needed because the
				// callback passed above runs only on Success or AlreadyEnable, and the status
				// checks below need the wait to end for errors too.
				countUpRequest.onReceiveResponse += (s) =>
				{
					wait = false;
				};
				while (wait)
				{
					yield return null;
				}

				// On any other status (its server error is shown) nothing is placed and the confirm
				// panel takes input again.
				if (countUpRequest.statusCode != (ProtocolStatusCode)Zentenix.Define.ErrorCode.StatusCode.Success &&
					countUpRequest.statusCode != (ProtocolStatusCode)Zentenix.Define.ErrorCode.StatusCode.AlreadyEnable)
				{
					UIElement.FindElement<StudyAbroadConfirmPanel>().AllowInput = true;
					yield break;
				}

				// AlreadyEnable shows its dialog and stops without assigning. When the dialog is
				// confirmed, the confirm panel closes and the main panel reopens through
				// MainPanelResetOpen with false.
				if (countUpRequest.statusCode == (ProtocolStatusCode)Zentenix.Define.ErrorCode.StatusCode.AlreadyEnable)
				{
					wait = true;
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
						Zentenix.Define.ErrorCode.StatusCode.AlreadyEnable,
						ok =>
						{
							wait = false;
							var resetPanel = UIElement.FindElement<StudyAbroadConfirmPanel>();
							resetPanel.ClosePanel();
							PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelResetOpen).With(false));
						}
					);

					while (wait)
					{
						yield return null;
					}

					yield break;
				}
			}

			// Reached when countUp is false or the count-up returned Success.
			var request = RequestStudyAbroadAssign(param.placeId, param.player.playerId, param.days, response =>
			{
			});

			yield return WaitTask(request);

			var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(request.response.pointInfo));
			yield return WaitTask(task);

			// Any type other than BATTER is treated as a pitcher, and that list is cleared and
			// fetched again.
			if (param.player.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER)
			{
				StudyAbroad.SetBackupBatter(null);
				yield return StartCoroutine(CoGetBatterList());
			}
			else
			{
				StudyAbroad.SetBackupPitcher(null);
				yield return StartCoroutine(CoGetPitcherList());
			}

			// 一覧の強制リセットする
			StudyAbroad.StudyAbroadListReset();
			yield return StartCoroutine(CoRequestGetStudyAbroadInfo());

			PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.StudyAbroadEnd).With(param.player));
		}

		// ポイント情報取得
		private ProtocolService.GetPointInfo GetPointInfo(System.Action<ProtocolService.GetPointInfo.Response> onAction = null)
		{
			// Stores the new point info in the model. When a top bar worker exists it animates ap
			// and vm from the old values to the new ones, then calls onAction.
			var service = new ProtocolService.GetPointInfo();
			ProtocolManager.RequestUsual<ProtocolService.GetPointInfo>(service, s =>
			{
				// The old info is captured before it is overwritten, so the animations have their
				// starting values.
				var oldPointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = service.response.pointInfo;

				TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
				if (worker != null)
				{
					worker.ChangeYPAnimation(oldPointInfo.ap, service.response.pointInfo.ap);
					worker.ChangeYCAnimation(oldPointInfo.vm, service.response.pointInfo.vm);
				}

				if (onAction != null)
				{
					onAction.Call(service.response);
				}
			});

			return service;
		}

		// 留学情報取得
		private ProtocolService.GetStudyAbroadInfo RequestGetStudyAbroadInfo(System.Action<ProtocolService.GetStudyAbroadInfo.Response> onAction, bool saveTime = false)
		{
			// On response, records the facility level and immediate ticket, posts SetTicketInfo,
			// saves the time stamp only when saveTime is true, and then calls onAction.
			var service = new ProtocolService.GetStudyAbroadInfo();
			ProtocolManager.RequestUsual<ProtocolService.GetStudyAbroadInfo>(service, s =>
			{
				var response = service.response;

				currentFacilityLevel = response.facilityLevel;
				currentImmediateTicket = response.immediateTicket;

				PostCueNR(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.SetTicketInfo).With(response.immediateTicket));

				if (saveTime)
				{
					timeStamp = response.timeStamp;
				}

				onAction.Call(response);
			});

			return service;
		}

		// 帰還可能回数追加依頼
		private ProtocolService.AddStudyEnableCount RequestAddStudyEnableCount(long playerId, System.Action<ProtocolService.AddStudyEnableCount.Response> onAction)
		{
			// The request is sent with a -1f argument and the response handler is attached after
			// that. The returned service lets callers add their own onReceiveResponse handlers.
			var service = new ProtocolService.AddStudyEnableCount();
			service.request.playerId = playerId;
			ProtocolManager.Request(service, -1f);

			service.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.AddStudyEnableCount.Response;
				// Success and AlreadyEnable both reach onAction, and callers tell them apart by
				// statusCode. Any other status only shows a server error.
				if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.AlreadyEnable)
				{
					response = service.response;
					onAction.Call(response);
				}
				else if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
				{
					response = service.response;
					onAction.Call(response);
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
			};

			return service;
		}

		// 留学開始
		private ProtocolService.StudyAbroadAssign RequestStudyAbroadAssign(int placeId, long playerId, int days, System.Action<ProtocolService.StudyAbroadAssign.Response> onAction)
		{
			// Passes the place, player and days to the server, and hands the response to onAction
			// once the request completes.
			var service = new ProtocolService.StudyAbroadAssign();
			service.request.placeId = placeId;
			service.request.playerId = playerId;
			service.request.days = days;

			ProtocolManager.RequestUsual<ProtocolService.StudyAbroadAssign>(service, s =>
			{
				onAction.Call(service.response);
			});

			return service;
		}

		// 留学中の選手の即時任務終了費用を取得
		private ProtocolService.GetAbroadImmediateReturnInfo RequestGetAbroadImmediateReturnInfo(long playerId, System.Action<ProtocolService.GetAbroadImmediateReturnInfo.Response> onAction)
		{
			// The handler is attached before the request is sent, and it returns early if the
			// worker was destroyed. Success reaches onAction. The three Abroad mismatch statuses
			// show a dialog whose action posts PanelEnd. Any other status shows a server error.
			var service = new ProtocolService.GetAbroadImmediateReturnInfo();
			service.request.playerId = playerId;
			service.onReceiveResponse += (s) =>
			{
				if (IsDestroied())
				{
					return;
				}

				var responseObject = s.responseObject as ProtocolService.GetAbroadImmediateReturnInfo.Response;
				if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
				{
					if (onAction != null)
					{
						onAction.Invoke(responseObject);
					}
				}
				else if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSameTeam ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotList ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSamePlace
				)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)responseObject.status,
					b =>
					{
						PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PanelEnd));
					});
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseObject.status);
				}
			};

			ProtocolManager.Request(service, -1f);
			return service;
		}

		// 留学中の選手の即時任務終了費用を取得(スタメン用)
		private ProtocolService.GetAbroadImmediateReturnStartingMemberInfo RequestGetAbroadImmediateReturnStartingMemberInfo(int placeId, long playerId, int days, System.Action<ProtocolService.GetAbroadImmediateReturnStartingMemberInfo.Response> onAction)
		{
			// Same status handling as the plain cost request, with place and days added for the
			// starting-member cost.
			var service = new ProtocolService.GetAbroadImmediateReturnStartingMemberInfo();
			service.request.placeId = placeId;
			service.request.playerId = playerId;
			service.request.days = days;
			service.onReceiveResponse += (s) =>
			{
				if (IsDestroied())
				{
					return;
				}

				var responseObject = s.responseObject as ProtocolService.GetAbroadImmediateReturnStartingMemberInfo.Response;
				if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
				{
					if (onAction != null)
					{
						onAction.Invoke(responseObject);
					}
				}
				else if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSameTeam ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotList ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSamePlace
				)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)responseObject.status,
					b =>
					{
						PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PanelEnd));
					});
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(responseObject.status);
				}
			};

			ProtocolManager.Request(service, -1f);
			return service;
		}

		// 留学中の選手の即時任務終了処理を行う
		private ProtocolService.ExecAbroadImmediateReturn RequestExecAbroadImmediateReturnInfo(long playerId, System.Action<ProtocolService.ExecAbroadImmediateReturn.Response> onAction)
		{
			// On Success, stores the remaining ticket count in currentImmediateTicket and sends
			// restSc to the top bar before calling onAction. Mismatch statuses close the screen
			// through PanelEnd once their dialog is confirmed, while other statuses show a status
			// dialog with no follow-up.
			var service = new ProtocolService.ExecAbroadImmediateReturn();
			service.request.playerId = playerId;
			service.onReceiveResponse += (s) =>
			{
				if (IsDestroied())
				{
					return;
				}

				var responseObject = s.responseObject as ProtocolService.ExecAbroadImmediateReturn.Response;
				if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
				{
					currentImmediateTicket.itemNum = responseObject.restTicket;
					PostCueNR(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateTsukuroTama).With(responseObject.restSc));

					if (onAction != null)
					{
						onAction.Invoke(responseObject);
					}
				}
				else if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSameTeam ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotList ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSamePlace
				)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)responseObject.status,
					b =>
					{
						PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PanelEnd));
					});
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)responseObject.status);
				}
			};

			ProtocolManager.Request(service, -1f);
			return service;
		}

		// 留学中の選手の即時任務終了処理を行う(スタメン用)
		private ProtocolService.ExecAbroadImmediateReturnStartingMember RequestExecAbroadImmediateReturnStartingMember(int placeId, long playerId, int days, string timeStamp, System.Action<ProtocolService.ExecAbroadImmediateReturnStartingMember.Response> onAction)
		{
			// Same flow as the plain immediate return, plus place, days and the saved time stamp.
			// Its pointInfo is passed on to the top bar by the calling coroutine.
			var service = new ProtocolService.ExecAbroadImmediateReturnStartingMember();
			service.request.placeId = placeId;
			service.request.playerId = playerId;
			service.request.days = days;
			service.request.timeStamp = timeStamp;
			service.onReceiveResponse += (s) =>
			{
				if (IsDestroied())
				{
					return;
				}

				var responseObject = s.responseObject as ProtocolService.ExecAbroadImmediateReturnStartingMember.Response;
				if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
				{
					// Keeps the ticket count in step with the server, so the next completion data
					// shows the tickets still left.
					currentImmediateTicket.itemNum = responseObject.restTicket;
					// レスポンスのポイント情報がmodelを更新したあとの値なので、個別に保持
					responseObject.pointInfo.vm = responseObject.restSc;

					if (onAction != null)
					{
						onAction.Invoke(responseObject);
					}
				}
				else if (responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSameTeam ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotList ||
					responseObject.status == (int)Zentenix.Define.ErrorCode.StatusCode.AbroadNotSamePlace
				)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)responseObject.status,
					b =>
					{
						PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.PanelEnd));
					});
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)responseObject.status);
				}
			};

			ProtocolManager.Request(service, -1f);
			return service;
		}

		// 留学画面を離脱
		private ProtocolService.ExitFunction RequestExitFunction(System.Action<ProtocolService.ExitFunction.Response> onAction = null)
		{
			// Sent from OnDestroy. onAction is optional and is called with the response when one
			// is given.
			var service = new ProtocolService.ExitFunction();
			ProtocolManager.RequestUsual<ProtocolService.ExitFunction>(service, s =>
			{
				if (onAction != null)
				{
					onAction.Call(service.response);
				}
			});

			return service;
		}

		// 留学画面に滞在
		private ProtocolService.EntranceFunction RequestEntranceFunction(System.Action<ProtocolService.EntranceFunction.Response> onAction = null)
		{
			// Sent when the ConditionPanelOpen cue arrives. onAction is optional.
			var service = new ProtocolService.EntranceFunction();
			ProtocolManager.RequestUsual<ProtocolService.EntranceFunction>(service, s =>
			{
				if (onAction != null)
				{
					onAction.Call(service.response);
				}
			});

			return service;
		}
		#endregion

		#endregion Functions
	}
	#endregion Enum・Const・Class・Delegate
}
