/*
 * Declares the serializable containers that group the prefabs, parent objects, colors and UI
 * pieces used to draw the home town, plus small holders for buildings under construction and build
 * tasks. Incoming cues are routed to short handlers that either act at once or start a coroutine
 * and return. Switching the town view destroys every drawn object, rebuilds buildings and then
 * paths from the own or followed town data, refreshes sounds and the menu, and finishes the cue.
 * Information icons are reconciled against a facility list by dropping stale ones and recreating
 * changed ones. A separate component forwards press and drag input to an NGUI draggable camera and
 * can simulate a scroll.
 */
#pragma warning disable 1584,1711,1570,1591

using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Zentenix;
using Zentenix.HomeTown;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;
using UnityEngine;

namespace Zentenix
{
/// <summary>ホームタウンの(人物を除く)描画をするSceneWorker</summary>
public partial class TownDrawSceneWorker : SceneWorker, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>, ICueReceiver<TownDrawCue>
{
    /// <summary>モードによる色等の容易な変更を可能にするアイテム</summary>
    [Serializable]
    public class PrefabCollection
    {
        public GameObject Building;
        public GameObject Path;
        public GameObject Highlight;
        public GameObject BuildingEdge;
        public GameObject ViewerTexture;
        public GameObject Grid;

        public GameObject Background;
        public GameObject OutBackground;
        public GameObject BuildIcon;
        public GameObject PathAll;

        /// <summary>建設中オブジェクトに用いるPrefabのコンテナクラス</summary>
        [Serializable]
        public class UnderConstructionCollection
        {
            public GameObject LeftTop;
            public GameObject Top;
            public GameObject RightTop;
            public GameObject Left;
            public GameObject Center;
            public GameObject Right;
            public GameObject LeftBottom;
            public GameObject Bottom;
            public GameObject RightBottom;
        }
        public UnderConstructionCollection UnderConstruction;

        /// <summary>信号機に用いるPrefabのコンテナクラス</summary>
        [Serializable]
        public class SignalCollection
        {
            public GameObject LookUp;
            public GameObject LookDown;
            public GameObject LookLeft;
            public GameObject LookRight;
        }
        public SignalCollection Signal;

        [Serializable]
        public class MedialStripCollection
        {
            public GameObject Horizontal;
            public GameObject Vertical;
        }
        public MedialStripCollection MedialStrip;

        /// <summary>ギミックに用いるプレハブ</summary>
        public GameObject Gimmick;
    }

    /// <summary>オブジェクトのゲームオブジェクト親を管理するクラス</summary>
    [Serializable]
    public class ObjectGroup
    {
        public GameObject Backgrounds;  //背景
        public GameObject GridLines;    //グリッド線
        public GameObject Facilities;   //建物
        public GameObject Paths;        //パス
        public GameObject Cars;         //車
        public GameObject Gimmicks;     //ギミック
    }

    [Serializable]
    public class ColorCollection
    {
        public Color BuildingEdgeEnable;
        public Color BuildingEdgeDisable;
        public Color BuildingFill;
        public Color BuildingLandEnable;
        public Color BuildingLandDisable;
        public Color CompatibilityGood;
        public Color CompatibilityBad;
    }

    /// <summary>カットアウトマップ用アイテムをまとめたクラス</summary>
    [Serializable]
    public class CutOutMapItems
    {
        public GameObject cutOutLeftDown;
        public GameObject cutOutRightDown;
        public GameObject cutOutLeftUp;
        public GameObject cutOutRightUp;
    }

    /// <summary>位置ウィンドウ表示に使用する共同データを格納したクラス</summary>
    [Serializable]
    public class PositionWindowCollection
    {
        public GameObject Body;
        public UILabel Label;
    }

    /// <summary>建設中オブジェクトのEdgeの色を変更するための情報を格納するクラス</summary>
    public class BuildingEdgeObjects
    {
        /// <summary>
        /// Stores the two references as given; nothing is cloned, so later changes to these objects
        /// are seen through this holder.
        /// </summary>
        public BuildingEdgeObjects(GameObject Front, GameObject EdgeParent)
        {
            this.Front = Front;
            this.EdgeParent = EdgeParent;
        }
        public GameObject Front;
        public GameObject EdgeParent;
    }

