/*
 * Places facility buildings on the town grid, keeps their occupied cells in gridMap and their
 * records in buildingList, and manages the information icons drawn above them. FacilityInfo
 * records go through PutFacility(FacilityInfo), which looks up the spec and forwards to the full
 * PutFacility overload. That overload creates or reuses a DrawnBuilding, positions and rotates its
 * prefab, registers it in gridMap, and adds level-up and event icons. Tracked icons live in
 * infoIconHash and buildedIconHash, which the duplicate check, reopening and close-animation wait
 * read. Callers placing many facilities pass isUpdateDepth false and call UpdateDepth once
 * afterwards, as CoFillAllFacility does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public partial class TownDrawSceneWorker : SceneWorker, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>, ICueReceiver<TownDrawCue>
    {
        /// <summary>
        /// Places every prefab whose name resolves to a Capitalized facility spec at the nearest
        /// free cell of an outward square spiral around the grid origin, searching once unrotated
        /// and once rotated. All work runs before the single yield, so the whole fill happens in
        /// the coroutine's first step.
        /// </summary>
        private IEnumerator CoFillAllFacility()
        {
            // Indexed by a facility's smaller side, it holds the spiral leg length at which the
            // last facility with an equal or smaller side was placed, so later searches skip rings
            // already found full. Every minSize must be below 15 or the lookup throws.
            int[] checkCache = new int[15];
            List<GameObject> itemList = Zentenix.MonoBehaviourSingleton<FacilityPrefabManager>.Instance.Prefabs;
            // Pass 0 places facilities with direction 0; pass 1 uses direction 1 with length and
            // width swapped.
            for (int rotation = 0; rotation < 2; rotation++)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    GameObject item = itemList[i];
                    Zentenix.HomeTown.FacilityKind kind;
                    object spec;
                    if (!Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.FindFacilitySpec(item.name, out kind, out spec))
                    {
                        continue;
                    }

                    Zentenix.ProtocolService.Param.FacilityInfo info = new Zentenix.ProtocolService.Param.FacilityInfo();
                    GridPoint size = new GridPoint(0, 0);
                    if (kind == Zentenix.HomeTown.FacilityKind.Capitalized)
                    {
                        TownInstitutionSpec capitalizedSpec = spec as TownInstitutionSpec;
                        info.facilityKind = (int)kind;
                        info.facilityId = capitalizedSpec.InstitutionId;
                        // Ids start at 10000 plus the prefab index, so a prefab gets the same id
                        // in both passes; the full PutFacility overload reuses a building with the
                        // same nonzero itemId and kind, so the second pass moves a building placed
                        // by the first rather than adding another.
                        info.townItemId = 10000 + i;
                        info.direction = rotation;
                        size.x = capitalizedSpec.Length;
                        size.y = capitalizedSpec.Width;
                    }
                    else if (kind == Zentenix.HomeTown.FacilityKind.BallClub)
                    {
                        // Ball club prefabs are never auto-placed by this fill.
                        continue;
                    }

                    // The footprint is swapped for direction 1, the same way SetDrawnBuildnigInfo
                    // swaps it, so gridMap.IsExist tests the rotated cells.
                    if (rotation != 0)
                    {
                        int tmp = size.x;
                        size.x = size.y;
                        size.y = tmp;
                    }

                    // Spiral search: each iteration moves one cell and turns after maxStep cells,
                    // maxStep grows by one on each turn into Up or Down, and the search gives up
                    // without placing once maxStep reaches 200.
                    int minSize = System.Math.Min(size.x, size.y);
                    int maxSize = 200;
                    int step = 0;
                    int maxStep = 1;
                    int x = 0, y = 0;
                    Zentenix.Moving.Direction direction = Zentenix.Moving.Direction.Up;
                    while (maxStep < maxSize)
                    {
                        switch (direction)
                        {
                            case Moving.Direction.Up:   --y; break;
                            case Moving.Direction.Right: ++x; break;
                            case Moving.Direction.Down: ++y; break;
                            case Moving.Direction.Left: --x; break;
                        }
                        if (++step >= maxStep)
                        {
                            direction = (Zentenix.Moving.Direction)(direction + 1);
                            direction = (Zentenix.Moving.Direction)((int)direction % 4);
                            step = 0;
                            if (direction == Zentenix.Moving.Direction.Up || direction == Zentenix.Moving.Direction.Down)
                            {
                                ++maxStep;
                            }
                        }
                        // Rings already searched by a facility no larger than this one are
                        // skipped; the move and turn bookkeeping above still runs, so the walk
                        // stays on the spiral.
                        if (maxStep < checkCache[minSize]) continue;
                        // The origin itself is never tested, because the first move happens before
                        // any check.
                        Zentenix.GridPoint point = new Zentenix.GridPoint(x, y);
                        if (IsPositionInStadiumArea(point) || gridMap.IsExist(point, size))
                        {
                            // 空きがなければ次
                            continue;
                        }
                        info.startX = x;
                        info.startY = y;
                        // Depth is not updated per facility; UpdateDepth runs once after both
                        // passes.
                        PutFacility(info, false);
                        // Records the ring for this size and every larger size, since a larger
                        // footprint is taken not to fit where this one did not.
                        for (int j = minSize; j < checkCache.Length; ++j)
                        {
                            checkCache[j] = maxStep;
                        }
                        break;
                    }
                }
            }
            UpdateDepth();
            yield return null;
        }

        /// <summary>
        /// Rebuilds occupancy from scratch: gridMap is cleared, then every building and every path
        /// tile is registered; each path object must carry a DrawnObject component.
        /// </summary>
        void FillGridMap()
        {
            gridMap.Clear();
            foreach (DrawnObject building in buildingList)
            {
                gridMap.PutBuilding(building);
            }
            foreach (GameObject path in pathList)
            {
                gridMap.PutBuilding(path.GetComponent<DrawnObject>());
            }
        }
        /// <summary>
        /// スタジアムの未所持施設と駐車場を配置する
        /// </summary>
        public void PutStadiumFaclities()
        {
            // The own view reads the player's ball club dictionary and monument status; any other
            // view reads the followed town's.
            bool isOwn = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
        
            ApplicationModel appModel = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance;
        
            var ballClubDic = isOwn ? appModel.ballClubFacilityInfoDictonary : appModel.followBallClubFacilityInfoDictonary;

            // Each missing ball club facility id gets a placeholder model with item and facility
            // id 0 at a fixed grid cell and status 0; id 0 makes PutFacility always create a new
            // object. The parking lot is placed unconditionally.
            if (!ballClubDic.ContainsKey(2)) PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_002_00_a_Clubhouse", 6, 4, -3, -7, 0, 0);
            if (!ballClubDic.ContainsKey(4)) PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_004_00_a_Abroad", 4, 6, -7, -7, 0, 0);
            if (!ballClubDic.ContainsKey(5)) PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_005_00_a_Training", 4, 6, -3, -3, 0, 0);
            if (!ballClubDic.ContainsKey(6)) PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_006_00_a_Labo", 4, 6, -7, 2, 0, 0);
            if (!ballClubDic.ContainsKey(7)) PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_007_00_a_Fanclub", 7, 4, 1, 4, 0, 0);
            PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, 0, 0, "St_008_01_a_Parking", 4, 3, -7, -1, 0, 0);

            int monumentStatus = isOwn ? appModel.monumentStatus : appModel.followMonumentStatus;
            StartCoroutine(UpdateMonument(monumentStatus));
        }

        public void PutFacility(ProtocolService.Param.FacilityInfo info, bool isUpdateDepth = true)
        {
            // The construction completion time comes from the task matching this item and kind;
            // with no task it stays empty.
            TaskInfo task = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance.taskInfo.Find(t =>
            {
                return info.townItemId == t.townItemId && info.facilityKind == t.facilityKind;
            });

            string compTime = string.Empty;
            if (task != null)
            {
                compTime = task.compTime;
            }

            // 施設種
            if (info.facilityKind == 1)
            {
                // Kind code 1 is drawn as a ball club facility from its baseball building spec,
                // code 2 as a capitalized facility; any other code places nothing.
                BaseballBuildingSpec spec = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(info.facilityId);
                PutFacility(Zentenix.HomeTown.FacilityKind.BallClub, info.townItemId, info.facilityId, spec.Model, spec.Length, spec.Width, info.startX, info.startY, info.direction, info.status, info.eventStatus, info.earnMiniEvent, info.levelUpStatus, compTime, isUpdateDepth);
            }
            else if (info.facilityKind == 2)
            {
                TownInstitutionSpec capitalizedSpec = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(info.facilityId);
                if (capitalizedSpec == null) return; // 無ければ置くことはできない
                PutFacility(Zentenix.HomeTown.FacilityKind.Capitalized, info.townItemId, info.facilityId, capitalizedSpec.Model, capitalizedSpec.Length, capitalizedSpec.Width, info.startX, info.startY, info.direction, info.status, info.eventStatus, info.earnMiniEvent,info.levelUpStatus, compTime,isUpdateDepth);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Creates a building or moves an existing one, then draws it: the prefab is found by
        /// imageName, the DrawnBuilding fields are set, the model is instanced under the
        /// BuildingPrefab child, placed and rotated, registered in gridMap and buildingList, given
        /// its build status, and topped with info icons.
        /// </summary>
        public void PutFacility(Zentenix.HomeTown.FacilityKind kind, long itemId, int FacilityId, string imageName, int sizeX, int sizeY, int gridX, int gridY, int direction, int status
            , EventStatus eventState = null, EarnMiniEvent miniEvent = null, int levelUpState = 0, string compTime = "", bool isUpdateDepth = true)
        {
            GameObject putPrefab = buildingPrefabManager.GetPrefab(imageName);

            // A failed lookup is retried once with the same name, then falls back to the ht_01
            // prefab; imageName itself is replaced, so the object names set below show ht_01.
            if (putPrefab == null)
            {
                putPrefab = buildingPrefabManager.GetPrefab(imageName);
                if (putPrefab == null)
                {
                    imageName = "ht_01";
                    putPrefab = buildingPrefabManager.GetPrefab(imageName);
                }
            }

            // An existing building with the same nonzero itemId and kind is reused; item id 0
            // never matches, so placeholders always get a new object.
            DrawnBuilding preDrawn = buildingList.Find(
                                            x => x.itemId == itemId &&
                                            x.kind == kind &&
                                            x.itemId != 0);

            DrawnBuilding building = null;
            GameObject buildObj = null;
            if (preDrawn == null || ((itemId == 0) && (FacilityId == 0)))
            {
                // New Obj
                buildObj = AddChild(Group.Facilities, Prefabs.Building);
                // The clone name gets the grid position padded to three characters, the ids and
                // the model, e.g. the clubhouse placeholder becomes "( -3, -7)
                // 0:0[St_002_00_a_Clubhouse]".
                buildObj.name = buildObj.name.Replace("(Clone)", string.Format("({0,3},{1,3}) {2}:{3}[{4}]", gridX, gridY, itemId, FacilityId, imageName));
                building = buildObj.GetComponent<DrawnBuilding>();
            }
            else
            {
                // Move preObj
                building = preDrawn.GetComponent<DrawnBuilding>();
                buildObj = preDrawn.gameObject;
                // A moved building first leaves its old cells in gridMap and drops its old model,
                // and its depth fields are reset so UpdateDepth recomputes them.
                gridMap.ClearBuilding(building);

                Transform childTransform = preDrawn.transform.FindChild("BuildingPrefab");
                childTransform.gameObject.DestroyChildren();
                building.depth = 0;
                building.bIndex = 0;
            }
            
            // Sets the size, rotated size, position, ids, kind and status before the building is
            // positioned or registered, since both read these fields.
            SetDrawnBuildnigInfo(itemId, FacilityId, kind, status, direction, sizeX, sizeY, new GridPoint(gridX, gridY), ref building);

            bool isEffectObject = FacilityPrefabManager.Instance.IsEffectFacility(FacilityId);

            // オブジェクト生成
            Transform buildingEe = buildObj.transform.FindChild("BuildingPrefab");
            GameObject childObj = AddChild(buildingEe.gameObject, putPrefab);
            childObj.name = imageName;

            // building.width is already swapped for rotated facilities, so the left shift of half
            // the footprint uses the rotated width; a width of 4 moves the object left by 2 grid
            // widths.
            Vector3 WorldPos = (Vector3)GridToWorldPoint(building.GetDrawGridFromPosition(building.position));
            buildObj.transform.localPosition = new Vector3(WorldPos.x - building.width * (GridSize.x / 2), WorldPos.y, 0.0f);

            // For effect facilities, ball club effects are customised on the whole BuildingPrefab
            // container and are not rotated here; other kinds rotate the model with the effect
            // flag set before customisation.
            if (isEffectObject)
            {
                GameObject custEffObj = 
                    kind == Zentenix.HomeTown.FacilityKind.BallClub ? buildingEe.gameObject : childObj;

                if(kind != Zentenix.HomeTown.FacilityKind.BallClub)
                {
                    FacilityPrefabManager.ChangeFacilityDirection(buildingEe.GetChild(0).gameObject, direction, true);
                }
                buildingPrefabManager.CustomEffectFacility(custEffObj);
                buildingPrefabManager.ChangeActiveFacilityEffect(childObj, true);
            }
            else
            {
                // 向き
                if (direction != 0)
                {
                    // Direction 0 is the prefab's own orientation, so only other directions rotate
                    // the model.
                    FacilityPrefabManager.ChangeFacilityDirection(buildingEe.GetChild(0).gameObject, direction, false);
                }
            }
            // The building enters gridMap only after its fields are set, so it occupies its final
            // footprint; only new objects are appended to buildingList, because a moved one is
            // already there.
            gridMap.PutBuilding(building);
			if (preDrawn == null)
			{
                buildingList.Add(building);
            }


            // 完成度
            ChangeFacilityBuildStatus(building, status);

            // Unfinished buildings show a countdown icon only in the own view; finished ones are
            // rescaled from sizeX and sizeY instead.
            if (building.status != HomeTown.BuildStatus.Builded)
            {
                if (HomeTownSceneWorker.IsHomeTownViewTypeOwn())
                {
                    PutBuildIconTime(building, compTime);
                }
            }
            else
            {
                RescaleBuildingPrefab(putPrefab, sizeX, sizeY, buildObj);
            }

            // 深度
            if (isUpdateDepth)
            {
                UpdateDepth();
            }

            // A level-up icon is always attempted; an event icon is added only when both the event
            // state and the mini event are given.
            PutInfoIcon(building, WorldPos, levelUpState, InfoIconParent);
            if (eventState != null && miniEvent != null)
            {
                PutInfoIcon(building, WorldPos, eventState, InfoIconParent, miniEvent);
            }
        }

        /// <summary>
        /// DrawnBuildingに施設情報を設定する
        /// </summary>
        void SetDrawnBuildnigInfo(long itemId, int facilityId,HomeTown.FacilityKind facilityKind ,int status, int direction, int sizeX, int sizeY, GridPoint gp ,ref DrawnBuilding building)
        {
            // Any nonzero direction swaps width and height, so directions 1, 2 and 3 all give the
            // same footprint.
            if (direction == 0)
            {
                building.width = sizeX;
                building.height = sizeY;
            }
            else
            {
                building.width = sizeY;
                building.height = sizeX;
            }

            building.position = gp;
            building.type = 0;
            building.pattern = facilityId;
            building.kind = facilityKind;
            building.itemId = itemId;
            // The status integer is cast straight to BuildStatus, so it must match that enum.
            building.status = (HomeTown.BuildStatus)status;
            building.direction = direction;
        }

        /// <summary>
        /// Chooses one training camp icon state: in the own view a trainer flag of 0 means
        /// countdown and above 0 means camp on; in a followed town any invitation card shows an
        /// invitation. A negative flag, or no card, leaves no icon.
        /// </summary>
        void PutTrainingCampIcon()
        {
            TownInformationIcon.IconType type = TownInformationIcon.IconType.None;
            ApplicationModel appModel = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance;
            if (HomeTownSceneWorker.IsHomeTownViewTypeOwn())
            {
                if (appModel.hometownInfo.campEventInfo.isTrainerApperance == 0)
                {
                    type = TownInformationIcon.IconType.CampCountDown;
                }
                else if (appModel.hometownInfo.campEventInfo.isTrainerApperance > 0)
                {
                    type = TownInformationIcon.IconType.CampOn;
                }
            }
            else
            {
                if (appModel.followHometownInfo.invitationCard > 0)
                {
                    type = TownInformationIcon.IconType.CampInvitation;
                }
            }

            if (type == TownInformationIcon.IconType.None)
            {
                return;
            }

            // The icon object is created once and reused across calls.
            if (trainingCampIcon == null)
            {
                trainingCampIcon = AddChild(InfoIconParent, InformationIcon).GetComponent<TownInformationIcon>();
            }
            if (trainingCampIcon == null) return;

            // Countdown and camp-on icons are reset only when the icon shows a different type, so
            // repeated calls don't restart their timers. Example: appearance in 600 seconds and
            // camp end at 3600 gives a 10-minute countdown whose callback then shows camp-on for
            // the remaining 50 minutes.
            if (type == TownInformationIcon.IconType.CampCountDown && type != trainingCampIcon.Type)
            {
                System.TimeSpan remain = new System.TimeSpan(0, 0, (int)appModel.hometownInfo.campEventInfo.trainerAppearanceTime);
                System.TimeSpan eventEndTime = new System.TimeSpan(0, 0, (int)(appModel.hometownInfo.campEventInfo.trainingCampEndTime - appModel.hometownInfo.campEventInfo.trainerAppearanceTime));

                trainingCampIcon.SetTrainingIcon(TrainingCampIconPos, type, true, 0, remain, remain
                    , () =>
                    {
                        PutTrainingCampAppearanceIcon(trainingCampIcon, eventEndTime);
                    });
            }
            else if (type == TownInformationIcon.IconType.CampOn && type != trainingCampIcon.Type)
            {
                System.TimeSpan remain = new System.TimeSpan(0, 0, (int)appModel.hometownInfo.campEventInfo.trainingCampEndTime);
                PutTrainingCampAppearanceIcon(trainingCampIcon, remain);
                
            }
            else if (type == TownInformationIcon.IconType.CampInvitation)
            {
                // The invitation is set on every call, its timer reads hometownInfo rather than
                // followHometownInfo, and the icon is destroyed when the timer ends.
                System.TimeSpan remain = new System.TimeSpan(0, 0, (int)appModel.hometownInfo.campEventInfo.trainingCampEndTime);
                trainingCampIcon.SetTrainingIcon(TrainingCampIconPos, type, true, appModel.followHometownInfo.invitationCard, remain, remain
                    , () =>
                    {
                        Destroy(trainingCampIcon.gameObject);
                    });
            }
        }

        /// <summary>
        /// Raises the trainer count from 0 to 1 and announces the appearance through two cues; a
        /// count already above 0 skips the cues. It then shows camp-on for the given span and
        /// destroys the icon when it ends.
        /// </summary>
        void PutTrainingCampAppearanceIcon(TownInformationIcon infoIcon, System.TimeSpan remaing)
        {
            ApplicationModel appModel = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance;
            if (appModel.hometownInfo.campEventInfo.trainerNum == 0)
            {
                appModel.hometownInfo.campEventInfo.trainerNum = 1;
                PostCue(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.TrainerAppearance));
                PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.UpdateTrainerNum));
            }
            
            infoIcon.SetTrainingIcon(TrainingCampIconPos, TownInformationIcon.IconType.CampOn, true, 0, System.TimeSpan.Zero, remaing
                , () =>
                {
                    Destroy(infoIcon.gameObject);
                });
        }

        /// <summary>
        /// Returns null when state is None, or, for non-compatibility types, when a tracked icon
        /// already exists for this item and kind. Ball club facilities always get the LevelUp type,
        /// whatever nonzero state arrives.
        /// </summary>
        TownInformationIcon PutInfoIcon(DrawnBuilding drawn, Vector3 pos, int state, GameObject parent)
        {
            if (state == (int)TownInformationIcon.IconType.None) return null;

            Vector3 putPos;
            TownInformationIcon.IconType type = TownInformationIcon.IconType.LevelUp;

            if (drawn.kind != HomeTown.FacilityKind.BallClub)
            {
                type = (TownInformationIcon.IconType)state;
            }

            // 同じ施設のアイコンが既にあれば置かない
            if (type != TownInformationIcon.IconType.CompatibilityGood
                && type != TownInformationIcon.IconType.CompatibilityBad)
            {
                var hash = infoIconHash.Where(x => (x.townItemId == drawn.itemId) && (drawn.kind == x.facilityKind));

                var list = hash.ToList();
                if (list.Count > 0)
                {
                    return null;
                }
            }
            
            TownInformationIcon icon = PutInfoIconCommon(drawn, out putPos, pos, parent, type);
            icon.SetIcon(putPos, type, drawn.itemId, drawn.kind);
            return icon;
        }

        /// <summary>
        /// Event icons skip the duplicate check; they are shown with the vanish flag set when
        /// nextVanishEvent is 1 and carry the mini event's yp and mp values.
        /// </summary>
        void PutInfoIcon(DrawnBuilding drawn, Vector3 pos, EventStatus eventState, GameObject parent, EarnMiniEvent miniEvent)
        {
            if (eventState.eventType == (int)TownInformationIcon.IconType.None) return;

            Vector3 putPos;

            TownInformationIcon icon = PutInfoIconCommon(drawn, out putPos, pos, parent, (TownInformationIcon.IconType)eventState.eventType);

            icon.SetIcon(putPos, (TownInformationIcon.IconType)eventState.eventType, drawn.itemId, drawn.kind, true, 
                eventState.nextVanishEvent == 1, miniEvent.yp, miniEvent.mp);
        }

        /// <summary>
        /// Shared by all icon kinds: instances the icon under parent, names it after the building,
        /// computes its position above the building, and registers it for tracking where the type
        /// allows.
        /// </summary>
        TownInformationIcon PutInfoIconCommon(DrawnBuilding drawn, out Vector3 putPos, Vector3 pos, GameObject parent, TownInformationIcon.IconType type)
        {
            GameObject infoObj = AddChild(parent, InformationIcon);
            infoObj.name = "[x:" + drawn.x + " y:" + drawn.y + "] facilityId : " + drawn.pattern + " townItemId : " + drawn.itemId;
            TownInformationIcon infoIcon = infoObj.GetComponent<TownInformationIcon>();
            putPos = CalculateInfoIconPos(drawn, pos);
            AddManageIcons(type, infoIcon);
            return infoIcon;
        }

        /// <summary>
        /// Only types outside this list enter infoIconHash, so compatibility, completion,
        /// parameter-up and camp icons are left out of the duplicate check, the reopening through
        /// infoIconHash and the close-animation wait; completion icons are tracked in
        /// buildedIconHash instead.
        /// </summary>
        void AddManageIcons(TownInformationIcon.IconType type, TownInformationIcon infoIcon)
        {
            if (type != TownInformationIcon.IconType.CompatibilityGood
                && type != TownInformationIcon.IconType.CompatibilityBad
                && type != TownInformationIcon.IconType.Completion
                && type != TownInformationIcon.IconType.ParameterUp1
                && type != TownInformationIcon.IconType.ParameterUp2
                && type != TownInformationIcon.IconType.ParameterUp3
                && type != TownInformationIcon.IconType.ParameterUp4
                && type != TownInformationIcon.IconType.CampCountDown
                && type != TownInformationIcon.IconType.CampOn
                && type != TownInformationIcon.IconType.CampInvitation)
            {
                infoIconHash.Add(infoIcon);
            }
        }

        /// <summary>
        /// The icon sits above the building's anchor by half its height in grid rows; a building 4
        /// cells high lifts it by 2 × GridSize.y.
        /// </summary>
        Vector3 CalculateInfoIconPos(DrawnBuilding drawn, Vector3 pos)
        {
            float heightPx = drawn.height * GridSize.y / 2 + pos.y;
            return new Vector3(pos.x, heightPx);
        }

        /// <summary>
        /// Looks for a record of kind code 2 whose event type is 3 and stops at the first; the
        /// result is posted to the UI on every call, as false for an empty list.
        /// </summary>
        static public void UpdateExecuteBulkEventStatus(List<FacilityInfo> infoList)
        {
            bool hasTransitionEvent = false;

            foreach (FacilityInfo info in infoList)
            {
                if (info.facilityKind != 2)  continue;          // 町人じゃなければ次
                
                if (info.eventStatus.eventType == 0) continue;  // 事件が無ければ次

                if (info.eventStatus.eventType == 3)
                {
                    hasTransitionEvent = true;  // 事前アクションイベント発生中
                    break;
                }
            }
            var para = new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.UpdateBulkCheckMiniEventButton).With(hasTransitionEvent);
            CueManager.Instance.Post(para);
        }

        private void ReOpenInformationIcons()
        {
            if (InfoIconParent.activeSelf)
            {
                // もともとアクティブだとOpen用のアニメーションが起動しないので見送る
                return;
            }
            // Both icon parents are activated before Open is called on each icon; entries may be
            // destroyed Unity objects, which compare equal to null and are skipped.
            NGUITools.SetActive(InfoIconParent, true);
            NGUITools.SetActive(BuildedIconParent, true);

            foreach (TownInformationIcon infoIcon in infoIconHash)
            {
                if(infoIcon==null)    continue;
                infoIcon.Open();
            }

            foreach (TownInformationIcon infoIcon in buildedIconHash)
            {
                if (infoIcon == null) continue;
                infoIcon.Open();
            }

            if (trainingCampIcon != null)
            {
                trainingCampIcon.Open();
            }
        }

        /// <summary>
        /// 情報アイコンを非表示or表示にする
        /// </summary>
        /// <param name="isActive">false:Close true:Open 状態変更</param>
        /// <param name="action">状態変更出来た際に実施する処理</param>
        private void ChangeInformationIcons(bool isActive, System.Action action=null)
        {
            // Opening runs the action right away, even when reopening was skipped because the
            // icons were already active; closing hides both parents and runs the action only after
            // every tracked icon has finished animating.
            if (isActive)
            {
                ReOpenInformationIcons();
                PrimitiveExtension.Call(action);
                return;
            }
         
            StartCoroutine(WaitForInfoIconCloseAnimation(
                () =>
                {
                    NGUITools.SetActive(InfoIconParent, false);
                    NGUITools.SetActive(BuildedIconParent, false);
                    PrimitiveExtension.Call(action);
                }));
        }

        /// <summary>
        /// Polls once per frame; even with no animation running, it waits one frame before calling
        /// the action.
        /// </summary>
        public IEnumerator WaitForInfoIconCloseAnimation(System.Action action=null)
        {
            var isFinishedAllAnimation = false;

            while (!isFinishedAllAnimation)
            {
                var isPlayingAnimation = isPlayingInfoIconAnimation();
                if (isPlayingAnimation==false) isFinishedAllAnimation = true;
                yield return null;
            }
            if(action!=null) PrimitiveExtension.Call(action);
            yield break;
        }

        /// <summary>
        /// InfoIconのアニメーション再生中なら真
        /// </summary>
        private bool isPlayingInfoIconAnimation()
        {
            // Only infoIconHash is checked, so completion icons and the training camp icon don't
            // delay closing; returns true if any live tracked icon reports an animation in
            // progress.
            List<bool> resultInfoIconAnimations = new List<bool>();
            foreach (TownInformationIcon infoIcon in infoIconHash)
            {
                if (infoIcon == null) continue;

                TownInformationIcon tIComponent = infoIcon.GetComponent<TownInformationIcon>();
                if (tIComponent == null) continue;

                resultInfoIconAnimations.Add(tIComponent.isAnimationPlaying);
            }

            const bool isActive = true;
            List<bool> isPlayingInfoIcons = resultInfoIconAnimations.FindAll(x => x == isActive);
            if (isPlayingInfoIcons.Count == 0)
            {
                return false;
            }
            return true;
           
        }

        /// <summary>
        /// Replaces the building's old iconObject with a completion icon under BuildedIconParent,
        /// which starts open only if that parent is active, and tracks it in buildedIconHash.
        /// Nothing happens when no building matches.
        /// </summary>
        void PutBuildedFacilityIcon(long itemId, HomeTown.FacilityKind kind)
        {
            DrawnBuilding drawn = buildingList.Find(x => x.itemId == itemId && x.kind == kind);
            
            if(drawn == null) return;

            if(drawn.iconObject != null) Destroy(drawn.iconObject);

            Vector3 putPos;
            TownInformationIcon icon = PutInfoIconCommon(drawn, out putPos, GridToWorldPoint(drawn.GetDrawGridFromPosition(drawn.position)), BuildedIconParent, TownInformationIcon.IconType.Completion);
            icon.SetIcon(putPos, TownInformationIcon.IconType.Completion, drawn.itemId, drawn.kind, BuildedIconParent.activeSelf);
            buildedIconHash.Add(icon);
        }

        /// <summary>
        /// Marks a facility's construction as done: its tasks are removed and the task count cue is
        /// posted, the completion icon is placed, a move or create in progress on this building is
        /// cancelled, and the status becomes BuildConfWait. If no building matches, the task
        /// removal and cue still run.
        /// </summary>
        void ChangeBuildedFacilityState(long itemId, HomeTown.FacilityKind kind)
        {   
            ApplicationModel model = Zentenix.MonoBehaviourSingleton<ApplicationModel>.Instance;
            List<TaskInfo> TaskInfoList = model.taskInfo.FindAll(
                x => x.townItemId == itemId &&  x.facilityKind == (int)kind);
            foreach (TaskInfo task in TaskInfoList)
            {
                model.taskInfo.Remove(task);
            }
            PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.FixTaskCount));

            PutBuildedFacilityIcon(itemId,kind);

            DrawnBuilding building = buildingList.Find(x => x.itemId == itemId && x.kind == kind);
            if(building == null) return;

            if (selectedBuilding != null)
            {
                DrawnBuilding buildingComponent = selectedBuilding.GetComponent<DrawnBuilding>();
                if (buildingComponent != null
                    && buildingComponent.itemId == itemId && buildingComponent.kind == kind)
                {
                    // The cancel mode follows whether
                    // InstitutionTaskConfPanel.isOpenTsukutamaWindow is set.
                    TownDrawModeType cancelType =
                        ( InstitutionTaskConfPanel.isOpenTsukutamaWindow ) ?
                            TownDrawModeType.CreateBuilding
                            : TownDrawModeType.MoveFacility;

                    CancelMoveBuilding(cancelType);
                }
            }

            if(HomeTownSceneWorker.isHomeTown) BuildingCountDownTask.FixConstructionSe();

            building.status = HomeTown.BuildStatus.BuildConfWait;
        }

        /// <summary>
        /// Hides, without destroying, the sprite animations named CONSTRUCTION_NAME_A or
        /// CONSTRUCTION_NAME_B under the building; other animations are left alone.
        /// </summary>
        private void DeleteConstructionCrane(long itemId, HomeTown.FacilityKind kind)
        {
            DrawnBuilding building = buildingList.Find(x => x.itemId == itemId && x.kind == kind);

            if (building == null)
            {
                return;
            }

            UISpriteAnimationCustom[] coms = building.GetComponentsInChildren<UISpriteAnimationCustom>();
            foreach (UISpriteAnimationCustom com in coms)
            {
                if (com.gameObject.name != CONSTRUCTION_NAME_A && com.gameObject.name != CONSTRUCTION_NAME_B)
                {
                    continue;
                }

                NGUITools.SetActive(com.gameObject,false);
            }
        }

        /// <summary>
        /// HT専用配置メソッド。
        /// タッチ操作を必要としないため、専用の座標処理をここに作成
        /// </summary>
        public void HTViewerPutFacility(GameObject putPrefab, int itemId, int sizeX, int sizeY, int gridX, int gridY, HTViewerObjectType objType)
        {
            // Always creates a new building and leaves kind, status and direction unset. Unlike
            // PutFacility, the object itself is not shifted left; a UITexture model is shifted by
            // half the footprint width instead, and other models get no shift.
            GameObject buildObj = AddChild(Group.Facilities, Prefabs.Building);
            DrawnBuilding building = buildObj.GetComponent<DrawnBuilding>();

            building.width = sizeX;
            building.height = sizeY;

            building.position = new GridPoint(gridX, gridY);
            building.type = 0;
            building.pattern = itemId;
            building.itemId = itemId;

            Vector3 WorldPos = (Vector3)GridToWorldPoint(building.GetDrawGridFromPosition(building.position));
            buildObj.transform.localPosition = WorldPos;

            //  SDのUITextureを踏襲
            UITexture putTex = putPrefab.GetComponent<UITexture>();
            if (putTex != null)
            {
                Transform childTransform = buildObj.transform.FindChild("BuildingPrefab");
                GameObject childObj = AddChild(childTransform.gameObject, putPrefab);
                UITexture childTex = childObj.GetComponent<UITexture>();
                // Texture and size are copied from the source prefab's UITexture onto the
                // instance.
                childTex.mainTexture = putTex.mainTexture;
                childTex.SetDimensions(putTex.width, putTex.height);

                childTex.transform.localPosition = new Vector3(-(sizeX * GridSize.x) / 2, 0.0f, 0.0f);
            }
            else
            {
                Transform childTransform = buildObj.transform.FindChild("BuildingPrefab");
                GameObject childObj = AddChild(childTransform.gameObject, putPrefab);
            }
            
            // Signal objects are listed but don't occupy gridMap cells, so other objects can be
            // placed over them; depth is updated on every call.
            if (objType != HTViewerObjectType.Signal) gridMap.PutBuilding(building);
            buildingList.Add(building);

            // 深度
            UpdateDepth();
        }
    }
}
