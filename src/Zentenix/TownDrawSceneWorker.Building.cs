/*
 * Draws and updates the town scene's facilities, roads, cars and map bounds, using shared
 * TownDrawSceneWorker fields such as buildingList, gridMap, selectedBuilding, movePath, removePath
 * and highlightPath. Construction follows one path: a status change hides a building's model and
 * lays a tiled scaffold plus a countdown icon over it, a countdown task later calls
 * ChangeBuildedFacilityState, and cancelling removes either the whole placement or just the
 * scaffold. Road editing starts with StartEditPath and ends in FinishEditPath or
 * DrawFinishedHighlightRoad, while TargetPathData reads back the highlighted result. Incoming
 * HomeTownCue messages are dispatched through a callback table built on first use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.HomeTown;
using Zentenix.Moving;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public partial class TownDrawSceneWorker
    {
        /// <summary>
        /// Tiles a width by height scaffold from the nine-piece prefab set under a new
        /// "Construction" child of baseObject and returns it. Cells span grid x from startX to 0
        /// and y from startY to 0. For width 3 and height 3, that gives corners at -2 and 0 and
        /// edge and centre pieces at -1. Edge runs and the centre appear only when the matching
        /// side is at least 3. With width 2, only the four corners are placed.
        /// </summary>
        public GameObject PutConstructionFacility(GameObject baseObject, int width, int height, int depth, PrefabCollection.UnderConstructionCollection prefab, bool adjust = true)
        {
            GameObject ret = AddChild(baseObject);
            ret.name = "Construction";
            // The bottom-left pivot anchors the scaffold root at its lower left, which the
            // optional horizontal shift at the end relies on.
            ret.AddComponent<UIWidget>();    // UIWidget追加
            ret.GetComponent<UIWidget>().pivot = UIWidget.Pivot.BottomLeft;
            ret.transform.localPosition = Vector3.zero;
            // Groups every placed piece by its local y so that draw order can be assigned row by
            // row after all pieces exist.
            SortedDictionary<float, List<GameObject>> dic = new SortedDictionary<float, List<GameObject>>();

            // The negated extent makes the far corner sit at the most negative grid cell, so the
            // near corner is always cell (0, 0).
            int startX = -(width - 1);
            int startY = -(height - 1);

            // 左上
            {
                var leftTop = AddChild(ret, prefab.LeftTop);
                leftTop.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX, startY);
                // Gives each piece the caller's base depth first; the loop at the end adjusts it
                // again per row.
                leftTop.AdjustDepth(depth);
                if (!dic.ContainsKey(leftTop.transform.localPosition.y))
                {
                    dic.Add(leftTop.transform.localPosition.y, new List<GameObject>());
                }
                dic[leftTop.transform.localPosition.y].Add(leftTop);
            }

            // 左辺
            if (1 < height - 1)
            {
                for (int i = 1; i <= height - 2; i++)
                {
                    var left = AddChild(ret, prefab.Left);
                    left.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX, startY + i);
                    left.AdjustDepth(depth);
                    if (!dic.ContainsKey(left.transform.localPosition.y))
                    {
                        dic.Add(left.transform.localPosition.y, new List<GameObject>());
                    }
                    dic[left.transform.localPosition.y].Add(left);
                }
            }

            // 左下
            {
                var leftBottom = AddChild(ret, prefab.LeftBottom);
                leftBottom.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX, 0);
                leftBottom.AdjustDepth(depth);
                if (!dic.ContainsKey(leftBottom.transform.localPosition.y))
                {
                    dic.Add(leftBottom.transform.localPosition.y, new List<GameObject>());
                }
                dic[leftBottom.transform.localPosition.y].Add(leftBottom);
            }

            // 上
            if (1 < width - 1)
            {
                for (int i = 1; i <= width - 2; i++)
                {
                    var top = AddChild(ret, prefab.Top);
                    top.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX + i, startY);
                    top.AdjustDepth(depth);
                    if (!dic.ContainsKey(top.transform.localPosition.y))
                    {
                        dic.Add(top.transform.localPosition.y, new List<GameObject>());
                    }
                    dic[top.transform.localPosition.y].Add(top);
                }
            }

            // 中央
            if (1 < width - 1 && 1 < height - 1)
            {
                for (int x = 1; x <= width - 2; x++)
                {
                    for (int y = 1; y <= height - 2; y++)
                    {
                        var center = AddChild(ret, prefab.Center);
                        center.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX + x, startY + y);
                        center.AdjustDepth(depth);
                        if (!dic.ContainsKey(center.transform.localPosition.y))
                        {
                            dic.Add(center.transform.localPosition.y, new List<GameObject>());
                        }
                        dic[center.transform.localPosition.y].Add(center);
                    }
                }
            }

            // 下
            if (1 < width - 1)
            {
                for (int x = 1; x <= width - 2; x++)
                {
                    var bottom = AddChild(ret, prefab.Bottom);
                    bottom.transform.localPosition = QuarterGrid.GridToWorldPoint3(startX + x, 0);
                    bottom.AdjustDepth(depth);
                    if (!dic.ContainsKey(bottom.transform.localPosition.y))
                    {
                        dic.Add(bottom.transform.localPosition.y, new List<GameObject>());
                    }
                    dic[bottom.transform.localPosition.y].Add(bottom);
                }
            }

            // 右上
            {
                var rightTop = AddChild(ret, prefab.RightTop);
                rightTop.transform.localPosition = QuarterGrid.GridToWorldPoint3(0, startY);
                rightTop.AdjustDepth(depth);
                if (!dic.ContainsKey(rightTop.transform.localPosition.y))
                {
                    dic.Add(rightTop.transform.localPosition.y, new List<GameObject>());
                }
                dic[rightTop.transform.localPosition.y].Add(rightTop);
            }

            // 右辺
            if (1 < height - 1)
            {
                for (int i = 1; i <= height - 2; i++)
                {
                    var right = AddChild(ret, prefab.Right);
                    right.transform.localPosition = QuarterGrid.GridToWorldPoint3(0, startY + i);
                    right.AdjustDepth(depth);
                    if (!dic.ContainsKey(right.transform.localPosition.y))
                    {
                        dic.Add(right.transform.localPosition.y, new List<GameObject>());
                    }
                    dic[right.transform.localPosition.y].Add(right);
                }
            }

            // 右下
            {
                var rightBottom = AddChild(ret, prefab.RightBottom);
                rightBottom.AdjustDepth(depth);
                if (!dic.ContainsKey(rightBottom.transform.localPosition.y))
                {
                    dic.Add(rightBottom.transform.localPosition.y, new List<GameObject>());
                }
                dic[rightBottom.transform.localPosition.y].Add(rightBottom);
            }

            // Shifting by half the footprint width in grid units lines the scaffold up with a
            // building whose origin is the footprint's horizontal centre.
            if (adjust)
            {
                ret.transform.localPosition = new Vector3(width * (GridSize.x / 2), 0, 0);
            }

            // The SortedDictionary iterates from lowest y to highest y, so with three distinct
            // rows the lowest row gets 3, the next 2 and the top row 1. Rows lower on screen
            // therefore get the larger adjustment.
            int count = dic.Count;
            foreach (var pair in dic)
            {
                foreach (GameObject go in pair.Value)
                {
                    go.AdjustDepth(count);
                }
                count--;
            }

            // Applies DefaultShader to the whole scaffold tree once every piece has been created.
            ChangeShader(ret, DefaultShader, false);

            return ret;
        }

        // ゲーム内での建設中処理
        IEnumerator WaitFor(float time, Action action)
        {
            // Delays the callback by the given seconds in scaled time, then runs it. Used so a
            // countdown label stays visible briefly after reaching zero.
            yield return new WaitForSeconds(time);
            action.Call();
        }

        /// <summary>
        /// Starts the construction countdown for a building whose remaining time arrives as a
        /// string. The icon's time label must already exist under drawn.iconObject, or FindChild
        /// returns null and GetComponent throws.
        /// </summary>
        public void PutBuildIconTime(DrawnBuilding drawn, string compTime)
        {
            UILabel label = drawn.iconObject.transform.FindChild("Icon_Construction/Time_BG/Label_Time").GetComponent<UILabel>();
            // The registered task calls ChangeBuildedFacilityState half a second after the
            // countdown ends, keyed by itemId and kind.
            BuildingCountDownTask.AddTask(drawn.itemId, drawn.kind, compTime, item =>
            {
                // 若干遅めにタイマー消滅
                StartCoroutine(WaitFor(0.5f, () =>
                {
                    // 建設完了時の処理
                    ChangeBuildedFacilityState(drawn.itemId, drawn.kind);
                }));
            });

            // カウントダウン開始
            CountDownTimer timer = BuildingCountDownTask.GetTimer(drawn.itemId, drawn.kind);
            // A null timer means the task did not produce a running countdown, so nothing is shown
            // and no immediate completion is run.
            if (timer != null)
            {
                // 0時間0分0秒なら建設中は飛ばす
                if (TimeUtility.StrToTimeSpan(compTime) == TimeSpan.Zero)
                {
                    // 建設完了時の処理
                    ChangeBuildedFacilityState(drawn.itemId, drawn.kind);
                        
                }
                // 0時間0分0秒以外なら普通に処理
                else
                {
                    label.text = compTime;
                    // Adding the label to the timer's list lets the timer refresh this label as it
                    // counts down.
                    timer.labelList.Add(label);
                }

            }
            else
            {
                // 建設が迅速に完了してカウントダウンが終了してしまった
            }
        }

        /// <summary>
        /// Applies an integer status from outside by casting it to BuildStatus, then rebuilds
        /// visuals for that status. Statuses not listed in the switch only update drawn.status.
        /// </summary>
        public void ChangeFacilityBuildStatus(DrawnBuilding drawn, int status)
        {
            drawn.status = (HomeTown.BuildStatus)status;

            switch (drawn.status)
            {
                case HomeTown.BuildStatus.Builded:	// 完成
                    // Unity's boolean check on a destroyed or null object is false, so an icon is
                    // only destroyed when one is really present.
                    if (drawn.iconObject)
                    {
                        // 中断などで戻った時にアイコンが残るので、その時は消す
                        GameObject.Destroy(drawn.iconObject);
                        drawn.iconObject = null;
                    }

                    break;

                // ユニット移動・ユニットレアリティ進化・建設中
                case HomeTown.BuildStatus.LevelUpping:
                case HomeTown.BuildStatus.Translating:
                case HomeTown.BuildStatus.Building:
                    // The built model is assumed to be child 0 of "BuildingPrefab". It is hidden
                    // rather than destroyed, so CancelFacilityBuild can reactivate it later.
                    Transform buildPrefab = drawn.transform.FindChild("BuildingPrefab");
                    buildPrefab.GetChild(0).gameObject.SetActive(false);
                    // The scale is reset to one so the scaffold is not stretched by any footprint
                    // rescale on the root; CancelFacilityBuild reapplies the rescale afterwards.
                    drawn.transform.localScale = Vector3.one;
                    PutConstructionFacility(buildPrefab.gameObject, drawn.width, drawn.height, drawn.depth, Prefabs.UnderConstruction, true);

                    // 見学時は建設状態アイコンを消す
                    if (!HomeTownSceneWorker.IsHomeTownViewTypeOwn())
                    {
                        // When viewing another player's town, the scaffold is still drawn but no
                        // status icon is created.
                        break;
                    }

                    // The icon is created once and then reused, so repeated status changes do not
                    // stack icons.
                    if (!drawn.iconObject)
                    {
                        GameObject obj2 = AddChild(drawn.gameObject, Prefabs.BuildIcon);
                        // The icon is raised by half the longer side. For width 3 and height 5, it
                        // sits at x = 1.5 cells and y = 2.5 cell heights above the root.
                        int distanceUpSize = Mathf.Max(drawn.width, drawn.height);
                        obj2.transform.localPosition = new Vector3(drawn.width * GridSize.x / 2f, GridSize.y * distanceUpSize / 2f, 0);

                        drawn.iconObject = obj2;
                    }

                    // Applies the shader on every call, including when an existing icon is reused.
                    ChangeShader(drawn.iconObject, DefaultShader, true);
                    break;
            }
        }

        /// <summary>
        /// Replaces a building's model by clearing everything under "BuildingPrefab", including any
        /// scaffold, and redrawing from info through PutFacility.
        /// </summary>
        public void ChangeFacilityObject(FacilityInfo info, DrawnBuilding drawn)
        {
            Transform buildPrefab = drawn.gameObject.transform.FindChild("BuildingPrefab");
            UnityExtention.DestroyChildren(buildPrefab.gameObject);

            PutFacility(info, true);
        }

        /// <summary>
        /// Undoes an in-progress action for the building matching both itemId and kind. A missing
        /// match does nothing.
        /// </summary>
        public void CancelFacilityBuild(long itemId, HomeTown.FacilityKind kind)
        {
            DrawnBuilding found = buildingList.Find(x => x.itemId == itemId && x.kind == kind);

            if (found != null)
            {
                switch (found.status)
                {
                    case HomeTown.BuildStatus.Building:
                    case HomeTown.BuildStatus.Translating:
                        // A new build or a move has no earlier finished state, so the placement is
                        // removed from the grid map and the scene.
                        gridMap.ClearBuilding(found);
                        DeleteObject(found.position);

                        break;

                    case HomeTown.BuildStatus.LevelUpping:
                        // For a level-up, the status returns to Builded first, which also destroys
                        // the status icon.
                        ChangeFacilityBuildStatus(found, (int)HomeTown.BuildStatus.Builded);

						// Unity's Destroy takes effect at the end of the frame, so the scaffold is
						// still a child on the next line. The original model therefore remains at
						// index 0 for GetChild(0).
						GameObject.Destroy(found.gameObject.transform.FindChild("BuildingPrefab/Construction").gameObject);
                        GameObject childOfBuilt = found.gameObject.transform.FindChild("BuildingPrefab").GetChild(0).gameObject;

                        // Reapplies the footprint scale that ChangeFacilityBuildStatus reset to
                        // one when the scaffold was laid.
                        RescaleBuildingPrefab(childOfBuilt, found.width, found.height, found.gameObject);

                        childOfBuilt.SetActive(true);

                        break;
                }

                // 移動を探して、半透明を解除
                DrawnBuilding moveFindTarget = moveSourceFacility.Find(i => i.itemId == found.itemId);

                if (moveFindTarget != null)
                {
                    ChangeFacilityAlpha(moveFindTarget, 1f);
                    moveSourceFacility.Remove(moveFindTarget);
                }
            }
        }

        /// <summary>
        /// Same flow as PutBuildIconTime, but for selectedBuilding with a TimeSpan. It requires
        /// selectedBuilding.iconObject, which ChangeFacilityBuildStatus creates only in the
        /// player's own town view.
        /// </summary>
        public void ChangeSelectedFacilityBuildStatus(int status, HomeTown.FacilityKind kind, TimeSpan compTime)
        {
            // 状態を変更
            ChangeFacilityBuildStatus(selectedBuilding, status);

            // 建設中への変更なら処理
            if (selectedBuilding.status != HomeTown.BuildStatus.Builded)
            {
                UILabel label = selectedBuilding.iconObject.transform.FindChild("Icon_Construction/Time_BG/Label_Time").GetComponent<UILabel>();
                // Shows the time with the hour forced before the countdown is registered. If a
                // timer is then found and the time is not zero, the label is overwritten in the
                // default format.
                label.text = TimeUtility.TimeSpanToStr(compTime, forceHour: true);

                // 時間が過ぎたら再表示
                var id = selectedBuilding.itemId;
                BuildingCountDownTask.AddTask(
                    id,
                    kind,
                    TimeUtility.TimeSpanToStr(compTime),
                    item =>
                    {
                        // 若干遅めにタイマー消滅
                        StartCoroutine(WaitFor(0.5f, () =>
                        {
                            // 建設完了時の処理
                            ChangeBuildedFacilityState(id, kind);
                        }));
                    });

                // カウントダウン開始
                CountDownTimer timer = BuildingCountDownTask.GetTimer(selectedBuilding.itemId, selectedBuilding.kind);
                // A null timer leaves the label showing the initial text, with no countdown
                // attached.
                if (timer != null)
                {
                    // 0時間0分0秒なら建設中は飛ばす
                    if (compTime == TimeSpan.Zero)
                    {
                        // 建設完了時の処理
                        ChangeBuildedFacilityState(selectedBuilding.itemId, selectedBuilding.kind);
                    }
                    // 0時間0分0秒以外なら普通に処理
                    else
                    {
                        label.text = TimeUtility.TimeSpanToStr(compTime);
                        timer.labelList.Add(label);
                    }
                }
                else
                {
                    // 建設が迅速に完了してカウントダウンが終了してしまった
                }
            }
        }

        // サイズに合わせて拡縮を行う
        private static void RescaleBuildingPrefab(GameObject putPrefab, int sizeX, int sizeY, GameObject go)
        {
            // Matching is case-insensitive on the object's name. Any name not listed leaves both
            // origins at 0, and the method returns without scaling.
            string name = putPrefab.name.ToLower();
            float originX = 0, originY = 0;

            switch (name)
            {
                case "ht_01":
                    originX = originY = 3;
                    break;
                case "ht_02":
                    originX = originY = 8;
                    break;
                case "ht_03":
                    originX = originY = 4;
                    break;
                case "st_01":
                case "st_02":
                    originX = originY = 6;
                    break;
            }

            if (originX <= 0 || originY <= 0)
            {
                return;
            }

            // Scales the root by the ratio of the requested footprint to the listed one. For
            // "ht_03" at size 6 by 6, x and y scale by 6/4 = 1.5, while z stays unchanged.
            if (sizeX != originX || sizeY != originY)
            {
                go.transform.localScale = new Vector3(go.transform.localScale.x * sizeX / originX, go.transform.localScale.y * sizeY / originY, go.transform.localScale.z);
            }
        }

		/// <summary>
		/// Begins a road drag at the grid cell under the mouse. Only CreatePath uses the movePath
		/// marker; every other mode uses removePath.
		/// </summary>
		public void StartEditPath()
		{
			Vector3 pos = GetWorldMousePoint(movePathPanel);

			GridPoint pointInt = WorldToGridPoint(pos);

			GameObject target = Mode == TownDrawModeType.CreatePath ? movePath : removePath;
			DrawnPath path = target.GetComponent<DrawnPath>();
			path.x = pointInt.x;
			path.y = pointInt.y;
			// The start cell is kept in editStartPos while the marker follows input.
			editStartPos = path.position;

			// モードで分岐
			switch (Mode)
			{
				case TownDrawModeType.CreatePath:
					IsPathCreating = true;
					break;
				case TownDrawModeType.RemovePath:
					IsPathRemoving = true;
					break;
			}

			// 道を作っている場合は、ドラッグ移動を行わない
			dragger.IsEnable = false;
		}

		/// <summary>
		/// Places a road along the straight run from the movePath marker's cell to the end cell,
		/// skipping cells the checks reject.
		/// </summary>
		public void FinishEditPath()
		{
			GridPoint pointInt = GetPathEndGridPoint();

			// The candidate cells always come from movePath, even in remove mode.
			var pathBefore = movePath.GetComponent<DrawnPath>().position.GetGridListToEnd(pointInt);

			List<GridPoint> pathAfter = new List<GridPoint>();
            // エディットモードが見学者かどうか
            bool checkedInspector = false;
            if (clientType == HomeTownClientType.Viewer)
                checkedInspector = true;

			foreach (GridPoint gp in pathBefore)
			{
				// グリッドにオブジェクトがあったら置かない（但し、道のうえには置ける）
				if (!CheckNixCached(gp, new GridPoint(1, 1)) || checkedInspector && !CheckObjectPatternPath(gp))
				{
					pathAfter.Add(gp);
				}
			}

			PutPath(pathAfter);

			dragger.IsEnable = true;
		   
			// Only IsPathCreating is cleared here; IsPathRemoving is left unchanged.
			IsPathCreating = false;
		}

		/// <summary>
		/// Computes the highlighted run for the current mode and stores it in pathTmpList without
		/// placing anything. The mode must be CreatePath or RemovePath, or pathBefore stays null
		/// and the loop throws.
		/// </summary>
		public void DrawFinishedHighlightRoad()
		{
			GridPoint pointInt = GetPathEndGridPoint();

			List<GridPoint> pathBefore = null;

			switch (mode)
			{
				case TownDrawModeType.CreatePath:
					pathBefore = movePath.GetComponent<DrawnPath>().position.GetGridListToEnd(pointInt);
					break;

				case TownDrawModeType.RemovePath:
					pathBefore = removePath.GetComponent<DrawnPath>().position.GetGridListToEnd(pointInt);
					break;
			}

			List<GridPoint> pathAfter = new List<GridPoint>();
			foreach (GridPoint gp in pathBefore)
			{
				// グリッドにオブジェクトがあったら置かない（但し、道のうえには置ける）
				if (!CheckNixCached(gp, new GridPoint(1, 1)))
				{
					pathAfter.Add(gp);
				}
			}

			// The filtered cells are stored for a later step instead of being passed to PutPath.
			pathTmpList = pathAfter;

			dragger.IsEnable = true;

			switch (mode)
			{
				case TownDrawModeType.CreatePath:
					IsPathCreating = false;
					break;
				case TownDrawModeType.RemovePath:
					IsPathRemoving = false;
					break;
			}

		}

		/// <summary>
		/// Returns either an empty list or two entries: first the cell of the last highlight, then
		/// the start marker's position. The list is empty when nothing is highlighted, or when the
		/// mode is not EditPathWait with a create or remove flag set.
		/// </summary>
		public List<GridPoint> TargetPathData()
		{
			var list = new List<GridPoint>();

			// ハイライトされていない（空マス上）なら、空リスト
			if (highlightPath.Count == 0)
			{
				return list;
			}

			if (mode == TownDrawModeType.EditPathWait && isPathCreating)
			{
				// マス登録
				list.Add(WorldToGridPoint(new Vector3(highlightPath[highlightPath.Count - 1].transform.localPosition.x, highlightPath[highlightPath.Count - 1].transform.localPosition.y + GridSize.y / 2)));

				// 座標登録
				list.Add(movePath.GetComponent<DrawnPath>().position);
			}
			else if (mode == TownDrawModeType.EditPathWait && isPathRemoving)
			{
				// マス登録
                Vector3 vec3 = new Vector3(highlightPath[highlightPath.Count - 1].transform.localPosition.x, highlightPath[highlightPath.Count - 1].transform.localPosition.y + GridSize.y / 2);
				list.Add(WorldToGridPoint(vec3));

				// 座標登録
				list.Add(removePath.GetComponent<DrawnPath>().position);
			}

			return list;
		}

		/// <summary>
		/// Counts the cells on a straight horizontal or vertical run, inclusive of both ends. From
		/// (2,5) to (2,8), x=5 and y=8, the loop runs 3 times and the result is 4. Points on
		/// neither a shared row nor a shared column leave x and y at 0 and return 1.
		/// </summary>
		public int pathLength(GridPoint startPos, GridPoint endPos)
		{
			int x = 0;
			int y = 0;
			int len = 1;
			if (startPos.x == endPos.x)
			{
				if (startPos.y <= endPos.y)
				{
					x = startPos.y;
					y = endPos.y;
				}
				else if (endPos.y <= startPos.y)
				{
					x = endPos.y;
					y = startPos.y;
				}
			}
			else if (startPos.y == endPos.y)
			{
				if (startPos.x <= endPos.x)
				{
					x = startPos.x;
					y = endPos.x;
				}
				else if (endPos.x <= startPos.x)
				{
					x = endPos.x;
					y = startPos.x;
				}
			}

			for (int i = x; i < y; i++)
			{
				len++;
			}
			return len;
		}

		// スクロールエリア外のスクロール
		public void AutoScrollEdge()
		{
			// Speed is AutoScrollVelocityFactor cell widths per second. Scaling by deltaTime keeps
			// the speed steady across frame rates.
			float velocity = AutoScrollVelocityFactor * GridSize.x;
			float frameVelocity = Time.deltaTime * velocity;

			// マウス位置取得
			Vector3 mousePos = Input.mousePosition;
			float scrollX = 0f;
			float scrollY = 0f;

			// スクロールを判断して、スクロール
			if (mousePos.x < AutoScrollEdgeWidth)
				scrollX = frameVelocity;
			else if (mousePos.x > Screen.width - AutoScrollEdgeWidth)
				scrollX = -frameVelocity;

			if (mousePos.y < AutoScrollEdgeHeight)
				scrollY = frameVelocity;
			else if (mousePos.y > Screen.height - AutoScrollEdgeHeight)
				scrollY = -frameVelocity;

			// DoScroll is called only when at least one axis moved, so a pointer away from the
			// edges causes no scroll.
			if (scrollX != 0f || scrollY != 0f)
			{
				dragger.DoScroll(new Vector2(scrollX, scrollY));
			}
		}

		public void autoCreatePath()
		{
			// Cells equal to 1 in the grid returned by InputFile(10) become road cells.
			roadMapInfo = roundPathManager.InputFile(10);
			List<GridPoint> pathList = new List<GridPoint>();

			for (int i = 0; i < roadMapInfo.GetLength(0); i++)
			{
				for (int j = 0; j < roadMapInfo.GetLength(1); j++)
				{
					if (roadMapInfo[i, j] == 1)
					{
						// Column j maps to x and row i to y, both offset to centre the grid on
						// cell 0. With 10 columns, (int)(10/2d+0.5) = 5, so j=0 gives x=-5 and j=9
						// gives x=4. With 9 columns, the offset is also 5.
						var tmpGrid = new GridPoint(j + (int)(roadMapInfo.GetLength(1) / 2d + 0.5) * -1, i + (int)(roadMapInfo.GetLength(0) / 2d + 0.5) * -1);
						pathList.Add(tmpGrid);
					}
				}
			}

			// This local pathList is a separate list from the pathList field that putCar passes to
			// the car manager.
			PutPath(pathList);
		}

		public void showCarAndPath()
		{
			autoCreatePath();
			// Lays out the generated road first, then places one AutoCar at cell (4, 4) facing
			// left.
			carManager.PutCar(4, 4, Direction.Left, Zentenix.HomeTown.CarCategory.AutoCar);
		}

		public void putCar(int totalCount)
		{
			// Brings the number of cars on the road cells in pathList to totalCount; DeleteAllCar
			// uses a count of 0.
			carManager.AdjustCount(pathList, totalCount);

			// Viewer clients skip AvoidCameraOnPutCar.
			if (clientType != HomeTownClientType.Viewer)
			{
				carManager.AvoidCameraOnPutCar(true);
			}
		}

        public void SetCarCategory(ICollection<HomeTown.CarCategory> carCategories)
        {
            carManager.SetCarCategory(carCategories);
        }
  
        public void DeleteAllCar()
		{
			putCar(0);
		}

        /// <summary>建物移動対象となる建物を指定</summary>
		public void StartSelectLandToBuilding(int facilityId)
		{
			// どの施設を移動するか決定する
			var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facilityId);

			moveBuilding.SetActive(true);
			DrawnBuilding buildingData = moveBuilding.GetComponent<DrawnBuilding>();    // 表示用オブジェクト
			DrawnBuilding target = selectedBuilding.GetComponent<DrawnBuilding>();      // 移動対象オブジェクト

			// Copies the target's parameters, including the footprint width and height used by the
			// rescale below.
			buildingData.PastParam(target);

			// パターン番号を引き継いで保持
			buildingData.pattern = target.pattern;

			// 元オブジェクトでなく、施設IDを指定して生成する
			GameObject putPrefab = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab(spec.Model);
            // A spec model with no prefab falls back to "ht_01", so a ghost is always shown.
            if (putPrefab == null)
            {
                // ないときは施設1を
                putPrefab = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab("ht_01");
            }
			var buildPrefab = moveBuilding.transform.FindChild("BuildingPrefab");

			// 子削除
			UnityExtention.DestroyChildren(buildPrefab.gameObject);
			var child = AddChild(buildPrefab.gameObject, putPrefab);
			bool localEffect = BuildingUtility.IsEffectFacility(facilityId);
			if (localEffect)
			{
				BuildingUtility.CustomEffectFacility(child, false);
			}
			FacilityPrefabManager.ChangeFacilityDirection(child, target.direction, localEffect);
			BuildingUtility.ChangeActiveFacilityEffect(child, false);
			// Starts from the prefab's own scale, then RescaleBuildingPrefab adjusts it for the
			// footprint. The prefab asset's name is what gets matched there.
			moveBuilding.transform.localScale = putPrefab.transform.localScale;

			RescaleBuildingPrefab(putPrefab, buildingData.width, buildingData.height, moveBuilding);

			// 底面分を加えて位置を調整
			var offset = new Vector3(-(target.width * (GridSize.x / 2)) / moveBuilding.transform.localScale.x, 0.0f);
			child.transform.localPosition = offset;

			// エッジ付き
			SetBuildingEdgePrefab(child, edgePxRate, Colors.BuildingEdgeEnable, MoveBuildingDepth);

			// Cleared before UpdateCurrentMovingPrefab so the new child is registered fresh, with
			// the direction, facility and item ids set first.
			currentMovingPrefab = null;
			currentBuildFacilityPosition.direction = target.direction;
			currentBuildFacilityPosition.facilityId = facilityId;
			currentBuildFacilityPosition.itemId = target.itemId;
			UpdateCurrentMovingPrefab(child);

			// 元の場所に置いて動かす
			moveBuilding.transform.localPosition = new Vector3(-offset.x + selectedBuilding.transform.localPosition.x, selectedBuilding.transform.localPosition.y, 0f);

			movingPhase = MovingPhase.Start;
		}

		public BuildingGridMap getBuildingGridMap()
		{
			return gridMap;
		}

		// マップの範囲を決める
		public void UpdateMapRange()
		{
			bool isOwn = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
			ApplicationModel apm = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance;

			var mapInfo = isOwn ? apm.mapInfo : apm.followMapInfo;

			mapStartX = mapInfo[0].startX;
			mapEndX = mapInfo[0].endX;
			mapStartY = mapInfo[0].startY;
			mapEndY = mapInfo[0].endY;

			CutOutMap(mapStartX, mapStartY, mapEndX, mapEndY);
		}

		// マップをくり抜き
		public void CutOutMap(int startMapX, int startMapY, int endMapX, int endMapY)
		{
			Vector3 pos;
			// 右下
			pos = GridToWorldPoint(new GridPoint(startMapX, 0));
			pos.z = 200f;
			pos.x += 1.0f;
			pos.y -= 1.0f;
            Vector3 cutOutRightDown;
			cutOutMapItems.cutOutRightDown.transform.localPosition = cutOutRightDown = pos;
			CutOutRightDown = cutOutRightDown;

            Vector3 cutOutLeftDown;
			// 左下
			pos = GridToWorldPoint(new GridPoint(0, startMapY));
			pos.z = 200f;
			pos.x -= 1.0f;
			pos.y -= 1.0f;
			cutOutMapItems.cutOutLeftDown.transform.localPosition = cutOutLeftDown = pos;
			CutOutLeftDown = cutOutLeftDown;

            Vector3 cutOutLeftUp;
			// 左上
			pos = GridToWorldPoint(new GridPoint(endMapX * -1, 0));
			pos.z = 200f;
			pos.x += -GridSize.x - 0.6f;
			pos.y += 0.6f;
			cutOutMapItems.cutOutLeftUp.transform.localPosition = cutOutLeftUp = pos;
			CutOutLeftUp = cutOutLeftUp;

            Vector3 cutOutRightUp;
			// 右上
			pos = GridToWorldPoint(new GridPoint(0, endMapY * -1));
			pos.z = 200f;
            pos.x += GridWidth + 0.6f;
			pos.y += 0.6f;
			cutOutMapItems.cutOutRightUp.transform.localPosition = cutOutRightUp = pos;
			CutOutRightUp = cutOutRightUp;
		}

		// スプライトの範囲を求め、カメラの場所を調整
		private void FixBoundsArea(int startMapX, int startMapY, int endMapX, int endMapY)
		{
			// 上下左右でGridPointからピクセルに変換
			Vector2 endEdge;
			endEdge = GridToWorldPoint(new GridPoint(-endMapX, -endMapY));
			Vector2 startEdge;
			startEdge = GridToWorldPoint(new GridPoint(startMapX, startMapY));
			Vector2 xStartEdge;
			xStartEdge = GridToWorldPoint(new GridPoint(-endMapX, startMapY));
			Vector2 xEndEdge;
			xEndEdge = GridToWorldPoint(new GridPoint(startMapX, -endMapY));

			float cameraSize = gameCamera.orthographicSize;

			// height,widthは、カメラのサイズ分加えて終了位置にする
			float height = Vector2.Distance(new Vector2(0, startEdge.y), new Vector2(0, endEdge.y + GridSize.y));
			float width = Vector2.Distance(new Vector2(xStartEdge.x, 0), new Vector2(xEndEdge.x, 0));

			// The sprite scale follows the camera size by 0.7 with a floor of 1.3. A camera size
			// of 1 gives 1.3, and a size of 3 gives 2.1.
			float spriteSize = cameraSize * 0.7f < 1.3 ? 1.3f : cameraSize * 0.7f;

			// スプライトサイズ変更
			BoundsSprite.width	= (int)width;
			BoundsSprite.height = (int)height;

			// スプライトの大きさを調整
			BoundsSprite.gameObject.transform.localScale = new Vector3(spriteSize, spriteSize);

			// 計算しやすい左下を動かすことにして、、その左下を基準に位置を計算
			BoundsSprite.transform.localPosition = new Vector3(xStartEdge.x + width / 2, startEdge.y + height / 2, 0);
			Vector3 bounds = BoundsSprite.transform.localPosition;

			// カメラの場所を調整

			// 右端
			if (gameCamera.transform.localPosition.x > bounds.x + width / 2)
			{
				Vector3 tmpCameraPos = new Vector3(bounds.x + width / 2 - 1.0f, gameCamera.transform.localPosition.y);
				gameCamera.transform.localPosition = tmpCameraPos;
			}
			// 左端
			if (gameCamera.transform.localPosition.x < bounds.x - width / 2)
			{
				Vector3 tmpCameraPos = new Vector3(bounds.x - width / 2 + 1.0f, gameCamera.transform.localPosition.y);
				gameCamera.transform.localPosition = tmpCameraPos;
			}
			// 上端
			if (gameCamera.transform.localPosition.y > bounds.y + height / 2)
			{
				Vector3 tmpCameraPos = new Vector3(gameCamera.transform.localPosition.x, bounds.y + height / 2 - 1.0f);
				gameCamera.transform.localPosition = tmpCameraPos;
			}
			// 下端
			if (gameCamera.transform.localPosition.y < bounds.y - height / 2)
			{
				Vector3 tmpCameraPos = new Vector3(gameCamera.transform.localPosition.x, bounds.y - height / 2 + 1.0f);
				gameCamera.transform.localPosition = tmpCameraPos;
			}
		}

		public void ClearGridMap()
		{
			gridMap.Clear();
		}

		/// <summary>
		/// Returns the camera's visible area in Group.Facilities local space. It is padded by half
		/// a cell on each side, so partly visible cells count as inside.
		/// </summary>
		public Rect GetCameraRect()
		{
			Vector3[] corners = NGUITools.GetWorldCorners(gameCamera);

			// NGUITools.GetWorldCorners orders the corners bottom-left, top-left, top-right,
			// bottom-right, so index 1 is top-left and index 3 is bottom-right.
			Vector3 leftTop = Group.Facilities.transform.InverseTransformPoint(corners[1]);
			Vector3 rightBottom = Group.Facilities.transform.InverseTransformPoint(corners[3]);

			var rect = new Rect
			{
				xMin = leftTop.x - GridSize.x / 2,
				yMin = rightBottom.y - GridSize.y / 2,
				xMax = rightBottom.x + GridSize.x / 2,
				yMax = leftTop.y + GridSize.y / 2,
			};
			return rect;
		}

		public int GetGridDepth(int x,int y)
		{
			// Returns the depth of a DrawnGimmick at the cell. An empty cell or any other object
			// type gives 0.
			var drawnGimmick = gimmickGridMap[x, y] as DrawnGimmick;
            if (drawnGimmick != null)
            {
                return drawnGimmick.depth;
            }
            return 0;
        }

        /*====================== CUE受信関数(施設関連) =========================*/
		public void OnReceivedCue(HomeTownCue cue)
		{
            // The table is built on the first cue and reused afterwards. Two handlers are started
            // as coroutines, and the FinishBuildRoad handler ignores the cue's contents.
            if (CallBackTable == null)
            {
                CallBackTable = new Cue.CallBackTable<HomeTownCue>()
                {
	                {
		                HomeTownCue.Id.FinishBuildRoad,
		                (x) => OnReceivedCue_FinishBuildRoad()
	                },
	                {
		                HomeTownCue.Id.FinishGetFacilityDetail,
		                OnReceivedCue_FinishGetFacilityDetail
	                },
	                {
		                HomeTownCue.Id.RequestLevelupFacility,
		                OnReceivedCue_RequestLevelupFacility
	                },
	                {
		                HomeTownCue.Id.FinishLevelupFacility,
		                OnReceivedCue_FinishLevelupFacility
	                },
	                {
		                HomeTownCue.Id.FinishMoveFacility,
		                OnReceivedCue_FinishMoveFacility
	                },
	                {
		                HomeTownCue.Id.FinishRequestBuildFacility,
		                OnReceivedCue_FinishRequestBuildFacility
	                },
	                {
		                HomeTownCue.Id.FinishRequestLevelupBallClubFacility,
		                OnReceivedCue_FinishRequestLevelupBallClubFacility
	                },
	                {
		                HomeTownCue.Id.FinishGetHomeTownFacilitiesList,
		                OnReceivedCue_FinishGetHomeTownFacilitiesList
	                },
	                {
		                HomeTownCue.Id.FinishRequestGetConfirmBuildState,
		                (x) => StartCoroutine(OnReceivedCue_FinishRequestGetConfirmBuildState(x))
	                },
	                {
		                HomeTownCue.Id.FinishRequestMoveFacilityToWarehouse,
		                OnReceivedCue_FinishRequestMoveFacilityToWarehouse
	                },
	                {
		                HomeTownCue.Id.FinishRequestGetWarehouseInfomation,
		                OnReceivedCue_FinishRequestGetWarehouseInfomation
	                },
	                {
		                HomeTownCue.Id.RequestGetWarehouseInfomation,
		                OnReceivedCue_RequestGetWarehouseInfomation
	                },
	                {
		                HomeTownCue.Id.ChangeHomeTownView,
		                (x) => StartCoroutine(OnReceivedCue_ChangeHomeTownView(x))
	                },
	                {
		                HomeTownCue.Id.FinishRequestBulkCheckFacilityEvent,
		                OnReceived_FinishRequestBulkCheckFacilityEvent
	                },
	            };
            }

            // Execute runs the handler registered for the cue's id.
            CallBackTable.Execute(cue);
		}

        private void OnReceivedCue_FinishGetHomeTownFacilitiesList(HomeTownCue cue)
        {
            ChangeEnableDragZoom(false);
        }

        /// <summary>
        /// Commits the highlighted road. Each highlight is mapped to its cell with a half-cell
        /// upward offset, and cells already marked in gridMap are skipped.
        /// </summary>
        private void OnReceivedCue_FinishBuildRoad()
        {
            List<GridPoint> pathList = new List<GridPoint>();

            foreach (var go in highlightPath)
            {
                GridPoint pointInt = WorldToGridPoint(new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + GridSize.y / 2, 0));

                if (gridMap.IsExist(pointInt, new GridPoint(1, 1)))
                {
                    // 置けないので何もしない
                }
                else
                {
                    pathList.Add(pointInt);
                }
            }
            PutPath(pathList);
            // Runs after PutPath, so the edit is ended once the road has been placed.
            CancelPutPath();
        }
	}
}