    /// <summary>建設タスク中施設を括るクラス</summary>
    public class BuildTaskFacilityCompTime
    {
        public BuildTaskFacilityCompTime(DrawnBuilding drawn, UILabel TimeLabel, TimeSpan compTime)
        {
            this.drawn = drawn;
            this.TimeLabel = TimeLabel;
            // Turns the relative duration into a due time on the home town timer. For example, a
            // 30 second compTime taken while the timer reads 100 gives 130, so the remaining time
            // is 130 minus the current timer value.
            restCompTime = compTime + TimeSpan.FromSeconds(VariableSpeedTime.HomeTownTimer());
        }
        public DrawnBuilding drawn;
        public UILabel TimeLabel;
        //残り時間計算用
        //「（値保持時の）残り時間＋値保持時の時間」＝（元々の）完了予定時間と考える
        //値加算後に1秒後に実行している場合、SecondsTimer と VariableTimerで秒単位の算出結果にズレが発生する
        //極端に早い（2倍速などの）VariableTimerの場合、同一秒単位予定がギャップを吸収し、適切にモーディファイされないため、ギャップ分予め加算しておく
        public TimeSpan restCompTime;
    }
    
    /// <summary>建設タスクに設定する施設情報を格納するクラス</summary>
    public class BuildFacilityPosition
    {
        public long itemId;
        public int facilityId;
        public int startX;
        public int startY;
        public int direction;
        public string compTime;
        public int costMp;
    }

    /// <summary>HomeTownView切り替え処理</summary>
    IEnumerator OnReceivedCue_ChangeHomeTownView(HomeTownCue cue)
    {
        // The cue is marked started before any work and finished only after every awaited step
        // below has completed.
        cue.StartTask(this);
        // Clears the previous view first, so objects and grid entries from the other town do not
        // remain under the newly built ones.
        DeleteAllHomeTownObjects();
        bool isMyHomeTown = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
        var model = ApplicationModel.Instance;

        // Own view reads the player's facility list, any other view reads the followed town's
        // list; the road list below is chosen the same way.
        List<FacilityInfo> facilityInfo = isMyHomeTown ? model.facilityInfo : model.followFacilityInfo;
        // Buildings are awaited before paths are initialized.
        yield return StartCoroutine(InitializeBuilding(facilityInfo));
        // The training camp update is started but not awaited, so it runs alongside path
        // initialization.
        StartCoroutine(CoUpdateTrainingCamp());
        List<RoadInfo> roadInfo = isMyHomeTown ? model.roadInfo : model.followRoadInfo;
        yield return StartCoroutine(CoInitializePath(roadInfo));
        // These updates run only after paths exist, then the menu panel is reopened.
        FlightObjectManager.UpdateFlightObjectCategory();
        BuildingCountDownTask.FixConstructionSe();
        HomeTownSceneWorker.ChangeHomeTownSe();
        HomeTownUIMenuPanel.IsOpen = true;
        cue.FinishTask(this, true, null);
    }

    /// <summary>練習場持ちの場合、練習場見た目をアップデートする</summary>
    IEnumerator CoUpdateTrainingCamp()
    {
        // Without a training camp flag no request is sent and no icon is placed.
        if (!ApplicationModel.Instance.trainingCamp)
        {
            yield break;
        }
        // The request is issued, then awaited, so the icon is placed only after the response has
        // been stored in the model.
        var task = RequestGetTrainingCampInfo();
        yield return WaitTask(task);
        PutTrainingCampIcon();
    }

    /// <summary>練習場情報取得依頼</summary>
    private GetTrainingCampInfo RequestGetTrainingCampInfo()
    {
        var service = new GetTrainingCampInfo();
        var model = ApplicationModel.Instance;

        // The callback checks IsDestroied first, so a response that arrives after this worker is
        // gone does not write into the shared model.
        ProtocolManager.RequestUsual(service, s =>
        {
            if (IsDestroied())
            {
                return;
            }
            model.hometownInfo.campEventInfo = service.response.campEventInfo;
        });
        // The service is returned at once so the caller can wait on it.
        return service;
    }

