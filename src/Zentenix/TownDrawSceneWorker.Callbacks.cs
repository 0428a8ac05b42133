/*
 * Reacts to server replies and UI cues for the town view: moving, building, levelling up and
 * storing facilities, confirming finished builds, and opening or closing panels. Reply handlers
 * take their data from cue.parameter, update the shared buildingList, gridMap and icon sets, then
 * mostly return to Normal mode and show the info icons and building effects again. The two public
 * OnReceivedCue overloads build their dispatch tables on the first cue and reuse them afterwards.
 * The openTask flag and the dragger's BoxCollider are shared between the task-panel cues, so the
 * order of open and close cues decides whether dragging is turned back on.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.HomeTown;

namespace Zentenix {
	// 球団情報/施設情報/ログイン時などで使われるシーン
	public partial class TownDrawSceneWorker : SceneWorker,
	ICueReceiverBase,
	ICueReceiver<HomeTownUICue>,
	ICueReceiver<HomeTownCue>,
	ICueReceiver<TownDrawCue>
	{
#region CAL BACK
		// 相性施設情報取得APIの返答を受け取る
		void OnReceivedCue_FinishGetFacilityDetail (HomeTownCue cue) {
			// Compatibility highlighting is filled only when the reply has compatibility data and
			// the facility's buildStatus equals Builded; otherwise the handler returns and changes
			// nothing.
			var service_getFacilityDetail = (GetFacilityDetail)cue.parameter;

			if (service_getFacilityDetail.response.facilityCompatibility == null) {
				return;
			}
			if (service_getFacilityDetail.response.buildStatus != (int)HomeTown.BuildStatus.Builded) {
				return;
			}

			FillCompabilityFacilities(service_getFacilityDetail.response.homeTownCompatibilityEffect);
		}

		// 施設位置変更の返答を受け取る
		void OnReceivedCue_FinishMoveFacility (HomeTownCue cue) {
			var posInfo = (BuildFacilityPosition)cue.parameter;

			// 建設中のステータスかチェック
			TimeSpan compTime = TimeUtility.StrToTimeSpan(posInfo.compTime);
			// A positive remaining time marks the moved facility as still under construction. For
			// example, five minutes left gives Building, while zero or a negative span gives
			// Builded.
			var buildStatus = compTime > TimeSpan.Zero ?
				HomeTown.BuildStatus.Building :
				HomeTown.BuildStatus.Builded;

			// The old entry is removed from buildingList and its cells are cleared from gridMap
			// before PutFacility registers the building at the new start cell, so the list and
			// grid do not hold both the old and new placement.
			buildingList.Remove(selectedBuilding);
			gridMap.ClearBuilding(selectedBuilding);

			// Model name, length and width come from the capitalized-facility spec, while
			// position, direction and completion time come from the reply.
			TownInstitutionSpec model = ApplicationModel.Instance.GetCapitalizedBuildingSpec(posInfo.facilityId);
			PutFacility(
				HomeTown.FacilityKind.Capitalized, posInfo.itemId, posInfo.facilityId,
				model.Model, model.Length, model.Width, posInfo.startX, posInfo.startY, posInfo.direction, 0,
				null, null, (int)buildStatus, posInfo.compTime
			);

			// Where is lazy, so ToList in the loop fixes the set of Capitalized info icons for
			// this item before they are repositioned.
			var icons = infoIconHash.Where(x => x.townItemId == posInfo.itemId && x.facilityKind == HomeTown.FacilityKind.Capitalized);
			// 新しい建物アイコンを見えるように調整
			foreach(var remove in icons.ToList()) {
				// The lookup does not depend on the loop variable, so every matching icon is
				// placed relative to the same newly placed building.
				DrawnBuilding building = buildingList.Find(x => x.kind == HomeTown.FacilityKind.Capitalized && x.itemId == posInfo.itemId);
				if (building == null) { //移動が失敗していたり位置が消えていたら
					continue;
				}
				// The building's drawn grid cell is turned into a world point, and
				// CalculateInfoIconPos offsets the icon from that point.
				Vector2 gridToVector2 = GridToWorldPoint(building.GetDrawGridFromPosition(building.position));

				if (remove != null) {
					remove.transform.localPosition = CalculateInfoIconPos(building, gridToVector2);
				}
			}

			// 施設のアイコンを表示
			ChangeInformationIcons(true);
			// 施設のエフェクトを表示
			ChangeAllBuildingEffect(true);
			// 選択していた施設を消す
			GameObject.Destroy(selectedBuilding.gameObject);
			// The selected building's object is destroyed first, then the temporary view building
			// with this name is removed, so only the building placed by PutFacility stays in the
			// scene.
			DeleteOnlyViewBuilding("MOVE_BUILDING_TMP");
			ChangeType(TownDrawModeType.Normal);
		}

		// レベルアップが始まった
		void OnReceivedCue_RequestLevelupFacility(HomeTownCue cue) {
			// Starting a level-up drops every compatibility icon, and clearing the set keeps it in
			// step with the destroyed children.
			UnityExtention.DestroyChildren(CompatibilityIconParent);
			compatibilityIconHash.Clear();
			// 情報アイコンのユーザーイベントを見えるようにする
			ChangeInformationIcons(true);
			// エフェクトを見えるようにする
			ChangeAllBuildingEffect(true);
		}

		// 施設建設開始(仮建設)の返答を受け取る
		void OnReceivedCue_FinishRequestBuildFacility (HomeTownCue cue) {
			// A tentative build places a Capitalized facility with build status 0 and the
			// completion time from the reply, then goes back to Normal mode.
			var posInfo = (BuildFacilityPosition)cue.parameter;

			TownInstitutionSpec model = ApplicationModel.Instance.GetCapitalizedBuildingSpec(posInfo.facilityId);
			PutFacility(
				HomeTown.FacilityKind.Capitalized, posInfo.itemId, posInfo.facilityId,
				model.Model, model.Length, model.Width, posInfo.startX, posInfo.startY, posInfo.direction, 3,
				null, null, 0, posInfo.compTime
			);

			ChangeType(TownDrawModeType.Normal);
		}

		// 球団施設レベルアップ開始(仮レベルアップ)の返答を受けった
		void OnReceivedCue_FinishRequestLevelupBallClubFacility(HomeTownCue cue) {
			// The cue parameter is the drawn building itself, not a server reply, so its pattern
			// is used to find the current spec.
			var drawBuilding = (DrawnBuilding)cue.parameter;

			ClearBuildingFillColor();
			ChangeAllBuildingEffect(true);
			
			var pattern = drawBuilding.pattern;
			var current_model = ApplicationModel.Instance.GetBaseballBuildingSpec(pattern);
			// The next level's spec is looked up by type and Level+1, so a level-2 facility reads
			// the level-3 spec. Its BuildTime in seconds becomes the countdown, so a BuildTime of
			// 90 gives 00:01:30.
			var model = ApplicationModel.Instance.GetBaseballBuildingSpec(current_model.Type, current_model.Level+1);
			var levelupCompTime = new System.TimeSpan();
			levelupCompTime = new System.TimeSpan(0, 0, model.BuildTime);

			FixLevelUpFacilityView(drawBuilding.itemId, HomeTown.FacilityKind.BallClub, levelupCompTime);
			ChangeType(TownDrawModeType.Normal);
		}

		// 施設レベルアップ開始(仮レベルアップ)の返答を受け取る
		void OnReceivedCue_FinishLevelupFacility(HomeTownCue cue) {
			var detail = (GetFacilityDetail)cue.parameter;

			// selectedBuilding is resolved again from buildingList when it is null or points at
			// another item. FirstOrDefault leaves it null when the item id is not in the list.
			if (selectedBuilding == null || selectedBuilding != null && selectedBuilding.itemId != detail.request.townItemId) {
				selectedBuilding = buildingList.FirstOrDefault(x => x.itemId == detail.request.townItemId);
			}
			var levelupCompTime = TimeUtility.StrToTimeSpan(detail.response.levelCost.compTime);
			FixLevelUpFacilityView(detail.request.townItemId, HomeTown.FacilityKind.Capitalized, levelupCompTime);

			ClearBuildingFillColor();
			ChangeType(TownDrawModeType.Normal);
		}

		// レベルアップ・施設作成後に正しいサイズに戻すview修正処理
		void FixLevelUpFacilityView(long townItemId, HomeTown.FacilityKind kind, System.TimeSpan levelupCompTime) {
			// A zero or negative level-up time leaves the view as it is. Only a positive time
			// switches the selected facility to LevelUpping with that countdown.
			if (levelupCompTime <= TimeSpan.Zero) {
				return;
			}
			
			ChangeSelectedFacilityBuildStatus((int)HomeTown.BuildStatus.LevelUpping, kind, levelupCompTime);
		}
		
		// 球場イチ押しの建物作成完了を聞いてきた時
		IEnumerator OnReceivedCue_FinishRequestGetConfirmBuildState (HomeTownCue cue) {
			// This coroutine runs after a finished build is confirmed. It stops the countdown
			// task, removes the finished icon, loads assets, places the facility, and then either
			// plays an event (kind 1) or confirms the user event with the server.
			var buildedInfo = (HomeTownSceneWorker.BuildedInfo)cue.parameter;
			var sh = SeHandler.Instance;
			sh.Play(152);
			BuildingCountDownTask.DeleteTask(buildedInfo.facility.townItemId, (HomeTown.FacilityKind)buildedInfo.facility.facilityKind);

			// 建設完了アイコンを消す
			buildedIconHash.RemoveWhere(
				x => {
					// Each icon that matches both the item id and the kind has its GameObject
					// destroyed inside the predicate, and RemoveWhere drops it from the set in the
					// same pass.
					if (x.townItemId == buildedInfo.facility.townItemId && x.facilityKind == (HomeTown.FacilityKind)buildedInfo.facility.facilityKind) {
						GameObject.Destroy(x.gameObject);

						return true;
					}
					return false;

				}
			);

			#region 各生成状態に合わせた表示の更新
			// Waits 0.1 seconds through WaitFor with an empty callback before the assets are
			// loaded.
			yield return StartCoroutine(WaitFor(0.1f, () => {
				// なぜかupdate内で動かないとダメ
			}));

			// Assets for this one facility must finish loading before PutFacility draws it from
			// them.
			yield return StartCoroutine(LoadFacilitiesAssets(new List<FacilityInfo>() {buildedInfo.facility}));
			
			PutFacility(buildedInfo.facility, true);
			// 球団施設ならば
			if(buildedInfo.facility.facilityKind == 1){
				if(ApplicationModel.Instance.ballClubFacilityInfoDictonary.ContainsKey(buildedInfo.facility.townItemId)) {
					// A new FacilityInfo is filled field by field, so the dictionary holds its own
					// object rather than buildedInfo.facility.
					var info = new FacilityInfo();
					info.townItemId = buildedInfo.facility.townItemId;
					info.facilityId = buildedInfo.facility.facilityId;
					info.facilityKind = buildedInfo.facility.facilityKind;
					info.facilityType = buildedInfo.facility.facilityType;
					info.level = buildedInfo.facility.level;
					info.startX = buildedInfo.facility.startX;
					info.startY = buildedInfo.facility.startY;
					info.direction = buildedInfo.facility.direction;
					info.status = buildedInfo.facility.status;
					info.levelUpStatus = buildedInfo.facility.levelUpStatus;
					info.eventStatus = buildedInfo.facility.eventStatus;
					info.earnMiniEvent = buildedInfo.facility.earnMiniEvent;
					ApplicationModel.Instance.ballClubFacilityInfoDictonary[buildedInfo.facility.townItemId] = info;
				}
				
				// After 0.7 seconds, input is released and the EventPlayer scene is added with a
				// one-item list, but only when eventInfo is not null.
				StartCoroutine(WaitFor(0.7f, () => {
					WindowManager.InputGuard(false);
					if(buildedInfo.eventInfo != null){
						SceneManager.AddScene(ScenePattern.EventPlayer, new object[] { new List<EventInfo> { buildedInfo.eventInfo }});
					}
				}));
			}
			else{
				// 施設でのイベントまでやることにする
				StartCoroutine(CoEffectsIcon(buildedInfo.facility));			// エフェクト付きでアイコンを表示
				// API呼ぶ
				UserEventList send_info = new UserEventList();
				// The event id is sent as a one-item userEvent list in an EventConfirmed request.
				send_info.eventId = buildedInfo.eventInfo.userEventId;
				var eventConfirmedService = new EventConfirmed();
				eventConfirmedService.request.userEvent = new List<UserEventList>();
				eventConfirmedService.request.userEvent.Add(send_info);
				ProtocolManager.Request(eventConfirmedService);
				eventConfirmedService.onReceiveResponse += (s) => {
					var _res = s.responseObject as EventConfirmed.Response;
					// Status 0 reopens the menu, resets the event-player flag and mode, then
					// refreshes user status. Its callback posts the task-count fix, the
					// hometown-info refresh and the post-process cue in that order. Any other
					// status shows the server-error dialog.
					if(_res.status == 0) {
						HomeTownUIMenuPanel.IsOpen = true;
						HomeTownSceneWorker.isOpenEventPlayer = false;
						Mode = TownDrawModeType.Normal;
						HomeTownSceneWorker.RequestGetUpdateUserStatus(
							() => {
								PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));
								// 設備アイコン含め、情報再更新
								PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo).With(true));
								// 全体設定
								PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.PostprocessCompleteTask));
							}
						);
					} else {
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(_res.status);
					}
				};
				// Input is released right away in this branch, without waiting for the
				// EventConfirmed reply.
				WindowManager.InputGuard(false);
			}

			#endregion
		}

		// 倉庫へ移動
		void OnReceivedCue_FinishRequestMoveFacilityToWarehouse(HomeTownCue cue) {
			// The selected building is deleted only when the move succeeded. The resets below
			// always run, so the view returns to Normal either way.
			bool isMove = (bool)cue.parameter;
			if(isMove) {
				DeleteSelectedBuildng();
			}
			ChangeType(TownDrawModeType.Normal);

			UnityExtention.DestroyChildren(CompatibilityIconParent);
			compatibilityIconHash.Clear();

			HomeTownUIMenuPanel.IsOpen = true;
			ChangeInformationIcons(true);
			ChangeAllBuildingEffect(true);
			ClearBuildingFillColor();
			ClearGrayScaleGimmick();
		}

		void OnReceivedCue_FinishRequestGetWarehouseInfomation(HomeTownCue cue) {
			var response = (GetWarehouseInfomation.Response)cue.parameter;
			// A non-zero status ends the handler silently. Otherwise the whole reply is forwarded
			// to the panel through the OpenDepotListPanel cue.
			if (response.status != 0) {
				return;
			}

			// パネル側にキュー投げて、情報を渡す
			PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenDepotListPanel).With(response));
		}

		void OnReceivedCue_RequestGetWarehouseInfomation(HomeTownCue cue) {
			// Dragging and zooming stay off from the warehouse request until the depot list panel
			// closes and its cue turns them back on.
			ChangeEnableDragZoom(false);
		}

		void OnReceived_FinishRequestBulkCheckFacilityEvent(HomeTownCue cue) {
			var result = (BulkCheckFacilityEvent.Response)cue.parameter;
			// For each checked item id, only the first Capitalized info icon is closed with its
			// animation. Ids without an icon are skipped.
			foreach (var hit in result.checkedTownItemIds) {
				var icons = infoIconHash.Where(x => x.townItemId == hit && x.facilityKind == HomeTown.FacilityKind.Capitalized);
				if (icons == null || icons.Count() <= 0) {
					continue;
				}

				icons.First().CloseAfterAnimation();
			}
		}

		/// <summary>
		/// The table is built on the first TownDrawCue and reused for later cues. Execute calls the
		/// entry registered for the cue's id.
		/// </summary>
		public void OnReceivedCue(TownDrawCue cue) {
			if (callBackTableTD == null) {
				callBackTableTD = new Cue.CallBackTable<TownDrawCue>() {
					{ TownDrawCue.Id.InitalizeCameraZoom, x => StartCoroutine(InitalizeCameraZoom(x)) },
					{ TownDrawCue.Id.ChangeType, x => ChangeType((TownDrawModeType)(int)x.parameter) },
					{ TownDrawCue.Id.CancelPutPath, x => CancelPutPath() },
					{ TownDrawCue.Id.CancelSelectBuilding, OnReceived_CancelSelectBuilding },
					{ TownDrawCue.Id.FixInformationIcon, x => StartCoroutine(FixInformationIcon((List<FacilityInfo>)x.parameter)) },
					{ TownDrawCue.Id.SelectBaseballClub, x => ChangeType(TownDrawModeType.DisplayPopup) },
					{ TownDrawCue.Id.UpdateMonument, x => StartCoroutine(UpdateMonument((int)x.parameter)) },
					{ TownDrawCue.Id.ChangeActiveCamera, ChangeActiveCamera },
					{ TownDrawCue.Id.ChangeActiveRoot, ChangeActiveRoot },
					{ TownDrawCue.Id.FixTrainingCampIcon, x => StartCoroutine(CoUpdateTrainingCamp()) },
					{ TownDrawCue.Id.OpenFinishedTaskConfPanel, x => {
						// While the finished-task confirm panel is open, the dragger's BoxCollider
						// is turned off. Closing the panel turns it back on only when openTask is
						// false, so an open task panel keeps dragging blocked.
						if(dragger.GetComponent<BoxCollider>() != null) {
							dragger.GetComponent<BoxCollider>().enabled = false;
						}
					} },
					{ TownDrawCue.Id.CloseFinishedTaskConfPanel, x => {
						if(!openTask && dragger.GetComponent<BoxCollider>() != null) {
							dragger.GetComponent<BoxCollider>().enabled = true;
						}
					} },
				};
			}
			callBackTableTD.Execute(cue);
		}

		void ChangeActiveCamera(TownDrawCue cue) {
			bool isActive = (bool)cue.parameter;
			// With no gameCamera the cue is ignored. Otherwise the camera's GameObject is shown or
			// hidden from the bool parameter.
			if (gameCamera == null) {
				return;
			}
			NGUITools.SetActive(gameCamera.gameObject, isActive);
		}

		void ChangeActiveRoot(TownDrawCue cue) {
			bool isActive = (bool)cue.parameter;
			NGUITools.SetActive(Root.gameObject, isActive);
		}

		public void OnReceivedCue(HomeTownUICue cue) {
			if (CallBackTableHTUI == null) {
				// Built once like the TownDrawCue table. The open and close entries for info,
				// level-up and depot panels switch drag and zoom only while Mode is
				// SelectedBuilding.
				CallBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>() {
					{ HomeTownUICue.Id.SelectRoadButton, OnReceivedCue_SelectRoad },
					{ HomeTownUICue.Id.DecidePutPath, OnReceivedCue_DecidePutPath },
					{ HomeTownUICue.Id.SelectRemoveRoadButton, OnReceivedCue_SelectRemoveRoadButton },
					{ HomeTownUICue.Id.SelectMoveBuilding, OnReceivedCue_SelectMoveBuilding },
					{ HomeTownUICue.Id.CancelMoveBuilding, x => CancelMoveBuilding(TownDrawModeType.Normal) },
					{ HomeTownUICue.Id.DecideMoveBuilding, OnReceivedCue_DecideMoveBuilding },
					{ HomeTownUICue.Id.DecideCreateBuilding, OnReceivedCue_DecideCreateBuilding },
					{ HomeTownUICue.Id.SelectBuildingRotation, OnReceivedCue_SelectBuildingRotation },
					{ HomeTownUICue.Id.OpenInstitutionListPanel, c => {
						ChangeEnableDragZoom(false);
						Mode = TownDrawModeType.DisplayPopup;
					} },
					{ HomeTownUICue.Id.OpenInstitutionInfo, OnReceivedCue_OpenInstitutionInfo },
					{ HomeTownUICue.Id.CloseInstitutionInfo, c => {
						if (Mode == TownDrawModeType.SelectedBuilding) {
							ChangeEnableDragZoom(true);
						}
					} },
					{ HomeTownUICue.Id.OpenLevelUpInfo, c => {
						if (Mode == TownDrawModeType.SelectedBuilding) {
							ChangeEnableDragZoom(false);
						}
					} },
					{ HomeTownUICue.Id.CloseLevelUpInfo, c => {
						if (Mode == TownDrawModeType.SelectedBuilding) {
							ChangeEnableDragZoom(true);
						}
					} },
					{ HomeTownUICue.Id.OpenToDepotPanel, c => {
						if (Mode == TownDrawModeType.SelectedBuilding) {
							ChangeEnableDragZoom(false);
						}
					} },
					{ HomeTownUICue.Id.CloseToDepotPanel, c => {
						if (Mode == TownDrawModeType.SelectedBuilding) {
							ChangeEnableDragZoom(true);
						}
					} },
					{ HomeTownUICue.Id.SelectBuildFacility, x => StartCoroutine(OnReceivedCue_SelectBuildFacility(x)) },
					{ HomeTownUICue.Id.SelectBuildFacilityOnDrag, OnReceivedCue_SelectBuildFacilityOnDrag },
					{ HomeTownUICue.Id.OnFirstReleaseBuilding, x => OnRelease() },
					{ HomeTownUICue.Id.CompleteBuildImmediate, OnReceivedCue_CompleteBuildImmediate },
					{ HomeTownUICue.Id.OpenTaskPanel, x => {
						// openTask is set here and cleared by SelectBuildFrameAdd and
						// SelectCloseTaskPanel. CloseFinishedTaskConfPanel reads it before it
						// turns the collider back on.
						openTask = true;
						if(dragger.GetComponent<BoxCollider>() != null) {
							dragger.GetComponent<BoxCollider>().enabled = false;
						}
						ChangeType(TownDrawModeType.DisplayPopup);
					} },
					{ HomeTownUICue.Id.SelectLevelUpBallClub, OnReceivedCue_SelectLevelUpBallClub },
					{ HomeTownUICue.Id.CompleteBuildCancel, OnReceivedCue_CompleteBuildCancel },
					{ HomeTownUICue.Id.CloseFinishedListPanel, c => ChangeEnableDragZoom(true) },
					{ HomeTownUICue.Id.CloseDepotListPanel, c => ChangeEnableDragZoom(true) },
					{ HomeTownUICue.Id.SelectGotoFacility, x => StartCoroutine(OnReceivedCue_SelectGotoFacility(x)) },
					{ HomeTownUICue.Id.SelectCloseTaskPanel, OnReceivedCue_SelectCloseTaskPanel },
					{ HomeTownUICue.Id.ChangeEnableZoom, OnReceivedCue_ChangeEnableZoom },
					{ HomeTownUICue.Id.SelectMoveFacilityToDepot, x => StartCoroutine(OnReceivedCue_SelectMoveFacilityToDepot(x)) },
					{ HomeTownUICue.Id.DecideBuildFromDepot, OnReceivedCue_DecideBuildFromDepot },
					{ HomeTownUICue.Id.CloseFollowInstitutionInfo, OnReceivedCue_CloseFollowInstitutionInfo },
					{ HomeTownUICue.Id.SelectBuildFrameAdd, x => {
						openTask = false;
						if(dragger.GetComponent<BoxCollider>() != null) {
							dragger.GetComponent<BoxCollider>().enabled = true;
						}
					} },
					{ HomeTownUICue.Id.UpdateTrainingCamp, OnReceivedCue_UpdateTrainingCamp },
					{ HomeTownUICue.Id.ZoomControllerForceLocked, OnReceivedCue_ZoomControllerForceLocked },
				};
			}
			CallBackTableHTUI.Execute(cue);
		}

		void OnReceivedCue_UpdateTrainingCamp(HomeTownUICue cue) {
			PutTrainingCampIcon();
		}

		void OnReceivedCue_ZoomControllerForceLocked(HomeTownUICue cue) {
			bool isLocked = (bool)cue.parameter;
			// gameCamera is read here with no null check. A camera without UIZoomControl leaves
			// the lock unchanged.
			var zoomControl = gameCamera.gameObject.GetComponent<UIZoomControl>();
			if (zoomControl != null) {
				zoomControl.forceLocked = isLocked;
			}
		}

		void OnReceivedCue_CloseFollowInstitutionInfo(HomeTownUICue cue) {
			// Does the same reset as OnReceived_CancelSelectBuilding, except that the grayscale
			// gimmick is kept.
			BuildingUtility.ChangeActiveFacilityEffect(selectedBuilding.gameObject, true);
			ClearBuildingFillColor();
			ChangeType(TownDrawModeType.Normal);

			UnityExtention.DestroyChildren(CompatibilityIconParent);
			compatibilityIconHash.Clear();

			HomeTownUIMenuPanel.IsOpen = true;
			ChangeInformationIcons(true);
			ChangeAllBuildingEffect(true);
		}

		void OnReceivedCue_ChangeEnableZoom(HomeTownUICue cue) {
			bool isEnable = (bool)cue.parameter;
			ChangeEnableDragZoom(isEnable);
			// Enabling zoom returns to Normal mode, and disabling it switches to DisplayPopup.
			if (isEnable) {
				ChangeType(TownDrawModeType.Normal);
			} else {
				ChangeType(TownDrawModeType.DisplayPopup);
			}
		}

		void OnReceivedCue_SelectCloseTaskPanel(HomeTownUICue cue) {
			// Clearing openTask and re-enabling the collider together undoes what the
			// OpenTaskPanel cue did.
			openTask = false;
			if(dragger.GetComponent<BoxCollider>() != null) {
				dragger.GetComponent<BoxCollider>().enabled = true;
			}
			ChangeType(TownDrawModeType.Normal);
			UnityExtention.DestroyChildren(CompatibilityIconParent);
			compatibilityIconHash.Clear();
			// 情報アイコンのユーザーイベントを見えるようにする
			ChangeInformationIcons(true);
		}
#endregion

		/// <summary>
		/// An unknown monument type ends the coroutine before anything loads. The prefab is
		/// registered under MonumentStartId minus the type, so type 2 uses MonumentStartId - 2.
		/// </summary>
		private IEnumerator UpdateMonument(int monumentType) {
			MonumentInfoSpec model = ApplicationModel.Instance.GetMonumentInfoSpecList(monumentType);
			if (model == null) {
				yield break;
			}

			var prefabManager = FacilityPrefabManager.Instance;
			yield return StartCoroutine(
				prefabManager.CoLoadFacilityCommon(
					model.AssetName,
					prefabManager.MonumentStartId + (-1 * monumentType),
					9,
					monumentType,
					HomeTown.FacilityKind.BallClub,
					(ret) => {}, // 施設タイプはPUTFACILITYで必ずBallClubになるのでコールバック不要
					true
				)
			);

			// The monument is placed as a BallClub facility at monumentItemId, with length 4,
			// width 5, start cell (-3, 3) and direction 0, whatever the type.
			PutFacility(
				HomeTown.FacilityKind.BallClub,
				(long)monumentItemId,
				0,
				model.AssetName,
				4,
				5,
				-3,
				3,
				0,
				0,
				null,
				null,
				0,
				""
			);
		}

		/// <summary>
		/// Ends a building selection: restores the selected building's effect, clears fill colours
		/// and compatibility icons, reopens the menu, and shows icons and effects again in Normal
		/// mode.
		/// </summary>
		void OnReceived_CancelSelectBuilding(TownDrawCue cue) {
			// 施設エフェクトを戻す
			BuildingUtility.ChangeActiveFacilityEffect(selectedBuilding.gameObject, true);
			ClearBuildingFillColor();
			ChangeType(TownDrawModeType.Normal);

			UnityExtention.DestroyChildren(CompatibilityIconParent);
			compatibilityIconHash.Clear();

			HomeTownUIMenuPanel.IsOpen = true;
			ChangeInformationIcons(true);
			ChangeAllBuildingEffect(true);

			// Clearing the grayscale gimmick is where this handler differs from
			// OnReceivedCue_CloseFollowInstitutionInfo.
			ClearGrayScaleGimmick();
		}
	}
}
