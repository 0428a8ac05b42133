/*
 * Handles the town board's UI cues: focusing the camera on a facility and opening its detail,
 * placing new facilities at the camera centre or under a drag, rotating, moving and confirming
 * placement, road edits, and compatibility highlights. Each placement flow works on the one
 * moveBuilding object. Its DrawnBuilding is filled in, checked against the map bounds, the stadium
 * area and overlaps, and coloured blue or red together with IsBuildOk. It is finally sent as a
 * data cue built from currentBuildFacilityPosition. The confirm and cancel paths clear
 * compatibility icons, fill colours and the gray-scale gimmick before changing Mode. Camera moves
 * and zooms are tweened, and a static store keeps a size and position that a later initialization
 * can restore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// タウン画面のタウンボード表示のシーン
	/// </summary>
	public partial class TownDrawSceneWorker : SceneWorker
		, ICueReceiver<HomeTownUICue>
		, ICueReceiver<HomeTownCue>
		, ICueReceiver<TownDrawCue>
	{
		// カメラズーム率保持
		public static float OrthographicSize { get { return volatileOrthographicSize; } }
		/// <summary>
		/// This stays false until StoreCameraParameter runs. InitalizeCameraZoom uses the stored
		/// size only when it is true, but it reads the stored position whenever a restore is
		/// requested.
		/// </summary>
		public static bool IsOrthographicSizeStored { get; private set; }
		/// <summary>
		/// Writes the shared static camera values. x and y are assigned separately, so the z of
		/// volatileCameraPosition is left as it was.
		/// </summary>
		public static void StoreCameraParameter(float size,float posx,float posy)
		{
			volatileOrthographicSize = size;
			volatileCameraPosition.x = posx;
			volatileCameraPosition.y = posy;
			IsOrthographicSizeStored = true;
		}

		/// <summary>
		/// Coroutine that tweens the camera onto the capitalized facility with the cue's item id
		/// and zooms to size 1 over 0.5 seconds. It waits for both tweens, lets a pending info icon
		/// run, then posts RequestFacilityDetail. Drag/zoom and input stay locked the whole time
		/// and are released only on the early exit or inside the ChangeInformationIcons callback.
		/// </summary>
		IEnumerator OnReceivedCue_SelectGotoFacility(HomeTownUICue cue)
		{
			ChangeEnableDragZoom(false);
			WindowManager.InputGuard ( true );
			ChangeAllBuildingEffect(false);

			// Only capitalized facilities are searched, so an id that belongs to another kind of
			// facility takes the early exit below.
			long townItemId = (long)cue.parameter;
			var drawn = buildingList.Find(x => x.itemId == townItemId && x.kind == Zentenix.HomeTown.FacilityKind.Capitalized);
			if (drawn == null)
			{
				// Releases the locks taken above, because no later step would release them on this
				// path.
				ChangeEnableDragZoom(true);
				WindowManager.InputGuard ( false );
				yield break;
			}

			var gPos = new GridPoint(drawn.x, drawn.y);
			var pos = GridToWorldPoint(gPos);
			bool tweenPosFinish = false;
			var tp = TweenPosition.Begin(gameCamera.gameObject, 0.5f, pos);
			tp.tweenGroup = 0;
			// The move starts from the camera's current x and y, with z forced to 0.
			tp.from = new Vector3(gameCamera.transform.localPosition.x, gameCamera.transform.localPosition.y, 0.0f);
			tp.method = UITweener.Method.EaseOut;
			tp.style = UITweener.Style.Once;
			EventDelegate.Add(tp.onFinished, delegate() {
				tweenPosFinish = true;
			});
			tp.Play(true);

			bool tweenZoomFinish = false;
			// Zooms from the current orthographic size to 1 over the same 0.5 seconds as the move,
			// so both finish flags flip at about the same time.
			var tc = TweenCameraZoom.Begin(gameCamera, gameCamera.orthographicSize, 1f, 0.5f);
			EventDelegate.Add(tc.onFinished, delegate() {
				tweenZoomFinish = true;
			});
			tc.method = UITweener.Method.EaseOut;
			tc.style = UITweener.Style.Once;

			gameCamera.transform.localPosition = pos;

			// Mode and selectedBuilding are set before the wait, so handlers that run during the
			// tween already see this building as selected.
			ChangeType (TownDrawModeType.SelectedBuilding);
			selectedBuilding = drawn;

			// Both flags are set only by the onFinished delegates above; unlike TweenMoveCamera,
			// this loop has no timeout.
			while ( !tweenPosFinish || !tweenZoomFinish )
			{
				yield return null;
			}
			
			// Buildings still waiting for build confirmation skip the info-icon step.
			if ( drawn.kind == Zentenix.HomeTown.FacilityKind.Capitalized
				 && drawn.status != Zentenix.HomeTown.BuildStatus.BuildConfWait )
			{
				// The query is lazy, so Count() and each First() below enumerate infoIconHash
				// again.
				var infoIcon = infoIconHash.Where(x => x.townItemId == drawn.itemId && x.facilityKind == Zentenix.HomeTown.FacilityKind.Capitalized);
				if ( infoIcon.Count() != 0 )
				{
					yield return new WaitForSeconds(0.1f);
					infoIcon.First().DigestionAction ();
					// For icon types other than MiniEvent, Mp and Yp_Mp, the flag is raised here
					// and the loop then waits until HomeTownSceneWorker.isOpenEventPlayer is
					// cleared elsewhere. After that, SelectedBuilding mode is applied again.
					if( infoIcon.First().Type != TownInformationIcon.IconType.MiniEvent && infoIcon.First().Type != TownInformationIcon.IconType.Mp && infoIcon.First ().Type != TownInformationIcon.IconType.Yp_Mp)
					{
						HomeTownSceneWorker.isOpenEventPlayer = true;
						yield return StartCoroutine ( WaitForInfoIconCloseAnimation () );
						while ( HomeTownSceneWorker.isOpenEventPlayer ){yield return null;}
						ChangeType (TownDrawModeType.SelectedBuilding);
					}
					yield return new WaitForSeconds(0.25f);
				}
			}
			
			// Worked out before the callback, from the status at this moment; only finished
			// capitalized buildings get the edge highlight.
			bool fillColorEnabled = drawn.kind == Zentenix.HomeTown.FacilityKind.Capitalized
									&& drawn.status == Zentenix.HomeTown.BuildStatus.Builded;
			// The detail request and the unlocking of drag/zoom and input are handed to
			// ChangeInformationIcons as a callback, so they happen only when that method invokes
			// it.
			ChangeInformationIcons(false, delegate()
			{
				if (fillColorEnabled)
					SelectedBuildingFillColor(gPos, edgePxRate, Colors.BuildingEdgeEnable, MoveBuildingDepth);

				PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestFacilityDetail).With(selectedBuilding));

				//ドラッグズームを元に戻す
				ChangeEnableDragZoom(true);

				WindowManager.InputGuard(false);
			}
			);
		}

		/// <summary>
		/// Forces the countdown timer to end for every task whose taskId equals the cue's id. The
		/// loop does not stop at the first match, and tasks without a timer are skipped.
		/// </summary>
		void OnReceivedCue_CompleteBuildImmediate(HomeTownUICue cue)
		{
			var param = (long)cue.parameter;
			foreach ( var task in ApplicationModel.Instance.taskInfo )
			{
				if(param == task.taskId)
				{
					var timer = BuildingCountDownTask.GetTimer( task.townItemId,(HomeTown.FacilityKind)task.facilityKind );
					if(timer != null)
					{
						timer.ForcedTermination ();
					}
				}
			}
		}

		/// <summary>
		/// Deletes the countdown task first, then cancels the build, both keyed by the TaskInfo's
		/// townItemId and facilityKind.
		/// </summary>
		void OnReceivedCue_CompleteBuildCancel(HomeTownUICue cue)
		{
			var param = (TaskInfo)cue.parameter;
			BuildingCountDownTask.DeleteTask(param.townItemId, (HomeTown.FacilityKind)param.facilityKind);
			CancelFacilityBuild(param.townItemId, (HomeTown.FacilityKind)param.facilityKind);
		}
		
		/// <summary>
		/// Selects and highlights the ball club with the given item id, then posts
		/// SelectBaseballClub. InputGuard is turned on here and this method does not turn it off.
		/// </summary>
		void OnReceivedCue_SelectLevelUpBallClub(HomeTownUICue cue)
		{
			WindowManager.InputGuard ( true);

			var itemid = (long)cue.parameter;
			var drawn = buildingList.Find(x => x.itemId == itemid && x.kind == Zentenix.HomeTown.FacilityKind.BallClub);
			selectedBuilding = drawn;

			SelectedBuildingFillColor(new GridPoint(drawn.x, drawn.y), edgePxRate, Colors.BuildingEdgeEnable, MoveBuildingDepth);

			PostCue(new TownDrawCue( Cue.Category.UI, TownDrawCue.Id.SelectBaseballClub ).With(selectedBuilding));
		}

		/// <summary>
		/// Hides info icons and enters road-removal mode; GridStartEndPos is later read from this
		/// mode.
		/// </summary>
		void OnReceivedCue_SelectRemoveRoadButton(HomeTownUICue cue)
		{
			ChangeInformationIcons(false, null);
			ChangeType(TownDrawModeType.RemovePath);
		}

		/// <summary>
		/// Hides info icons and enters road-creation mode.
		/// </summary>
		void OnReceivedCue_SelectRoad(HomeTownUICue cue)
		{
			ChangeInformationIcons(false, null);
			ChangeType(TownDrawModeType.CreatePath);
		}

		/// <summary>
		/// The parameter is a boxed int cast to the mode. A mode other than CreatePath or
		/// RemovePath posts nothing, but info icons are still shown again.
		/// </summary>
		void OnReceivedCue_DecidePutPath(HomeTownUICue cue)
		{
			var mode = (TownDrawModeType)(int)cue.parameter;

			if (mode == TownDrawModeType.CreatePath)
			{
				PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestBuildRoad).With(GridStartEndPos));
			}
			else if (mode == TownDrawModeType.RemovePath)
			{
				PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestRemoveRoad).With(GridStartEndPos));
			}

			ChangeInformationIcons(true, null);
		}

		/// <summary>
		/// 移動ボタンを選択
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_SelectMoveBuilding(HomeTownUICue cue)
		{
			var param = (GetFacilityDetail)cue.parameter;

			// Keeps the move's completion time so the later RequestMoveFacility cue carries it.
			currentBuildFacilityPosition.compTime = param.response.moveCost.compTime;

			ChangeType(TownDrawModeType.CreateBuildingWait);
			StartSelectLandToBuilding(param.response.facilityId);

			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();
			// A 1x1 building is shifted half a grid width right of the selected building so it
			// lines up with the RIGHT cursor.
			if (targetBuilding.width == 1 && targetBuilding.height == 1)
			{
				// 幅１、縦１の建物ならRIGHTカーソルのところに表示を合わせる
				moveBuilding.transform.localPosition = new Vector3(selectedBuilding.transform.localPosition.x + GridSize.x/2.0f, selectedBuilding.transform.localPosition.y);
			}
			SetMoveSource();

			// グレースケール化
			FillGrayScaleGimmick();
		}

		// 移動状態のキャンセル処理
		void CancelMoveBuilding(TownDrawModeType type = TownDrawModeType.Normal)
		{
			// 移動キャンセル時はアクティブ化
			BuildingUtility.ChangeActiveFacilityEffect(selectedBuilding.gameObject, true);

			// キャンセル時も段出た表示を元に戻す
			ClearBuildingFillColor();
			// Cancel order: re-enable the source building's effect, clear fills and compatibility
			// icons, restore info icons and effects, reset the move source, set Mode (Normal by
			// default) and clear the gray-scale. The icon objects and compatibilityIconHash are
			// cleared together, so FillCompabilityFacilities never finds stale entries.
			UnityExtention.DestroyChildren(CompatibilityIconParent);
			this.compatibilityIconHash.Clear();

			ChangeInformationIcons(true, null);

			ChangeAllBuildingEffect(true);

			// 移動先のキャンセル
			ResetMoveSource();
			ChangeType(type);

			// グレースケールを元に戻す
			ClearGrayScaleGimmick();
		}

		//移動作業決定
		void OnReceivedCue_DecideMoveBuilding(HomeTownUICue cue)
		{
			// Copies moveBuilding's direction and grid origin into currentBuildFacilityPosition;
			// compTime was already stored by OnReceivedCue_SelectMoveBuilding.
			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();

			currentBuildFacilityPosition.direction = targetBuilding.direction;
			currentBuildFacilityPosition.startX = targetBuilding.x;
			currentBuildFacilityPosition.startY = targetBuilding.y;

			UnityExtention.DestroyChildren(CompatibilityIconParent);
			this.compatibilityIconHash.Clear();

			//移動先に建設中モーションを表示させるようにする
			var viewOnlyBuilding = DupulicateOnlyViewBuilding("MOVE_BUILDING_TMP", moveBuilding.GetComponent<DrawnBuilding>());
			// The duplicate is registered under its key in onlyViewBuildingDic, so
			// DeleteOnlyViewBuilding can remove it later with the same key.
			var buildingPrefab = viewOnlyBuilding.transform.FindChild("BuildingPrefab");
			if (viewOnlyBuilding != null && buildingPrefab != null)
			{
				// Adds a copy of BuildingPrefab to the duplicate at the same local position. Its
				// sprite depth is 100 above MoveBuildingDepth so the in-construction view draws on
				// top.
				var obj = AddChild(viewOnlyBuilding.gameObject, buildingPrefab.gameObject);
				obj.transform.localPosition = buildingPrefab.transform.localPosition;
				obj.GetComponentInChildren<UISprite>().depth = MoveBuildingDepth + 100;
			}

			ClearBuildingFillColor();

			ClearGrayScaleGimmick();

			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestMoveFacility).With(currentBuildFacilityPosition));
		}

		//建設予定作業の決定
		void OnReceivedCue_DecideCreateBuilding(HomeTownUICue cue)
		{
			// The cue parameter is the MP cost as a boxed int; compTime was stored earlier by
			// CreateBuildingCommon.
			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();
			var mp = (int)cue.parameter;
			currentBuildFacilityPosition.costMp = mp;
			currentBuildFacilityPosition.direction = targetBuilding.direction;
			currentBuildFacilityPosition.startX = targetBuilding.x;
			currentBuildFacilityPosition.startY = targetBuilding.y;

			UnityExtention.DestroyChildren(CompatibilityIconParent);
			this.compatibilityIconHash.Clear();
			ChangeInformationIcons(true, null);

			ClearGrayScaleGimmick();

			// 表示を元に戻す
			ClearBuildingFillColor();
			ChangeAllBuildingEffect(true);

			// The request carries costMp, direction, the start grid point and the compTime set
			// when the building was created.
			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestBuildFacility).With(currentBuildFacilityPosition));
		}
	
		/// <summary>
		/// 建物建設を実行（新規建物の配置）
		/// </summary>
		/// <param name="cue"></param>
		IEnumerator OnReceivedCue_SelectBuildFacility(HomeTownUICue cue)
		{
			var facilityList = (FacilityList)cue.parameter;
			
			var isFinished = false;
			// PutNewFacilityOnCameraCenter calls finishedAct before it returns, so in this flow
			// isFinished is already true and the loop does not iterate. If it did, the guard would
			// be set again every frame.
			this.PutNewFacilityOnCameraCenter(facilityList, () => { isFinished = true; });
			while(!isFinished) {
				WindowManager.InputGuard (true);	// この処理中（フレーム）はInputGuardを有効にしておく
				yield return null;
			}
			WindowManager.InputGuard (false);
		}

		/// <summary>
		/// 新規建物をカメラの中央に出現させる
		/// </summary>
		/// <param name="facilityList"></param>
		/// <param name="finishedAct"></param>
		/// <param name="itemId"></param>
		void PutNewFacilityOnCameraCenter(FacilityList facilityList, System.Action finishedAct, long itemId = 0)
		{
			// Builds the facility at the grid point under the camera centre, snaps moveBuilding to
			// its draw grid, then validates the placement and colours the edge.
			WindowManager.InputGuard (true);
			ChangeAllBuildingEffect(false);

			var townGridPos = TownDrawSceneWorker.WorldToGridPoint(gameCamera.transform.localPosition);
			CreateBuildingCommon(facilityList, townGridPos, itemId);
			ChangeType(TownDrawModeType.DisplayPopup);

			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();
			// GetDrawGridFromPosition turns the logical position into the drawing grid, and
			// GridToWorldPoint turns that into world space; z is forced to 0.
			var pos = (Vector3)TownDrawSceneWorker.GridToWorldPoint(targetBuilding.GetDrawGridFromPosition(targetBuilding.position));
			moveBuilding.transform.localPosition = new Vector3(pos.x, pos.y, 0);

			ClearBuildingFillColor(targetBuilding.kind, targetBuilding.itemId);

			//エフェクトを消しておく
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("BuildingEdgeImage"))
			{
				Destroy(item);
			}

			Color fillColor;
			var canBuild = true;
			var stadiumObj = moveBuilding.transform.FindChild("BuildingPrefab");

			// If the footprint is outside the map or in the stadium area, building fails.
			// Otherwise, if CheckNixCached returns true for the width x height footprint,
			// IsEqualOverlapFacility decides. If neither applies, canBuild stays true.
			if ( ! IsObjectInMap(targetBuilding) || IsPositionInStadiumArea(targetBuilding.position) )
			{
				//マップ外配置、またはスタジアム置こうとしている場合は失敗
				canBuild = false;	
			}
			else if (CheckNixCached(targetBuilding.position, new GridPoint(targetBuilding.width, targetBuilding.height)))
			{
				// 新規の場合は建設済み施設以外に重なっていたら建設不可
				canBuild = IsEqualOverlapFacility(targetBuilding.itemId, targetBuilding.position, new GridPoint(targetBuilding.width, targetBuilding.height));
			}

			// The material colour and IsBuildOk are kept in step with the edge colour, so later
			// confirm code can read IsBuildOk.
			if (canBuild)
			{
				// 建設可能な時は青色
				fillColor = Colors.BuildingEdgeEnable;
				fillColorMaterial.color = Colors.BuildingEdgeEnable;;
				IsBuildOk = true;
			}
			else
			{
				// 建設不可の場合は赤色
				fillColor = Colors.BuildingEdgeDisable;
				fillColorMaterial.color = Colors.BuildingEdgeDisable;;
				IsBuildOk = false;
			}
			// The edge is attached to the first child of BuildingPrefab.
			SetBuildingEdgePrefab(stadiumObj.GetChild(0).gameObject, edgePxRate, fillColor, MoveBuildingDepth);

			ChangeInformationIcons(false, null);

			FillGrayScaleGimmick();

			// Mode passes through DisplayPopup during setup and ends at CreateBuildingWait.
			ChangeType(TownDrawModeType.CreateBuildingWait);

			if (finishedAct != null)
				finishedAct();

			WindowManager.InputGuard (false);
		}

		//ドラッグエンドによる複製配置（移動は除く）
		void OnReceivedCue_SelectBuildFacilityOnDrag(HomeTownUICue cue)
		{
			// Drag variant: creates a new facility (item id 0) at the mouse's grid point and goes
			// straight into MoveFacility with movingPhase set to Execute.
			var facilityList = (FacilityList)cue.parameter;
			var mousePos = GetWorldMousePoint(Group.Facilities);
			var initPos = TownDrawSceneWorker.WorldToGridPoint(mousePos);
			this.CreateBuildingCommon(facilityList, initPos, 0);

			movingPhase = MovingPhase.Execute;
			ChangeType(TownDrawModeType.MoveFacility);

			ChangeInformationIcons(false, null);
			ChangeAllBuildingEffect(false);
		}

		/// <summary>
		/// 新規建物作成共通処理
		/// </summary>
		/// <param name="facilityList"></param>
		/// <param name="initPos"></param>
		void CreateBuildingCommon(FacilityList facilityList, GridPoint initPos, long itemId = 0)
		{
			// Resets moveBuilding's DrawnBuilding as a finished capitalized facility at initPos,
			// facing direction 0, with its size taken from the spec. It then highlights compatible
			// facilities for it.
			this.ClearBuildingFillColor();

			currentBuildFacilityPosition.compTime = facilityList.compTime;

			selectedBuilding = moveBuilding.GetComponent<DrawnBuilding>();
			selectedBuilding.position = initPos;
			selectedBuilding.type = 0;
			selectedBuilding.pattern = facilityList.facilityId;
			selectedBuilding.kind = Zentenix.HomeTown.FacilityKind.Capitalized;
			selectedBuilding.itemId = itemId;		// 管轄施設を倉庫から配置する場合などは新規itemIdが不要なので
			selectedBuilding.status = Zentenix.HomeTown.BuildStatus.Builded;
			selectedBuilding.direction = 0;
			var spec = ApplicationModel.Instance.GetCapitalizedBuildingSpec(facilityList.facilityId);
			// Width takes the spec's Length and height takes its Width; rotation later swaps them.
			selectedBuilding.width = spec.Length;
			selectedBuilding.height = spec.Width;
			StartSelectLandToBuilding(facilityList.facilityId);

			//相性のいい施設の計算
			var effects = CalculateCompatibilityFacilities(selectedBuilding,selectedBuilding.itemId, gridMap);
			// The compatibility result replaces any icons that are already shown.
			FillCompabilityFacilities(effects);
		}

		/// <summary>
		/// 管轄施設の効果を受けた施設への表示
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_OpenInstitutionInfo(HomeTownUICue cue)
		{
			// タウンボード表示
			if (this.Mode == TownDrawModeType.SelectedBuilding)
				ChangeEnableDragZoom(false);

			// Drag/zoom is disabled only in SelectedBuilding mode. Highlighting happens only for a
			// Follow window with compatibility data whose building is finished.
			var result = (InstitutionInformationPanel.SendData)cue.parameter;

			if (result.type != InstitutionInformationPanel.WindowType.Follow)
			{
				return;
			}

			if (result.detail.response.facilityCompatibility == null)
			{
				return;
			}
				
			if (result.detail.response.buildStatus != (int)Zentenix.HomeTown.BuildStatus.Builded)
			{
				return;
			}

			FillCompabilityFacilities(result.detail.response.homeTownCompatibilityEffect);
		}

		/// <summary>
		/// 相性のいい施設を塗りつぶす
		/// </summary>
		/// <param name="effects">施設と相性のいい施設のリスト</param>
		void FillCompabilityFacilities(List<HomeTownCompatibilityEffect> effects)
		{
			// A null list leaves the current icons alone, while an empty list removes all of them
			// through the RemoveWhere below.
			if (effects == null)
			{
				return;
			}

			//すべての相性エフェクトを消して、取得したエフェクトだけ再度追加する
			compatibilityIconHash.RemoveWhere(x =>{
				// Icons whose townItemId is not in effects lose their fill and are destroyed.
				// Matching icons are kept, and the loop below skips buildings that already have
				// one, so no icon is duplicated.
				if (0 == effects.FindAll( y => y.townItemId == x.townItemId ).Count)
				{
					ClearBuildingFillColor(Zentenix.HomeTown.FacilityKind.Capitalized, x.townItemId);
					Destroy(x.gameObject);
					return true;
				}

				return false;
			});

			foreach (var effect in effects)
			{
				// Effects pointing at a building that is not drawn, or not capitalized, are
				// ignored.
				var building = buildingList.Find(x => x.kind == Zentenix.HomeTown.FacilityKind.Capitalized && x.itemId == effect.townItemId);

				if (building == null)
				{
					continue;
				}

				var exist = compatibilityIconHash.Where(x =>x.townItemId == building.itemId );

				if ( exist.Count() != 0 )
				{
					continue;
				}

				// Plus gives the good colour; any other type gives the bad one.
				var fillColor = effect.type == (int)Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect.FillColorType.Plus ? Colors.CompatibilityGood : Colors.CompatibilityBad;

				// Only finished buildings are highlighted and get an icon.
				if ( building.status != HomeTown.BuildStatus.Builded )
				{
					continue;
				}
					
				SelectedBuildingFillColor(new GridPoint(building.x, building.y), this.edgePxRate, fillColor, 0);

				var putPos = (Vector3)GridToWorldPoint(building.GetDrawGridFromPosition(building.position));

				//施設アイコンを表示する
				var iconBase = effect.type == (int)Zentenix.ProtocolService.Param.HomeTownCompatibilityEffect.FillColorType.Plus ? TownInformationIcon.IconType.CompatibilityGood : TownInformationIcon.IconType.CompatibilityBad;
				// The icon is kept in compatibilityIconHash so the cleanup paths can destroy it.
				var iicon = PutInfoIcon(building, putPos, (int)iconBase, CompatibilityIconParent );
				compatibilityIconHash.Add(iicon);
			}
		}

		/// <summary>
		/// Only assigns Mode; callers do any visual changes themselves.
		/// </summary>
		void ChangeType(TownDrawModeType type)
		{
			Mode = type;
		}

		/// <summary>
		/// 建物の向きを変更する処理
		/// </summary>
		/// <param name="cue"></param>
		void OnReceivedCue_SelectBuildingRotation(HomeTownUICue cue)
		{
			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();

			int nextDirection;
			// Direction toggles: 0 becomes 1, and any other value becomes 0.
			if (targetBuilding.direction == 0)//現在向き０は１へ変更
			{
				nextDirection = 1;
			}
			else//現在向き１は０へ変更
			{
				nextDirection = 0;
			}
			//目標の向き
			targetBuilding.direction = nextDirection;

			//建設予定表示の一度消す
			ClearBuildingFillColor(targetBuilding.kind,targetBuilding.itemId);

			//edgeエフェクトを消しておく
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("BuildingEdgeImage"))
			{
				Destroy(item);
			}

			//見た目を変える
			var child = moveBuilding.transform.FindChild("BuildingPrefab");
			FacilityPrefabManager.ChangeFacilityDirection(child.GetChild(0).gameObject,nextDirection,BuildingUtility.IsEffectFacility(targetBuilding.pattern));

			//サイズ変更
			int resetWidth = targetBuilding.width;
			// Swaps the footprint, so a 3x2 building becomes 2x3.
			int resetHeight = targetBuilding.height;
			targetBuilding.width = resetHeight;
			targetBuilding.height = resetWidth;

			//スプライト位置変更
			//ファシリティの位置が変わるので建物の中心点から建物の注視点のずれを再計算
			var baseX = ((float)(-targetBuilding.width) * (GridSize.x / 2.0f));
			var stadiumObj = moveBuilding.transform.FindChild("BuildingPrefab");
			var setLocalPosition = new Vector3(baseX /moveBuilding.transform.localScale.x, 0);
			stadiumObj.GetChild(0).gameObject.transform.localPosition = setLocalPosition;

			//はみ出している事が考えられるので、現在のフィールドグリッド外チェック
			var changedPos = new Vector3(moveBuilding.transform.localPosition.x, moveBuilding.transform.localPosition.y-(GridSize.y/2.0f));
			var addGrid = WorldToGridPoint(changedPos);
			addGrid.x -= targetBuilding.width;
			addGrid.y -= targetBuilding.height;
			targetBuilding.position = addGrid;

			//エラー判定される場合施設が収まるか再計算
			bool canBuild = true;
			// The same bounds, stadium and overlap rule as in PutNewFacilityOnCameraCenter,
			// applied to the rotated footprint.
			if ( ! IsObjectInMap(targetBuilding) || IsPositionInStadiumArea(targetBuilding.position )  )
			{
				//マップ外配置、またはスタジアム置こうとしている場合は失敗
				canBuild = false;
			}
			else if ( CheckNixCached(targetBuilding.position, new GridPoint(targetBuilding.width, targetBuilding.height)) )
			{
				// 新規の場合は建設済み施設以外に重なっていたらエラー
				canBuild = IsEqualOverlapFacility(targetBuilding.itemId, targetBuilding.position, new GridPoint(targetBuilding.width, targetBuilding.height));
			}

			Color fillColor;
			if (canBuild)
			{
				// 建設可能な時は青色
				fillColor = Colors.BuildingEdgeEnable;
				fillColorMaterial.color = Colors.BuildingEdgeEnable;;
				IsBuildOk = true;
			}
			else
			{
				// 建設不可の場合は赤色
				fillColor = Colors.BuildingEdgeDisable;
				fillColorMaterial.color = Colors.BuildingEdgeDisable;;
				IsBuildOk = false;
			}

			SetBuildingEdgePrefab(stadiumObj.GetChild(0).gameObject, this.edgePxRate, fillColor, MoveBuildingDepth);
		}

		/// <summary>
		/// 備品倉庫から新規作業を実行
		/// </summary>
		/// <param name="cue"></param>
		IEnumerator OnReceivedCue_SelectMoveFacilityToDepot(HomeTownUICue cue)
		{
			// Depot variant: it passes the facility's existing townItemId instead of 0 and
			// re-enables drag/zoom once placement is set up.
			var facility = (InstitutionFinishedListItem.FacilityItem)cue.parameter;
			
			var isFinished = false;
			this.PutNewFacilityOnCameraCenter(facility.ToFacilityList(), () => { isFinished = true; }, facility.townItemId);
			while(!isFinished) {
				WindowManager.InputGuard (true);	// この処理中（フレーム）はInputGuardを有効にしておく
				yield return null;
			}
			WindowManager.InputGuard (false);
			
			ChangeEnableDragZoom(true);
		}
		
		//備品倉庫からの配置実行
		void OnReceivedCue_DecideBuildFromDepot(HomeTownUICue cue)
		{
			// The server request is posted first. For capitalized facilities, the building is then
			// drawn at once at the chosen cell and direction.
			var facility = (InstitutionFinishedListItem.FacilityItem)cue.parameter;

			var targetBuilding = moveBuilding.GetComponent<DrawnBuilding>();
			currentBuildFacilityPosition.direction = targetBuilding.direction;
			currentBuildFacilityPosition.startX = targetBuilding.x;
			currentBuildFacilityPosition.startY = targetBuilding.y;


			PostCue(new HomeTownCue(Cue.Category.Data, HomeTownCue.Id.RequestMoveFacilityFromWarehouse).With(currentBuildFacilityPosition));

			if (facility.facilityKind == Zentenix.HomeTown.FacilityKind.Capitalized)
			{
				var spec = ApplicationModel.Instance.GetCapitalizedBuildingSpec(facility.facilityId);
				// A missing spec returns here, before any of the cleanup below.
				if (spec == null) return;
				
				// 表示を作る
				PutFacility(HomeTown.FacilityKind.Capitalized, facility.townItemId, facility.facilityId,spec.Model, spec.Length, spec.Width, currentBuildFacilityPosition.startX, currentBuildFacilityPosition.startY, currentBuildFacilityPosition.direction, 0);
			}

			// Cleanup matching the other confirm paths, ending in Normal mode.
			UnityExtention.DestroyChildren(CompatibilityIconParent);
			this.compatibilityIconHash.Clear();

			ChangeInformationIcons(true, null);

			// City画面遷移後の残りグレースケール
			ClearGrayScaleGimmick();

			// 表示を元に戻す
			ClearBuildingFillColor();
			ChangeAllBuildingEffect(true);
			ChangeType(TownDrawModeType.Normal);
		}

		DrawnBuilding DupulicateOnlyViewBuilding(string key ,DrawnBuilding drawn)
		{
			// A null source returns null and registers nothing.
			if (drawn == null)
			{
				return drawn;
			}
			// The clone goes under Group.Facilities at the source's local position. A key that is
			// already used has its dictionary entry overwritten, while the older object stays in
			// the scene.
			var obj = AddChild(Group.Facilities, drawn.gameObject);
			obj.name = "一時複製物 { " + key + "} ";
			obj.transform.localPosition = drawn.transform.localPosition;
			var bdrawn = obj.GetComponent<DrawnBuilding>();
			onlyViewBuildingDic[key] = bdrawn;

			return bdrawn;
		}

		/// <summary>
		/// An unknown key does nothing. Otherwise the object is destroyed if it is still set, and
		/// its entry is removed.
		/// </summary>
		void DeleteOnlyViewBuilding(string key)
		{
			if(!onlyViewBuildingDic.ContainsKey (key))
			{
				return;
			}
			if (onlyViewBuildingDic[key] != null)
			{
				Destroy(onlyViewBuildingDic[key].gameObject);
			}
			onlyViewBuildingDic.Remove (key);
		}

		/// <summary>
		/// Shows a parameter-up icon for a facility's effects, waits for its animation, then
		/// destroys every parameter-up icon for that item id and kind.
		/// </summary>
		IEnumerator CoEffectsIcon(FacilityInfo facilityInfo)
		{
			if (facilityInfo.effects == null ||
				facilityInfo.effects.Count == 0)
			{
				yield break;
			}

			// The kind is compared as an int, because FacilityInfo carries it as an int.
			var building = buildingList.Find(
				x => x.itemId == facilityInfo.townItemId &&
				(int)x.kind == facilityInfo.facilityKind);

			if (building == null)
			{
				yield break;
			}
			// Any icon already on the building is replaced.
			if (building.iconObject != null)
			{
				Destroy(building.iconObject);
			}

			//TownInformationIconの初期化
			var iconType = TownInformationIcon.IconType.ParameterUp1;

			// One to four effects choose ParameterUp1 to ParameterUp4; any larger count keeps
			// ParameterUp1.
			if (facilityInfo.effects.Count == 1)
			{
				iconType = TownInformationIcon.IconType.ParameterUp1;
			}
			else if (facilityInfo.effects.Count == 2)
			{
				iconType = TownInformationIcon.IconType.ParameterUp2;
			}
			else if (facilityInfo.effects.Count == 3)
			{
				iconType = TownInformationIcon.IconType.ParameterUp3;
			}
			else if (facilityInfo.effects.Count == 4)
			{
				iconType = TownInformationIcon.IconType.ParameterUp4;
			}

			Vector3 putPos;
			// PutInfoIconCommon also returns the final placement through putPos, which
			// SetIconParameterUp then uses.
			var icon = PutInfoIconCommon(building, out putPos, (Vector3)GridToWorldPoint(building.GetDrawGridFromPosition(building.position)), BuildedIconParent, iconType);
			icon.SetIconParameterUp(putPos, building.itemId, building.kind, facilityInfo.effects);
			parameterUpIconHash.Add(icon);
			icon.DigestionAction();
			// Waits frame by frame, with no timeout, until the icon's animation stops.
			while(icon.isAnimationPlaying)
			{
				yield return null;
			}

			//TownInformationIconのステータスをUp4まで登録出来るようにしたので、数値判定ではやめる
			parameterUpIconHash.RemoveWhere(x =>
				{
					// Removes every matching icon, not just the one created above.
					if (x.townItemId == facilityInfo.townItemId &&
						(int)x.facilityKind == facilityInfo.facilityKind)
					{
						{
							Destroy(x.gameObject);
							return true;
						}
					}
					return false;
				}
			);
		}

		public float GetCameraSize()
		{
			return gameCamera.orthographicSize;
		}

		// 初期化時のカメラ補間処理
		IEnumerator InitalizeCameraZoom(TownDrawCue cue)
		{
			// StartTask and FinishTask bracket the tween so the cue sender can wait for it.
			cue.StartTask(this);

			var aspector = this.gameCamera.GetComponent<FixedAspectRate>();
			// The target size is FixedAspectRate's default, or 1 when the camera has no such
			// component.
			var size = (aspector!=null) ? aspector.defaultOrthographicSize : 1.0f;

			var toPos = Vector3.zero;
			
			// とりあえず移動復帰がOKでも移動した内容が消えていないようならそれをもとにする
			if(cue.parameter!=null) {
				// When the parameter is true, the stored size is used only if one was stored, but
				// the stored position is always used. Otherwise the camera goes to the origin.
				bool usePrefsVal = (bool)cue.parameter;
				if(usePrefsVal) {
					if(IsOrthographicSizeStored) {
						size = TownDrawSceneWorker.OrthographicSize;
					}
					
					var defaultPos = TownDrawSceneWorker.volatileCameraPosition;
					toPos = new Vector3(defaultPos.x, defaultPos.y);
				}
			}
			
			Vector3 currentPos = this.gameCamera.transform.localPosition;
			// Two-element lists from the current state to the target make TweenMoveCamera run both
			// the move and the zoom.
			List<Vector3> posList = new List<Vector3>() { currentPos, toPos };
			List<float> zoomList = new List<float>() { this.GetCameraSize(), size };
			yield return StartCoroutine(this.TweenMoveCamera(this.gameCamera, 0.5f, posList, zoomList));

			cue.FinishTask(this, true);
		}
		
		public void InitializeCameraZoomImmediate()
		{
			// The same default size as InitalizeCameraZoom, but applied at once.
			// UIDraggableCamera's scale is set to match the new size.
			var aspector = this.gameCamera.GetComponent<FixedAspectRate>();
			var size = (aspector!=null) ? aspector.defaultOrthographicSize : 1.0f;

			this.gameCamera.transform.localPosition = Vector3.zero;
			gameCamera.gameObject.GetComponent<UIDraggableCamera>().scale = new Vector2(size, size);
			this.gameCamera.orthographicSize = size;
		}
	
		/// <summary>
		/// Only indices 0 and 1 of each list are used. A list with fewer than two entries skips its
		/// tween, and that tween's flag stays true.
		/// </summary>
		public IEnumerator TweenMoveCamera(Camera gameCamera,float time,List<Vector3> posList,List<float> zoomList)
		{
			var tweenPosFinish = true;
			var tweenZoomFinish = true;
			if ( posList.Count >= 2 )
			{
				// カメラ位置変更
				var tp = TweenPosition.Begin(gameCamera.gameObject, time , posList[1]);
				tp.tweenGroup = 0;
				tp.from = new Vector3(posList[0].x, posList[0].y, 0.0f);
				tp.method = UITweener.Method.EaseOut;
				tp.style = UITweener.Style.Once;
				tweenPosFinish = false;
				EventDelegate.Add(tp.onFinished, delegate()
				{
					tweenPosFinish = true;
				});
				tp.Play(true);
			}
			if ( zoomList.Count >= 2 )
			{
				// カメラ視野変更
				var tc = TweenCameraZoom.Begin(gameCamera, zoomList[0], zoomList[1], time);
				tc.method = UITweener.Method.EaseOut;
				tc.style = UITweener.Style.Once;
				tweenZoomFinish = false;
				EventDelegate.Add(tc.onFinished, delegate()
				{
					tweenZoomFinish = true;
				});
				tc.Play(true);
			}
			// Waits about 5 seconds of frame time at most, then returns even if a tween has not
			// finished.
			float maxWait = 5f;
			while ( !tweenZoomFinish || !tweenPosFinish )
			{
				yield return null;
				maxWait -= Time.deltaTime;
				if ( maxWait < 0f ) break;
			}
		}

		//パス削除色の消去
		void CancelPutPath()
		{
			// Clears the path highlight, returns to Normal, shows info icons again and hides the
			// path-edit icon.
			this.ClearHighlightPath();
			ChangeType(TownDrawModeType.Normal);

			ChangeInformationIcons(true, null);

			editPathIcon.ChangeActive(false);
		}

		/// <summary>
		/// 移動元の建物のClick判定の時だけ動かす用
		/// </summary>
		/// <returns></returns>
		bool IsSelectedMoveObj()
		{
			// Returns true when the mouse's grid cell lies in the footprint from (x, y) up to but
			// not including (x + width, y + height). For example, x 4, y 6 with a 2x3 size matches
			// x 4 to 5 and y 6 to 8.
			var db = moveBuilding.GetComponent<DrawnBuilding>();
			var gridPos = TownDrawSceneWorker.WorldToGridPoint(this.GetWorldMousePoint(Group.Facilities));

			for (int w = 0; w < db.width; w++)
			{
				for (int h = 0; h < db.height; h++)
				{
					if (!(db.x + w == gridPos.x && db.y + h == gridPos.y))
					{
						continue;
					}
					return true;	
				}
			}

			return false;
		}
	}
}