    /// <summary>広場で表示しているオブジェクトを全て消す</summary>
    private void DeleteAllHomeTownObjects()
    {
        DeleteAllCar();

        //建物
        var List = new List<DrawnBuilding>(buildingList);
        // Each collection is copied before its loop, so destroying entries cannot disturb the
        // collection being iterated; every collection is cleared afterwards.
        foreach (DrawnBuilding building in List)
        {
            // Buildings use the deferred Destroy, while the other objects below use
            // DestroyImmediate.
            Destroy(building.gameObject);
        }
        buildingList.Clear();

        DeleteAllCar();

        //パス
        var pathListList = new List<GameObject>(pathList);
        foreach (GameObject path in pathList)
        {
            DestroyImmediate(path.gameObject);
        }
        pathList.Clear();
        // The flight manager is optional, so its objects are cleared only when one exists.
        if (flightManager != null)
        {
            flightManager.DeleteAllFlightObjects();
        }

        //ギミック
        var gimmickList2 = new List<GameObject>(gimmickList);
        foreach (GameObject gimmick in gimmickList2)
        {
            DestroyImmediate(gimmick.gameObject);
        }
        gimmickList.Clear();

        // Both grid maps are emptied so later placement starts from empty cells.
        gridMap.Clear();
        gimmickGridMap.Clear();

        var sortedDepthList2 = new List<DrawnDepthObject>(sortedDepthList);
        foreach (DrawnDepthObject ObjectPair in sortedDepthList2)
        {
            DestroyImmediate(ObjectPair);
        }
        sortedDepthList.Clear();

        var depthList2 = new List<DrawnDepthObject>(depthList);
        foreach (DrawnDepthObject rootChild in depthList2)
        {
            DestroyImmediate(rootChild);
        }
        depthList.Clear();

        //広場情報アイコン
        var infoIconList = infoIconHash.ToList();
        foreach (TownInformationIcon infoObj in infoIconList)
        {
            // Unity objects that were already destroyed compare equal to null, so such entries are
            // skipped instead of being accessed.
            if (infoObj == null) continue;
            DestroyImmediate(infoObj.gameObject);
        }
        infoIconHash.Clear();

        //相性情報アイコン
        var compatibilityiconList = compatibilityIconHash.ToList();
        foreach (TownInformationIcon infoObj in compatibilityiconList)
        {
            if (infoObj == null) continue;
            DestroyImmediate(infoObj.gameObject);
        }
        compatibilityIconHash.Clear();

        //建設済み情報アイコン
        var tempBuildedIconHash = buildedIconHash.ToList();
        foreach (var icon in tempBuildedIconHash)
        {
            if (icon == null) continue;
            DestroyImmediate(icon.gameObject);
        }
        buildedIconHash.Clear();

        //能力上昇情報アイコン
        var tempParameterUpIconHash = parameterUpIconHash.ToList();
        foreach (var icon in tempParameterUpIconHash)
        {
            if (icon == null) continue;
            DestroyImmediate(icon.gameObject);
        }
        parameterUpIconHash.Clear();

        //練習場アイコン
        if (trainingCampIcon != null)
        {
            DestroyImmediate(trainingCampIcon.gameObject);
            // Resetting the field lets later checks see that no camp icon exists.
            trainingCampIcon = null;
        }
    }

    public static void OutputTownLog()
    {
    }

    private void OnCueFinishBuildRoad(HomeTownCue x)
    {
        OnReceivedCue_FinishBuildRoad();
    }

    /// <summary>建設結果チェック通知</summary>
    private void OnCueFinishRequestGetConfirmBuildState(HomeTownCue x)
    {
        StartCoroutine(OnReceivedCue_FinishRequestGetConfirmBuildState(x));
    }

    private void OnCueChangeHomeTownView(HomeTownCue x)
    {
        StartCoroutine(OnReceivedCue_ChangeHomeTownView(x));
    }

    private void OnCueInitializeCameraZoom(TownDrawCue x)
    {
        StartCoroutine(InitalizeCameraZoom(x));
    }

    private void OnCueChangeType(TownDrawCue x)
    {
        // The parameter is unboxed as an int and converted to the mode enum; a boxed value of any
        // other type throws InvalidCastException.
        ChangeType((TownDrawModeType)(int)x.parameter);
    }

    private void OnCueCancelPutPath(TownDrawCue x)
    {
        CancelPutPath();
    }

    private void OnCueFixInformationIcon(TownDrawCue x)
    {
        StartCoroutine(FixInformationIcon((List<FacilityInfo>)x.parameter));
    }

