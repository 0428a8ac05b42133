/*
 * Converts between grid cells and world points, lays roads from lists of cells, derives signal and
 * median-strip gimmicks from road patterns, orders buildings and gimmicks for drawing, builds
 * coloured outline copies around the moving building, turns presses and releases into road edits
 * and building moves, and lets the viewer pick up, turn and put objects. All of these share
 * gridMap (buildings and roads), gimmickGridMap, pathList, gimmickList, buildingList, the two
 * depth lists, moveBuilding and Mode. AnalyzePathPrefab has to fill GimmickPrefabTable before
 * UpdatePathGimmick can place gimmicks. A road edit starts from editStartPos on press; OnRelease
 * puts the edited range in GridStartEndPos, which ClearRoad then reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// Grid and drawing piece of the town: grid/world conversion, road and gimmick placement,
    /// depth order, outlines, and the placement calls of the viewer (HTViewerSceneWorker).
    /// The grid is the quarter view of QuarterGrid: one cell is a diamond GridWidth (64) wide and
    /// GridHeight (42) high. Grid +x runs right-down on screen (+32, -21), grid +y runs left-down
    /// (-32, -21), and cell (0,0) has its bottom corner at the world origin. A cell's world point
    /// is that bottom corner; the diamond lies above it, centre at +GridHeight/2.
    /// </summary>
    public partial class TownDrawSceneWorker
    {
        /// <summary>ビューアーで移動中の設置物データ</summary>
        private HTViewerObjectData moveTargetData;

        #region grid math
        /// <summary>グリッド座標からワールド座標(セルの下端)</summary>
        public static Vector2 GridToWorldPoint(GridPoint gp)
        {
            // QuarterGrid returns a Vector3 here, and the implicit Unity conversion to Vector2
            // drops its z.
            return QuarterGrid.GridToWorldPoint3(gp.x, gp.y);
        }

        /// <summary>グリッド座標からワールド座標(セルの下端、z=0)</summary>
        public static Vector3 GridToWorldPoint3(GridPoint gp)
        {
            return QuarterGrid.GridToWorldPoint3(gp.x, gp.y);
        }

        /// <summary>
        /// ワールド座標からそれを含むセルのグリッド座標. The inverse of GridToWorldPoint taken about
        /// the diamond's centre, so every point inside a cell's diamond gives that cell.
        /// </summary>
        public static GridPoint WorldToGridPoint(Vector3 pos)
        {
            // u and v are measured in half cells (32 across, 21 down). v is taken from the
            // diamond's centre, so at a cell's centre u equals x - y and v equals x + y.
            float u = pos.x / (GridWidth / 2f);                       // x - y
            float v = -(pos.y - GridHeight / 2f) / (GridHeight / 2f); // x + y
            // Halving u + v and v - u gives x and y back, and adding 0.5 before flooring rounds to
            // the nearest cell. For cell (1,0), whose centre is (32, 0): u = 1 and v = 1, so x =
            // floor(1.5) = 1 and y = floor(0.5) = 0. A point inside the diamond moves each value
            // by at most 0.5, so it never rounds into a neighbouring cell.
            return new GridPoint(Mathf.FloorToInt((u + v) / 2f + 0.5f), Mathf.FloorToInt((v - u) / 2f + 0.5f));
        }

        /// <summary>マウス位置を target のローカル座標で取得</summary>
        public Vector3 GetWorldMousePoint(GameObject target)
        {
            // Unproject the pointer with the town camera first, then convert it into target's
            // local space, so the result matches the localPosition values that GridToWorldPoint3
            // gives to children of that group.
            Vector3 world = gameCamera.ScreenToWorldPoint(Input.mousePosition);
            return target.transform.InverseTransformPoint(world);
        }

        /// <summary>true: 指定範囲にオブジェクトがある(置けない)</summary>
        public bool CheckNixCached(GridPoint pos, GridPoint size)
        {
            // Only gridMap (buildings and roads) is asked. Gimmicks live in gimmickGridMap and
            // never block a placement.
            return gridMap.IsExist(pos, size);
        }
        #endregion

        #region initialize
        void InitializGrid()
        {
            // The check comes before DestroyChildren, so when either piece is missing the grid
            // lines already drawn are kept.
            if (Group.GridLines == null || Prefabs.Grid == null)
            {
                return;
            }
            Group.GridLines.DestroyChildren();
            // The group is emptied first, so repeated calls leave a single "Grid" child.
            AddChild(Group.GridLines, Prefabs.Grid).name = "Grid";
        }

        void InitializBackground()
        {
            if (Group.Backgrounds == null)
            {
                return;
            }
            // Clearing happens once any group exists, so a null Background prefab leaves only
            // OutBackground, and it is added first.
            Group.Backgrounds.DestroyChildren();
            if (Prefabs.OutBackground != null)
            {
                AddChild(Group.Backgrounds, Prefabs.OutBackground).name = "OutBackground";
            }
            if (Prefabs.Background != null)
            {
                AddChild(Group.Backgrounds, Prefabs.Background).name = "Background";
            }
        }

        /// <summary>カメラの倍率を既定に戻す</summary>
        public void InisializeMagnification()
        {
            var aspector = gameCamera.GetComponent<FixedAspectRate>();
            // Without a FixedAspectRate the zoom falls back to an orthographic size of 1.
            float size = (aspector != null) ? aspector.defaultOrthographicSize : 1.0f;
            gameCamera.orthographicSize = size;
            var draggable = gameCamera.GetComponent<UIDraggableCamera>();
            if (draggable != null)
            {
                // The draggable camera's scale is set to the same value on both axes as the reset
                // zoom.
                draggable.scale = new Vector2(size, size);
            }
        }

        public void UpdateGrid(UnityEngine.Object asset)
        {
            // An asset that is not a GameObject becomes null here, and InitializGrid then keeps
            // the old grid.
            Prefabs.Grid = asset as GameObject;
            InitializGrid();
        }

        public void UpdateBackground(UnityEngine.Object asset)
        {
            // A null prefab here still clears the background group, so the old Background is gone
            // afterwards.
            Prefabs.Background = asset as GameObject;
            InitializBackground();
        }

        public void ChangeVisibleGrid()
        {
            Group.GridLines.SetActive(!Group.GridLines.activeSelf);
        }

        /// <summary>ドラッグ移動とズームの可否</summary>
        public void ChangeEnableDragZoom(bool isEnable)
        {
            dragger.IsEnable = isEnable;
            // The UI is told through a cue, so the zoom slider is enabled or disabled together
            // with dragging.
            PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.ChangeZoomSliderEnable).With(isEnable));
        }
        #endregion

        #region path
        /// <summary>
        /// 道プレハブを解析: its sprites name the road sprites by the number at the end of the
        /// object name (RoundPathJudger.SpriteNumTable), and its gimmick sprites become the gimmick
        /// prefabs. The serialized signal and medial strip prefabs are the defaults.
        /// </summary>
        void AnalyzePathPrefab(GameObject pathAll)
        {
            // The serialized defaults are written before the null check, so the table holds them
            // even without a road prefab. A sprite found below may replace them.
            GimmickPrefabTable[GimmickPattern.SignalLookUp] = Prefabs.Signal.LookUp;
            GimmickPrefabTable[GimmickPattern.SignalLookDown] = Prefabs.Signal.LookDown;
            GimmickPrefabTable[GimmickPattern.SignalLookLeft] = Prefabs.Signal.LookLeft;
            GimmickPrefabTable[GimmickPattern.SignalLookRight] = Prefabs.Signal.LookRight;
            GimmickPrefabTable[GimmickPattern.MedialStripHorizontal] = Prefabs.MedialStrip.Horizontal;
            GimmickPrefabTable[GimmickPattern.MedialStripVertical] = Prefabs.MedialStrip.Vertical;
            if (pathAll == null)
            {
                return;
            }

            var table = new Dictionary<PathPattern, PathSpriteProperty>();
            // The atlas is cleared so that the first sprite with a number supplies it. A sprite
            // whose name has no trailing number never sets it.
            DrawnPath.Atlas = null;
            foreach (UISprite sprite in pathAll.GetComponentsInChildren<UISprite>(true))
            {
                int no = TrailingNumber(sprite.gameObject.name);
                if (no < 0)
                {
                    continue;
                }
                if (DrawnPath.Atlas == null)
                {
                    DrawnPath.Atlas = sprite.atlas;
                }
                foreach (var pair in RoundPathJudger.SpriteNumTable)
                {
                    // When several sprites carry the same number, the first one found keeps the
                    // pattern. One number may stand for several patterns, and each of them gets
                    // its own entry.
                    if (pair.Value != no || table.ContainsKey(pair.Key))
                    {
                        continue;
                    }
                    Vector3 pos = sprite.transform.localPosition;
                    table[pair.Key] = new PathSpriteProperty { No = no, X = pos.x, Y = pos.y, Obj = sprite.gameObject, SpriteName = sprite.spriteName };
                    GimmickPattern gimmick = ToGimmickPattern(pair.Key);
                    if (gimmick != GimmickPattern.None)
                    {
                        GimmickPrefabTable[gimmick] = sprite.gameObject;
                    }
                }
            }
            // The table is swapped in whole, so patterns with no sprite in this prefab lose any
            // earlier entry.
            RoundPathJudger.SpritePropertyTable = table;
        }

        /// <summary>
        /// Reads the run of digits at the end of a name. "Path12" gives 12, and "Path" or an empty
        /// name gives -1.
        /// </summary>
        static int TrailingNumber(string name)
        {
            int end = name.Length;
            int start = end;
            while (start > 0 && char.IsDigit(name[start - 1]))
            {
                start--;
            }
            if (start == end)
            {
                return -1;
            }
            // At most nine digits are parsed, which stays below int.MaxValue. "P0123456789" parses
            // "012345678" and returns 12345678.
            return int.Parse(name.Substring(start, Math.Min(end - start, 9)));
        }

        static GimmickPattern ToGimmickPattern(PathPattern pattern)
        {
            switch (pattern)
            {
                case PathPattern.SignalLookUp: return GimmickPattern.SignalLookUp;
                case PathPattern.SignalLookDown: return GimmickPattern.SignalLookDown;
                case PathPattern.SignalLookLeft: return GimmickPattern.SignalLookLeft;
                case PathPattern.SignalLookRight: return GimmickPattern.SignalLookRight;
                // The 2x1 and 1x2 set pieces also carry a median strip that follows their
                // orientation.
                case PathPattern.MedialStripVertical:
                case PathPattern.Set2x1Vertical: return GimmickPattern.MedialStripVertical;
                case PathPattern.MedialStripHorizontal:
                case PathPattern.Set1x2Horizontal: return GimmickPattern.MedialStripHorizontal;
            }
            // Every other pattern has no gimmick.
            return GimmickPattern.None;
        }

        /// <summary>
        /// 道の上のギミック(信号・中央分離帯)を道の模様に合わせる. A multi-lane run is judged by its
        /// head only. Sets isUpdatedGimmick when a gimmick is added or removed.
        /// </summary>
        void UpdatePathGimmick(DrawnPath path)
        {
            PathPattern pattern = path.PathPattern;
            if (path.MultiLine.Pattern != PathPattern.None)
            {
                // In a multi-lane run only the head cell keeps a gimmick. Any other lane cell gets
                // None, so a gimmick it held is removed below.
                pattern = path.MultiLine.IsHead ? path.MultiLine.Pattern : PathPattern.None;
            }
            GimmickPattern want = ToGimmickPattern(pattern);

            DrawnGimmick current = gimmickGridMap[path.x, path.y] as DrawnGimmick;
            if (current != null && current.GimmickPattern == want)
            {
                // Nothing is done when the gimmick already matches, which avoids destroying and
                // rebuilding the object.
                return;
            }
            if (current != null)
            {
                RemoveGimmick(current);
            }

            GameObject prefab;
            if (want == GimmickPattern.None || !GimmickPrefabTable.TryGetValue(want, out prefab) || prefab == null)
            {
                // The old gimmick has already been removed at this point, so a missing or null
                // prefab leaves the cell with no gimmick at all.
                return;
            }

            // The generic Gimmick prefab holds the DrawnGimmick component, and the pattern's own
            // prefab is added below it as its visible model.
            GameObject obj = AddChild(Group.Gimmicks, Prefabs.Gimmick);
            obj.name = string.Format("Gimmick({0},{1}) {2}", path.x, path.y, want);
            obj.transform.localPosition = GridToWorldPoint3(path.position);
            DrawnGimmick gimmick = obj.GetComponent<DrawnGimmick>();
            gimmick.position = new GridPoint(path.x, path.y);
            gimmick.GimmickPattern = want;
            gimmick.ObjectList.Add(AddChild(obj, prefab));
            gimmickGridMap.PutBuilding(gimmick);
            gimmickList.Add(obj);
            isUpdatedGimmick = true;
        }

        /// <summary>
        /// Destroy only acts at the end of the frame, so the gimmick is taken out of all four
        /// collections now and UpdateDepth never finds it.
        /// </summary>
        void RemoveGimmick(DrawnGimmick gimmick)
        {
            gimmickGridMap.ClearBuilding(gimmick);
            gimmickList.Remove(gimmick.gameObject);
            depthList.Remove(gimmick);
            sortedDepthList.Remove(gimmick);
            Destroy(gimmick.gameObject);
            isUpdatedGimmick = true;
        }

        /// <summary>
        /// 指定マスに道を置く. Cells that already hold a road are skipped. The new roads are kept in
        /// addedPathList and their patterns, with the neighbours', are rebuilt.
        /// </summary>
        public void PutPath(List<GridPoint> list)
        {
            // A fresh list is made on each call, so HTViewerPutPath only sees the roads this call
            // added.
            addedPathList = new List<GameObject>();
            foreach (GridPoint gp in list)
            {
                // A road already in the cell is kept, so repeated or overlapping lists don't stack
                // roads.
                if (gridMap[gp.x, gp.y] is DrawnPath)
                {
                    continue;
                }
                GameObject obj = AddChild(Group.Paths, Prefabs.Path);
                obj.name = string.Format("Path({0},{1})", gp.x, gp.y);
                obj.transform.localPosition = GridToWorldPoint3(gp);
                DrawnPath path = obj.GetComponent<DrawnPath>();
                path.position = new GridPoint(gp.x, gp.y);
                path.width = 1;
                path.height = 1;
                path.type = (int)DrawnObjectType.Path;
                gridMap.PutBuilding(path);
                pathList.Add(obj);
                addedPathList.Add(obj);
            }
            // Road patterns are rebuilt only when something was added.
            if (addedPathList.Count > 0)
            {
                UpdateRoundPath(addedPathList);
            }
        }

        /// <summary>ビューアー用: 道を置き、設置IDをパターンに記録する</summary>
        public void HTViewerPutPath(List<GridPoint> list, int id)
        {
            PutPath(list);
            foreach (GameObject obj in addedPathList)
            {
                // In the viewer, pattern stores the placement id instead of a road pattern.
                obj.GetComponent<DrawnPath>().pattern = id;
            }
        }

        /// <summary>サーバーの道情報(始点～終点の矩形)から道を敷く</summary>
        public IEnumerator CoInitializePath(List<RoadInfo> roadInfo)
        {
            var cells = new List<GridPoint>();
            if (roadInfo != null)
            {
                foreach (RoadInfo road in roadInfo)
                {
                    // Each RoadInfo becomes every cell from its start to its end. A null list lays
                    // no roads.
                    cells.AddRange(new GridPoint(road.startX, road.startY).GetGridListToEnd(new GridPoint(road.endX, road.endY)));
                }
            }
            PutPath(cells);
            // Returning control for one frame lets the caller wait for the roads before it goes
            // on.
            yield return null;
        }

        /// <summary>
        /// 道編集の終点: the cell under the pointer, kept on the start cell's row or column
        /// (whichever the pointer is further along), since roads run straight.
        /// </summary>
        public GridPoint GetPathEndGridPoint()
        {
            GridPoint end = WorldToGridPoint(GetWorldMousePoint(movePathPanel));
            // The longer axis wins, and a tie goes to x. Start (2,2) with the pointer on (5,3)
            // gives 3 ≥ 1, so the end is (5,2).
            if (Mathf.Abs(end.x - editStartPos.x) >= Mathf.Abs(end.y - editStartPos.y))
            {
                end.y = editStartPos.y;
            }
            else
            {
                end.x = editStartPos.x;
            }
            return end;
        }

        public void ClearHighlightPath()
        {
            foreach (GameObject go in highlightPath)
            {
                Destroy(go);
            }
            highlightPath.Clear();
        }

        /// <summary>道の撤去が確定した範囲(GridStartEndPos)の道を消す</summary>
        public void ClearRoad()
        {
            // Both a start and an end are needed. With fewer entries nothing is removed.
            if (GridStartEndPos == null || GridStartEndPos.Count < 2)
            {
                return;
            }
            foreach (GridPoint gp in GridStartEndPos[0].GetGridListToEnd(GridStartEndPos[1]))
            {
                // Cells in the range that hold no road are skipped.
                DrawnPath path = gridMap[gp.x, gp.y] as DrawnPath;
                if (path == null)
                {
                    continue;
                }
                gridMap.ClearBuilding(path);
                pathList.Remove(path.gameObject);
                // The gimmick is removed with its road, so no signal is left standing on an empty
                // cell.
                DrawnGimmick gimmick = gimmickGridMap[gp.x, gp.y] as DrawnGimmick;
                if (gimmick != null)
                {
                    RemoveGimmick(gimmick);
                }
                Destroy(path.gameObject);
            }
        }
        #endregion

        #region depth
        /// <summary>
        /// 建物とギミックの描画順を決める. An object is in front of another when its footprint lies
        /// wholly beyond the other's on the x or the y axis (toward the screen bottom) and overlaps
        /// it on the other axis. Objects are ordered back to front and get
        /// BaseDepth + index * UnitDepthStep.
        /// </summary>
        public void UpdateDepth()
        {
            depthList.Clear();
            foreach (DrawnBuilding building in buildingList)
            {
                // The implicit Unity bool skips buildings that were destroyed but are still in the
                // list.
                if (building) depthList.Add(building);
            }
            foreach (GameObject go in gimmickList)
            {
                DrawnGimmick gimmick = go ? go.GetComponent<DrawnGimmick>() : null;
                if (gimmick) depthList.Add(gimmick);
            }
            foreach (DrawnDepthObject obj in depthList)
            {
                obj.Reset();
            }
            // Each pair is tested once, in both directions. Objects that neither overlap nor lie
            // wholly beyond each other get no edge and keep their relative order.
            for (int i = 0; i < depthList.Count; i++)
            {
                for (int j = i + 1; j < depthList.Count; j++)
                {
                    DrawnDepthObject a = depthList[i];
                    DrawnDepthObject b = depthList[j];
                    if (IsInFront(a, b))
                    {
                        // underList holds what is drawn behind an object, and overList holds what
                        // is drawn in front of it.
                        a.underList.Add(b);
                        b.overList.Add(a);
                    }
                    else if (IsInFront(b, a))
                    {
                        b.underList.Add(a);
                        a.overList.Add(b);
                    }
                }
            }

            sortedDepthList.Clear();
            foreach (DrawnDepthObject obj in depthList)
            {
                // A depth-first walk adds each object only after everything under it, so the list
                // runs from back to front.
                VisitDepth(obj);
            }
            for (int i = 0; i < sortedDepthList.Count; i++)
            {
                sortedDepthList[i].bIndex = i;
                // An object drawn later gets a higher depth. With three objects they get
                // BaseDepth, BaseDepth + UnitDepthStep and BaseDepth + 2 * UnitDepthStep.
                sortedDepthList[i].ChangeDepth(BaseDepth + i * UnitDepthStep);
            }
        }

        static bool IsInFront(DrawnObject a, DrawnObject b)
        {
            // Larger grid x or y lies lower on screen, which is nearer the viewer. b at (0,0)
            // sized 2x2 and a at (2,1) sized 1x1: a.x 2 ≥ 2, and 1 < 2 with 2 > 0 overlap on y, so
            // a is in front.
            return (a.x >= b.x + b.width && a.y + a.height > b.y && a.y < b.y + b.height)
                || (a.y >= b.y + b.height && a.x + a.width > b.x && a.x < b.x + b.width);
        }

        void VisitDepth(DrawnDepthObject obj)
        {
            // withInput marks an object on the current walk, so a cycle cannot recurse forever.
            if (obj.visited || obj.withInput)
            {
                return;
            }
            obj.withInput = true;
            foreach (DrawnDepthObject under in obj.underList)
            {
                VisitDepth(under);
            }
            obj.withInput = false;
            // visited is set only after every object under this one has been added, so the object
            // lands after them in sortedDepthList.
            obj.visited = true;
            sortedDepthList.Add(obj);
        }
        #endregion

        #region fill color / edge
        public void ClearBuildingFillColor()
        {
            foreach (BuildingEdgeObjects edge in buildingEdgeDic.AllValues)
            {
                DestroyEdge(edge);
            }
            // After each outline's objects are destroyed, the dictionary is emptied so that no
            // stale entries stay.
            buildingEdgeDic.Clear();
        }

        public void ClearBuildingFillColor(HomeTown.FacilityKind kind, long itemId)
        {
            BuildingEdgeObjects edge;
            // A facility without an outline is left as it is.
            if (!buildingEdgeDic.TryGetValue(kind, itemId, out edge))
            {
                return;
            }
            DestroyEdge(edge);
            buildingEdgeDic.Remove(kind, itemId);
        }

        void DestroyEdge(BuildingEdgeObjects edge)
        {
            if (edge == null) return;
            // The implicit Unity bool skips parts that are already destroyed.
            if (edge.Front) Destroy(edge.Front);
            if (edge.EdgeParent) Destroy(edge.EdgeParent);
        }

        /// <summary>対象以下の全ウィジェットを塗りつぶし色にする</summary>
        void SetFillColor(Transform target, Color color)
        {
            // Inactive children are recoloured too, so widgets that are switched on later still
            // have the fill colour.
            foreach (UIWidget widget in target.GetComponentsInChildren<UIWidget>(true))
            {
                widget.color = color;
                // The fill material is given only to textures. Other widgets get the colour alone.
                if (widget is UITexture && fillColorMaterial != null)
                {
                    widget.material = fillColorMaterial;
                }
            }
        }

        /// <summary>縁取り入れ物の縁の色を変える</summary>
        void ChangeFillColor(Transform edgeParent, Color color)
        {
            if (edgeParent == null)
            {
                return;
            }
            // Every child of the container is one outline copy, and each one is recoloured in
            // full.
            foreach (Transform child in edgeParent)
            {
                SetFillColor(child, color);
            }
        }

        /// <summary>
        /// 移動中の建物(moveBuilding)に縁取りを付ける: copies of the model filled with fillColor,
        /// shifted around a ring px pixels wide, one depth under the model.
        /// </summary>
        void SetBuildingEdgePrefab(GameObject model, int px, Color fillColor, int depth)
        {
            // The old outline is destroyed at once because a deferred Destroy would leave it under
            // this name until the end of the frame.
            Transform old = moveBuilding.transform.FindChild("縁取り入れ物");
            if (old != null)
            {
                DestroyImmediate(old.gameObject);
            }
            // Above the limit, the old outline is still removed but no new one is built.
            if (px > edgePxRateLimit)
            {
                return;
            }

            GameObject edge = AddChild(moveBuilding);
            edge.name = "縁取り入れ物";
            edge.tag = "BuildingEdgeImage";
            edge.transform.localPosition = model.transform.localPosition;

            // sample is a template of the model filled with the outline colour. Each copy is made
            // from it, and it is destroyed once the copies exist.
            GameObject sample = AddChild(edge, model);
            SetFillColor(sample.transform, fillColor);
            for (int i = -px; i <= px; i++)
            {
                for (int j = -px; j <= px; j++)
                {
                    // Only offsets on the border of the square from -px to px are kept. px = 1
                    // gives 8 copies, px = 2 gives 16 (25 minus the inner 9), and px = 0 gives a
                    // single copy at offset 0.
                    if (j > -px && j < px && i > -px && i < px)
                    {
                        continue;
                    }
                    GameObject obj = AddChild(edge, sample);
                    obj.transform.localPosition = new Vector3(j, i, 0.0f);
                    obj.transform.localScale = Vector3.one;
                    foreach (UIWidget widget in obj.GetComponentsInChildren<UIWidget>(true))
                    {
                        // One depth below the given depth puts the copies behind a model drawn at
                        // that depth.
                        widget.depth = depth - 1;
                    }
                }
            }
            DestroyObject(sample);
            // The last outline colour is kept in FillEdgeColor.
            FillEdgeColor = fillColor;
        }

        /// <summary>全施設のエフェクトの表示切替</summary>
        public void ChangeAllBuildingEffect(bool isActive)
        {
            foreach (DrawnBuilding building in buildingList)
            {
                // Destroyed buildings still in the list are skipped.
                if (building) BuildingUtility.ChangeActiveFacilityEffect(building.gameObject, isActive);
            }
        }
        #endregion

        #region delete / input
        /// <summary>指定マスの建物または道を消す (a building is also found by its start cell after its cells were cleared)</summary>
        void DeleteObject(GridPoint pos)
        {
            // Searching by the start cell first still finds a building after its cells in gridMap
            // were cleared, as DeleteSelectedBuildng does before it calls here.
            DrawnObject obj = buildingList.Find(b => b && b.x == pos.x && b.y == pos.y);
            if (obj == null)
            {
                // Otherwise the object is whatever gridMap has in that cell, which is how roads
                // are found.
                obj = gridMap[pos.x, pos.y];
            }
            if (obj == null)
            {
                return;
            }
            gridMap.ClearBuilding(obj);
            DrawnBuilding building = obj as DrawnBuilding;
            if (building != null)
            {
                buildingList.Remove(building);
                // The building's outline and its icon go with it.
                ClearBuildingFillColor(building.kind, building.itemId);
                if (building.iconObject) Destroy(building.iconObject);
            }
            else if (obj is DrawnPath)
            {
                pathList.Remove(obj.gameObject);
                // The road's gimmick is removed, and then the patterns of the roads left behind
                // are rebuilt.
                DrawnGimmick gimmick = gimmickGridMap[pos.x, pos.y] as DrawnGimmick;
                if (gimmick != null)
                {
                    RemoveGimmick(gimmick);
                }
                UpdateRoundPath();
            }
            // The object is destroyed last, once it is gone from every list.
            Destroy(obj.gameObject);
        }

        /// <summary>選択中の建物を消す(倉庫へ収容・撤去)</summary>
        public void DeleteSelectedBuildng()
        {
            // The preview object (moveBuilding) is never deleted.
            if (selectedBuilding == null || selectedBuilding.gameObject == moveBuilding)
            {
                return;
            }
            // The cells are cleared before the delete, so DeleteObject finds the building through
            // buildingList by its start cell.
            gridMap.ClearBuilding(selectedBuilding);
            DeleteObject(selectedBuilding.position);
            selectedBuilding = null;
        }

        /// <summary>ビューアー: マウス位置の建物・道を消す</summary>
        public void DeleteBuilding()
        {
            // Facilities-local coordinates match those the objects were placed with, so the cell
            // under the pointer is the one deleted.
            DeleteObject(WorldToGridPoint(GetWorldMousePoint(Group.Facilities)));
        }

        /// <summary>ドラッグ中: 移動量をイベントで知らせる</summary>
        void OnDragging(Vector2 delta)
        {
            if (townDrawEvent != null)
            {
                // Listeners receive the drag delta without change.
                townDrawEvent(this, new TownDrawEventArgs(TownDrawEventType.Drag, delta));
            }
        }

        /// <summary>
        /// 町(dragger)を押した・離した, heard whether or not the town may be dragged: a press in a road
        /// mode starts the road's edit on the cell under the finger (StartEditPath), a press on the
        /// building waiting for its decision picks it up to follow the finger (MoveFacility), and the
        /// press is told to the listeners (Press); the release goes to OnRelease.
        /// </summary>
        void OnPressing(GameObject go, bool isPressed)
        {
            if (!isPressed)
            {
                // A release is handed over whole, so the code below only handles a press.
                OnRelease();
                return;
            }
            if (Mode == TownDrawModeType.CreatePath || Mode == TownDrawModeType.RemovePath)
            {
                // A press starts a road edit in both the create mode and the remove mode.
                StartEditPath();
            }
            else if (Mode == TownDrawModeType.CreateBuildingWait && IsSelectedMoveObj())
            {
                // Setting movingPhase to Execute is what lets OnRelease later end this drag.
                movingPhase = MovingPhase.Execute;
                ChangeType(TownDrawModeType.MoveFacility);
            }
            if (townDrawEvent != null)
            {
                // Listeners hear about every press, whatever the mode.
                townDrawEvent(this, new TownDrawEventArgs(TownDrawEventType.Press));
            }
        }

        /// <summary>
        /// 指を離した: a building being dragged onto the map stays where it was let go and waits
        /// for the decision (CreateBuildingWait). A road drag (StartEditPath) ends: the cells from
        /// its start to GetPathEndGridPoint that can take the edit are highlighted, their ends go
        /// to GridStartEndPos for the road request, and the set menu is told (SelectedPutPath).
        /// </summary>
        void OnRelease()
        {
            // A building drag ends only while its phase is Execute. It then waits in
            // CreateBuildingWait for the decision.
            if ((Mode == TownDrawModeType.CreateBuilding || Mode == TownDrawModeType.MoveFacility) && movingPhase == MovingPhase.Execute)
            {
                movingPhase = MovingPhase.End;
                Mode = TownDrawModeType.CreateBuildingWait;
            }
            else if ((Mode == TownDrawModeType.CreatePath && isPathCreating) || (Mode == TownDrawModeType.RemovePath && isPathRemoving))
            {
                // The edit mode is saved here because Mode becomes EditPathWait below, and the
                // failure branch needs the old mode back.
                TownDrawModeType editMode = Mode;
                GridPoint end = GetPathEndGridPoint();
                ClearHighlightPath();
                foreach (GridPoint gp in editStartPos.GetGridListToEnd(end))
                {
                    // Creating targets cells that are free in a 1x1 check, and removing targets
                    // cells that CheckObjectPatternPath accepts.
                    bool isTarget = (editMode == TownDrawModeType.CreatePath) ? !CheckNixCached(gp, new GridPoint(1, 1)) : CheckObjectPatternPath(gp);
                    if (!isTarget)
                    {
                        continue;
                    }
                    GameObject obj = AddChild(Group.Paths, Prefabs.Highlight);
                    obj.transform.localPosition = GridToWorldPoint3(gp);
                    highlightPath.Add(obj);
                }
                dragger.IsEnable = true;
                Mode = TownDrawModeType.EditPathWait;
                // GridStartEndPos is taken from TargetPathData, and ClearRoad reads it later as
                // the range to remove.
                GridStartEndPos = TargetPathData();
                // No usable cells leaves the edit unfinished, so the flags are cleared and the
                // same mode comes back for a new drag.
                if (GridStartEndPos.Count == 0)
                {
                    isPathCreating = false;
                    isPathRemoving = false;
                    Mode = editMode;
                }
                else
                {
                    // The set menu gets the edit mode as an int, followed by the end cue.
                    PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.SelectedPutPath).With((int)editMode));
                    PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.SelectedPutPathEnd));
                }
            }
            if (townDrawEvent != null)
            {
                townDrawEvent(this, new TownDrawEventArgs(TownDrawEventType.Release));
            }
        }
        #endregion

        #region viewer
        /// <summary>移動対象の建物データを設定して、モデルを差し替える</summary>
        GameObject SetMoveTargetCommon(HTViewerObjectData data, GameObject prefab)
        {
            // The one moveBuilding object is reused as the preview for every target. Its size
            // comes from the data, and its direction and item id are reset to 0.
            moveTargetData = data;
            DrawnBuilding drawn = moveBuilding.GetComponent<DrawnBuilding>();
            drawn.width = data.width;
            drawn.height = data.height;
            drawn.direction = 0;
            drawn.itemId = 0;
            selectedBuilding = drawn;

            Transform holder = moveBuilding.transform.FindChild("BuildingPrefab");
            holder.gameObject.DestroyChildren();
            // The old model is cleared before UpdateCurrentMovingPrefab gets the new one.
            currentMovingPrefab = null;
            // A null prefab leaves the holder empty, and null is returned.
            GameObject child = (prefab != null) ? AddChild(holder.gameObject, prefab) : null;
            UpdateCurrentMovingPrefab(child);
            movingPhase = MovingPhase.Execute;
            return child;
        }

        /// <summary>テクスチャの設置物を移動対象にする(HTViewerPutFacility と同じ左寄せ)</summary>
        public void SetMoveTargetData(HTViewerObjectData data)
        {
            GameObject child = SetMoveTargetCommon(data, Prefabs.ViewerTexture);
            UITexture tex = child.GetComponent<UITexture>();
            if (tex != null && data.texture != null)
            {
                tex.mainTexture = data.texture;
                tex.SetDimensions(data.texture.width, data.texture.height);
            }
            // The model moves left by half its footprint. A width of 3 shifts it by 1.5 *
            // GridSize.x.
            child.transform.localPosition = new Vector3(-(data.width * GridSize.x) / 2, 0.0f, 0.0f);
        }

        public void SetMoveTargetPrefab(HTViewerObjectData data)
        {
            SetMoveTargetCommon(data, data.prefab);
        }

        public void SetUnderConstructionPrefab(HTViewerObjectData data)
        {
            // The holder is emptied first, and the scaffolding built below then becomes the moving
            // model.
            SetMoveTargetCommon(data, null);
            Transform holder = moveBuilding.transform.FindChild("BuildingPrefab");
            UpdateCurrentMovingPrefab(MakeUnderConstructionFromPrefab(holder.gameObject, data.prefab, data.width, data.height));
        }

        /// <summary>
        /// 工事中ギミックのプレハブ(子 LeftTop～RightBottom)から sizeX x sizeY の足場を作る. The
        /// far corner tile sits at the parent's origin, like a cell's world point.
        /// </summary>
        public GameObject MakeUnderConstructionFromPrefab(GameObject parent, GameObject prefab, int sizeX, int sizeY)
        {
            var parts = new PrefabCollection.UnderConstructionCollection();
            // A part the prefab lacks becomes null in the collection.
            Func<string, GameObject> part = name =>
            {
                Transform t = prefab.transform.FindChild(name);
                return t != null ? t.gameObject : null;
            };
            parts.LeftTop = part("LeftTop");
            parts.Top = part("Top");
            parts.RightTop = part("RightTop");
            parts.Left = part("Left");
            parts.Center = part("Center");
            parts.Right = part("Right");
            parts.LeftBottom = part("LeftBottom");
            parts.Bottom = part("Bottom");
            parts.RightBottom = part("RightBottom");
            return PutConstructionFacility(parent, sizeX, sizeY, 0, parts, false);
        }

        /// <summary>移動対象の現在位置(左上のマス)</summary>
        public GridPoint GetMoveBuildingPosition()
        {
            DrawnBuilding drawn = moveBuilding.GetComponent<DrawnBuilding>();
            return new GridPoint(drawn.x, drawn.y);
        }

        /// <summary>ビューアー: 移動対象を指定位置に設置する</summary>
        public void PutBuilding(GridPoint p, int id)
        {
            // Nothing is placed until a target and its model are both set.
            if (moveTargetData == null || currentMovingPrefab == null)
            {
                return;
            }
            DrawnBuilding drawn = moveBuilding.GetComponent<DrawnBuilding>();
            // While terrain is being put, the type is Signal whatever the target's own type is.
            HTViewerObjectType type = isPutTerrain ? HTViewerObjectType.Signal : moveTargetData.type;
            HTViewerPutFacility(currentMovingPrefab, id, drawn.width, drawn.height, p.x, p.y, type);
        }

        /// <summary>移動対象を90度回す(幅と高さを入れ替え、モデルの向きを切り替える)</summary>
        public void ObjectTurnVertical()
        {
            DrawnBuilding drawn = moveBuilding.GetComponent<DrawnBuilding>();
            // direction only flips between 0 and 1, and width and height swap, so a 3x1 target
            // becomes 1x3.
            drawn.direction = (drawn.direction == 0) ? 1 : 0;
            int width = drawn.width;
            drawn.width = drawn.height;
            drawn.height = width;
            if (moveTargetData != null)
            {
                // The viewer's data follows the swap, so its size matches the preview.
                moveTargetData.width = drawn.width;
                moveTargetData.height = drawn.height;
            }
            // A sprite model shows the turned side by its "_a"/"_b" sprite, as facilities do.
            if (currentMovingPrefab != null && currentMovingPrefab.transform.childCount > 0)
            {
                FacilityPrefabManager.ChangeFacilityDirection(currentMovingPrefab, drawn.direction, false);
            }
        }

        /// <summary>回した向きを元に戻す</summary>
        public void ClearObjectTurnVertical()
        {
            // A single turn restores direction 0, because only two directions exist.
            if (moveBuilding.GetComponent<DrawnBuilding>().direction != 0)
            {
                ObjectTurnVertical();
            }
        }

        /// <summary>
        /// ビューアー: マウス位置の建物を持ち上げて移動モードにする. Its model becomes the move
        /// target and it leaves the map until it is put again.
        /// </summary>
        public void ChangeMoveMode()
        {
            GridPoint gp = WorldToGridPoint(GetWorldMousePoint(Group.Facilities));
            // Only buildings can be picked up. A road or an empty cell leaves things as they are.
            DrawnBuilding drawn = gridMap[gp.x, gp.y] as DrawnBuilding;
            if (drawn == null)
            {
                return;
            }
            Transform model = drawn.transform.FindChild("BuildingPrefab");
            var data = new HTViewerObjectData { width = drawn.width, height = drawn.height, pattern = drawn.pattern, type = HTViewerObjectType.FacilityFromSprite };
            // The building's first model child is copied into the preview, and a building with no
            // model gets an empty preview.
            GameObject child = SetMoveTargetCommon(data, model.childCount > 0 ? model.GetChild(0).gameObject : null);
            if (child != null)
            {
                child.transform.localPosition = model.GetChild(0).localPosition;
                // A texture model is marked as a texture type so that it is put back the same way.
                if (child.GetComponent<UITexture>() != null) data.type = HTViewerObjectType.FacilityFromTexture;
            }
            // The building is deleted after its model was copied. From here on it exists only as
            // the moving preview.
            DeleteObject(drawn.position);
            Mode = TownDrawModeType.CreateBuilding;
        }
        #endregion
    }
}