    private void OnCueDisplayPopup(TownDrawCue x)
    {
        ChangeType(TownDrawModeType.DisplayPopup);
    }

    private void OnCueUpdateMonument(TownDrawCue x)
    {
        StartCoroutine(UpdateMonument((int)x.parameter));
    }

    private void OnCueUpdateTrainingCamp(TownDrawCue x)
    {
        StartCoroutine(CoUpdateTrainingCamp());
    }

    private void OnCueDisableDrag(TownDrawCue x)
    {
        // Disabling the dragger's BoxCollider stops drag input reaching it; the component lookup
        // is repeated because a dragger without a collider is allowed.
        if (dragger.GetComponent<BoxCollider>() != null)
        {
            dragger.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void OnCueEnableDrag(TownDrawCue x)
    {
        // While the task list is open, openTask keeps the drag collider disabled even if an enable
        // cue arrives.
        if (!openTask && dragger.GetComponent<BoxCollider>() != null)
        {
            dragger.GetComponent<BoxCollider>().enabled = true;
        }
    }

    private void OnCueCancelMoveBuilding(HomeTownUICue x)
    {
        CancelMoveBuilding(TownDrawModeType.Normal);
    }

    /// <summary>広場ドラッグ拡大縮小UIDisable通知</summary>
    private void OnCueDisableDragZoom(HomeTownUICue c)
    {
        ChangeEnableDragZoom(false);
        // Besides disabling drag and zoom, the mode is assigned directly to DisplayPopup.
        Mode = TownDrawModeType.DisplayPopup;
    }

    private void OnCueSelectedEnableDragZoomA(HomeTownUICue c)
    {
        // The A, B and C variants share one rule: they change drag and zoom only while a building
        // is selected and ignore the cue in any other mode.
        if (Mode == TownDrawModeType.SelectedBuilding)
        {
            ChangeEnableDragZoom(true);
        }
    }

    private void OnCueSelectedDisableDragZoomA(HomeTownUICue c)
    {
        if (Mode == TownDrawModeType.SelectedBuilding)
        {
            ChangeEnableDragZoom(false);
        }
    }

    private void OnCueSelectedEnableDragZoomB(HomeTownUICue c)
    {
        if (Mode == TownDrawModeType.SelectedBuilding)
        {
            ChangeEnableDragZoom(true);
        }
    }

    private void OnCueSelectedDisableDragZoomB(HomeTownUICue c)
    {
        if (Mode == TownDrawModeType.SelectedBuilding)
        {
            ChangeEnableDragZoom(false);
        }
    }

    private void OnCueSelectedEnableDragZoomC(HomeTownUICue c)
    {
        if (Mode == TownDrawModeType.SelectedBuilding)
        {
            ChangeEnableDragZoom(true);
        }
    }

    private void OnCueSelectBuildFacility(HomeTownUICue x)
    {
        StartCoroutine(OnReceivedCue_SelectBuildFacility(x));
    }

    private void OnCueRelease(HomeTownUICue x)
    {
        OnRelease();
    }

    /// <summary>建物リストを開いたUIDisable通知</summary>
    private void OnCueOpenTask(HomeTownUICue x)
    {
        // Setting openTask first makes OnCueEnableDrag refuse to re-enable the collider until
        // OnCueCloseTask clears it.
        openTask = true;
        if (dragger.GetComponent<BoxCollider>() != null)
        {
            dragger.GetComponent<BoxCollider>().enabled = false;
        }
        ChangeType(TownDrawModeType.DisplayPopup);
    }

    private void OnCueEnableDragZoom(HomeTownUICue c)
    {
        ChangeEnableDragZoom(true);
    }

    /// <summary>メニューから建物選択通知</summary>
    private void OnCueSelectGotoFacility(HomeTownUICue x)
    {
        StartCoroutine(OnReceivedCue_SelectGotoFacility(x));
    }

    private void OnCueSelectMoveFacilityToDepot(HomeTownUICue x)
    {
        StartCoroutine(OnReceivedCue_SelectMoveFacilityToDepot(x));
    }

    private void OnCueCloseTask(HomeTownUICue x)
    {
        // Closing the task list clears the flag and re-enables the collider unconditionally,
        // without going through the mode checks.
        openTask = false;
        if (dragger.GetComponent<BoxCollider>() != null)
        {
            dragger.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>建物情報アイコンを更新する
    /// 不要になったアイコンを削除し、変化のあった施設のアイコンを作り直す</summary>
    IEnumerator FixInformationIcon(List<FacilityInfo> infoList)
    {
        // アイコンを非表示にする
        yield return StartCoroutine(WaitForInfoIconCloseAnimation());

        // Returning true drops an icon from the set after destroying its object. Icons are dropped
        // when no facility in the list matches their item id and kind, when a ball club has no
        // event, and when a position facility has not leveled up.
        infoIconHash.RemoveWhere(x =>
        {
            var findList = infoList.FindAll(y => y.townItemId == x.townItemId && y.facilityKind == (int)x.facilityKind);
            if (findList.Count == 0)
            {
                if (x != null)
                {
                    Destroy(x.gameObject);
                }
                return true;
            }
            FacilityInfo findInfo = findList[0];
            if (findInfo.eventStatus.eventType == (int)TownInformationIcon.IconType.None && findInfo.facilityKind == (int)FacilityKind.BallClub)
            {
                if (x != null)
                {
                    Destroy(x.gameObject);
                }
                return true;
            }
            if (findInfo.levelUpStatus == (int)FacilityStatusLevelUp.NotLevelUp && findInfo.facilityKind == (int)FacilityKind.Position)
            {
                if (x != null)
                {
                    Destroy(x.gameObject);
                }
                return true;
            }
            return false;
        });

        // The two skip conditions repeat the removal rules above, so no icon is rebuilt for a
        // facility whose icon was just dropped.
        foreach (FacilityInfo info in infoList)
        {
            #region 広場施設情報アイコン表示処理
            if (info.eventStatus.eventType == (int)TownInformationIcon.IconType.None && info.facilityKind == (int)FacilityKind.BallClub) continue;
            if (info.levelUpStatus == (int)FacilityStatusLevelUp.NotLevelUp && info.facilityKind == (int)FacilityKind.Position) continue;
            // Facilities without a drawn building of the same item id and kind get no icon.
            DrawnBuilding drawn = buildingList.Find(x => info.townItemId == x.itemId && info.facilityKind == (int)x.kind);
            if (drawn == null) continue;
            var type = (TownInformationIcon.IconType)info.eventStatus.eventType;
            int yp = 0;
            int mp = 0;
            if (type == TownInformationIcon.IconType.MiniEvent)
            {
                yp = info.earnMiniEvent.yp;
                mp = info.earnMiniEvent.mp;
            }
            else
            {
                // For any other icon type the earnings are zeroed on the info object itself, so
                // the list passed in is changed by this call.
                info.earnMiniEvent.yp = 0;
                info.earnMiniEvent.mp = 0;
            }

            // Only the value 1 counts as true here.
            bool isNextVanishEvent = info.eventStatus.nextVanishEvent == 1;

            // The query is deferred: Count re-runs it, while the ToList snapshot taken before any
            // removal keeps the first match usable.
            var mixer = from icon in infoIconHash where (icon.townItemId == info.townItemId && info.facilityKind == (int)icon.facilityKind) select icon;
            // アイコンが無い場合は生成する
            var sameIconList = mixer.ToList();
            if (mixer.Count() != 0)
            {
                // An existing ball club icon is kept as it is and never rebuilt here.
                if (drawn.kind == FacilityKind.BallClub)
                {
                    continue;
                }
                // An existing icon is kept only when its kind is Capitalized and its type, vanish
                // flag, yp and mp all equal the new values. Otherwise it is destroyed, removed
                // from the set and recreated below.
                if (sameIconList[0].facilityKind == FacilityKind.Capitalized && sameIconList[0].Type == type
                    && sameIconList[0].isNextVanishEvent == isNextVanishEvent
                    && yp == sameIconList[0].getYp && mp == sameIconList[0].getMp)
                {
                    continue;
                }
                if (sameIconList[0] != null)
                {
                    Destroy(sameIconList[0].gameObject);
                }
                infoIconHash.RemoveWhere(x => x.townItemId == info.townItemId && info.facilityKind == (int)x.facilityKind);
            }
            // The icon is anchored at the world position of the building's draw grid cell.
            Vector3 infoPos = GridToWorldPoint(drawn.GetDrawGridFromPosition(drawn.position));
            // Only ball clubs, which get their event status and earnings, and position facilities,
            // which get their level-up status, receive a new icon here; other kinds get none.
            if (info.facilityKind == (int)FacilityKind.BallClub)
            {
                PutInfoIcon(drawn, infoPos, info.eventStatus, InfoIconParent, info.earnMiniEvent);
            }
            else if (info.facilityKind == (int)FacilityKind.Position)
            {
                PutInfoIcon(drawn, infoPos, info.levelUpStatus, InfoIconParent);
            }
            #endregion
        }
        // Bulk event status is refreshed after all icons have been reconciled.
        UpdateExecuteBulkEventStatus(infoList);
    }

    /// <summary>まだ配置されていない施設のアセットを読み込んで配置する</summary>
    public IEnumerator CoPutUnplacedFacilities()
    {
        List<FacilityInfo> facilityInfo = HomeTownSceneWorker.IsHomeTownViewTypeOwn() ? ApplicationModel.Instance.facilityInfo : ApplicationModel.Instance.followFacilityInfo;
        var prefabManager = FacilityPrefabManager.Instance;
        // Without a prefab manager instance the coroutine ends without loading or placing
        // anything.
        if (prefabManager == null)
        {
            yield break;
        }

        var unplacedList = new List<FacilityInfo>();
        // A facility counts as unplaced when no drawn building has the same item id and kind.
        foreach (FacilityInfo info in facilityInfo)
        {
            DrawnBuilding drawn = buildingList.Find(x => x.itemId == info.townItemId && (int)x.kind == info.facilityKind);
            if (drawn == null)
            {
                unplacedList.Add(info);
            }
        }

        // Assets for the whole batch are loaded and awaited before any facility is placed.
        yield return StartCoroutine(LoadFacilitiesAssets(unplacedList));

        foreach (FacilityInfo info in unplacedList)
        {
            // If the start cell already holds an object whose type is 0, it is deleted so the
            // facility can be put there.
            DrawnObject placed = gridMap[info.startX, info.startY];
            if (placed != null && placed.type == 0)
            {
                DeleteObject(placed.position);
            }
            PutFacility(info, true);
        }
    }
}

/// <summary>
/// Forwards NGUI press and drag events on this object to a UIDraggableCamera, gated by IsEnable and
/// by a recorded press, and lets code scroll the camera by a given offset.
/// </summary>
public class UIDragCameraForTown : MonoBehaviourExtends
{
    public UIDraggableCamera draggableCamera = null;
    public bool Press = false;
    public System.Action<Vector2> DragAction = null;
    public bool IsEnable = true;

    /// <summary>起動時</summary>
    public override void Awake()
    {
        // When no camera is assigned, the nearest UIDraggableCamera among the parents is used.
        if (draggableCamera == null)
            draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
    }

    /// <summary>入力処理</summary>
    void OnPress(bool isPressed)
    {
        // While disabled, presses are ignored entirely and the Press flag keeps its previous
        // value.
        if (IsEnable == false)
        {
            return;
        }
        // The press state is recorded before the active check, so OnDrag follows it even when
        // forwarding to the camera is skipped.
        Press = isPressed;
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    /// <summary>入力処理</summary>
    void OnDrag(Vector2 delta)
    {
        // Drags that arrive with no recorded press are ignored, as are all drags while disabled.
        if (IsEnable == false || Press == false)
        {
            return;
        }
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
        {
            if (DragAction != null)
            {
                // The optional callback receives the delta before the camera is moved by it.
                DragAction(delta);
            }
            draggableCamera.Drag(delta);
        }
    }

    public void DoScroll(Vector2 offset)
    {
        var createMouse = false;
        // When no touch is current, a temporary one is installed for the camera's press and drag
        // calls and removed afterwards; an existing touch is left in place.
        if(UICamera.currentTouch == null)
        {
            UICamera.currentTouch = new UICamera.MouseOrTouch();
            createMouse = true;
        }
        // The scroll is performed as a press, a zero-length drag, a drag by the offset, and a
        // release, in that order; draggableCamera is not null-checked here.
        draggableCamera.Press(true);
        draggableCamera.Drag(new Vector2(0,0));
        draggableCamera.Drag(offset);
        draggableCamera.Press(false);

        if (createMouse)
        {
            UICamera.currentTouch = null;
        }
    }
}
}
