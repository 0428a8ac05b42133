/*
 * Runs the town map scene: it places buildings and roads on a grid, moves a placement marker under
 * the pointer, and hides objects that are off screen. Awake sets up the lists, the grid maps, the
 * background and the road prefab analysis, and registers for three cue streams. Start then waits
 * for atlases and rescales the zoom limits. Each frame, Update uses the current mode to choose
 * which marker (building, road or road-removal) to snap to the grid cell under the pointer. It
 * also rescales icons, clamps the map bounds, snaps the grid lines, and hides buildings and roads
 * outside an enlarged view rectangle. The Mode setter shows or hides the markers, resets
 * movingPhase and turns camera drag/zoom on or off. UpdateRoundPath recomputes road patterns for
 * changed roads and their neighbours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.HomeTown;
using Zentenix.Moving;

namespace Zentenix
{
    public partial class TownDrawSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>, ICueReceiver<TownDrawCue>
    {
        /// <summary>施設１マスのUnityサイズ</summary>
        public const float GridWidth = 64;
        /// <summary>施設１マスのUnityサイズ</summary>
        public const float GridHeight = 42;
        /// <summary>マップの設定する基準位置Y</summary>
        private const float gridStartY = 0.0f;
        /// <summary>全体に対して設定されるDepth</summary>
        private const int BaseDepth = 100;
        /// <summary>ユニットのDepthに足される値</summary>
        private const int UnitDepthStep = 100;
        /// <summary>施設移動時加算時間</summary>
        private const float HoldTimeToMove = 0.2f;
        /// <summary>移動前施設の透明度.</summary>
        private const float MoveSourceAlpha = 0.5f;
        /// <summary>移動建物を最も手前に表示させる時に使用する値</summary>
        private const int MoveBuildingDepth = 1000000;
        public const float InitalizeCameraZoomTime = 0.5f;
        /// <summary>施設１マスのUnityサイズ</summary>
        public static Vector2 GridSize = new Vector2(GridWidth, GridHeight);
        /// <summary>
        /// Shared across instances and rewritten every frame by UpdateMoveObject while a building
        /// marker is being placed: true when the cell under the pointer accepts the building.
        /// </summary>
        public static bool IsBuildOk = false;
        private static Vector2 volatileCameraPosition = new Vector2(0f, 0f);
        private static float volatileOrthographicSize = -1f;
        /// <summary>初期化直後のマップの大きさ[側面から見たとき]を0~1で計算</summary>
        public int edgePxRate = 3;
        public int edgePxRateLimit = 10;
        public int cameraScale = 1;
        /// <summary>オートスクロールする時の領域</summary>
        public int AutoScrollEdgeWidth = 170;
        public int AutoScrollEdgeHeight = 100;
        public float AutoScrollVelocityFactor = 5.0f;

        /// <summary>
        /// Scene references assigned in the Inspector; SetObjectNull clears most of them on
        /// destroy.
        /// </summary>
        public RenderTextureUtility renderTextureUtil;
        public PrefabCollection Prefabs;
        public ObjectGroup Group;
        public ColorCollection Colors;

        public Camera gameCamera;
        public UIDragCameraForTown dragger;

        public GameObject movePath;
        public GameObject movePathPanel;
        public GameObject removePath;

        /// <summary>
        /// Last grid cell the pointer was in; UpdateMoveObject compares against it to skip work
        /// while the pointer stays in one cell.
        /// </summary>
        GridPoint currentGridPoint = new GridPoint(0, 0);
        int[,] roadMapInfo = new int[10, 10];

        public UnityEngine.Material fillColorMaterial;
        public CutOutMapItems cutOutMapItems;

        public PositionWindowCollection PositionWindow;

        /// <summary>新たに確定された道リスト</summary>
        public List<GameObject> addedPathList;

        /// <summary>施設生成プレハブに関するマネージャクラス</summary>
        public FacilityPrefabManager buildingPrefabManager;

        public GameObject InformationIcon;
        public GameObject InfoIconParent;
        public GameObject CompatibilityIconParent;
        public GameObject BuildedIconParent;
        public UISprite BoundsSprite;

        private HashSet<TownInformationIcon> infoIconHash;
        private HashSet<TownInformationIcon> compatibilityIconHash;
        private HashSet<TownInformationIcon> buildedIconHash;
        private HashSet<TownInformationIcon> parameterUpIconHash;

        public Shader GrayScaleShader;
        public Shader DefaultShader;

        public EditPathIcon editPathIcon;

        public FlightObjectManager flightManager;

        private RoundPathManager roundPathManager = new RoundPathManager();

        private Color FillEdgeColor = Color.clear;

        public TownInformationIcon trainingCampIcon;
        Vector3 TrainingCampIconPos = new Vector3(-203, -98, 0);

        private readonly string CONSTRUCTION_NAME_A = "anim_a";
        private readonly string CONSTRUCTION_NAME_B = "anim_b";

        private GridPoint editStartPos = new GridPoint(0, 0);
        private int monumentItemId = -7;

        /// <summary>施設の背景エッジ情報テーブル</summary>
        private MultipleDictionary<HomeTown.FacilityKind, long, BuildingEdgeObjects> buildingEdgeDic;

        /// <summary>
        /// Building marker created in Awake under Group.Facilities; it follows the pointer in
        /// CreateBuilding and MoveFacility modes and is shown or hidden by the Mode setter.
        /// </summary>
        GameObject moveBuilding;

        public List<DrawnBuilding> GetBuildingList { get { return buildingList; } }
        /// <summary>
        /// All drawn buildings; walked every frame for icon scaling and off-screen culling.
        /// </summary>
        List<DrawnBuilding> buildingList;

		/// <summary>
		/// Assigning a new road list immediately rebuilds road patterns for every road in it.
		/// </summary>
		public List<GameObject> GetPathList { get { return pathList;  } set { pathList = value; UpdateRoundPath(); } }
        /// <summary>道オブジェクトのリスト</summary>
        List<GameObject> pathList;
        /// <summary>ギミックオブジェクトリスト</summary>
        List<GameObject> gimmickList;
        /// <summary>深度順に並び替えたギミックオブジェクトの重複しないリスト</summary>
        List<DrawnDepthObject> sortedDepthList;
        /// <summary>深度順に並び替えたギミックオブジェクトの重複したリスト</summary>
        List<DrawnDepthObject> depthList;
        List<GameObject> highlightPath;
        List<GameObject> highlightSpriteList;
        List<GridPoint> pathTmpList;

        private Dictionary<string, DrawnBuilding> onlyViewBuildingDic = new Dictionary<string, DrawnBuilding>();

        /// <summary>
        /// While true, the road markers move afterMovePath/afterRemovePath (the end of a drag)
        /// instead of movePath/removePath (the start).
        /// </summary>
        private bool isPathCreating;
        private bool isPathRemoving;
        private MovingPhase movingPhase;
        private TownDrawModeType mode;
        public static HomeTownClientType clientType;
        public Action<object, TownDrawEventArgs> townDrawEvent;

		public bool IsPathCreating {
			get {
				return isPathCreating;
			}
            set
            {
                isPathCreating = value;
            }
		}
		public bool IsPathRemoving {
			get {
				return isPathRemoving;
			}
            set
            {
                isPathRemoving = value;
            }
		}

		/// <summary>
		/// Set only inside this class, and created once in Awake.
		/// </summary>
		public BuildFacilityPosition currentBuildFacilityPosition { get; private set; }

		/// <summary>
		/// Destroyed and cleared when the mode becomes Normal, CreatePath or RemovePath.
		/// </summary>
		private GameObject currentMovingPrefab;

		private GameObject afterMovePath;
		private GameObject afterRemovePath;

        private BuildingGridMap gridMap;
        private BuildingGridMap gimmickGridMap;

        /// <summary>
        /// Read by UpdateMoveObject for the compatibility calculation, so non-viewer clients need
        /// it set before a building marker moves.
        /// </summary>
        private DrawnBuilding selectedBuilding;
        /// <summary>
        /// Map bounds handed to FixBoundsArea on every frame.
        /// </summary>
        private int mapStartX;
        private int mapStartY;
        private int mapEndY;
        private int mapEndX;
        private CarManager carManager;
        private List<DrawnBuilding> moveSourceFacility;
        /// <summary>
        /// Static; while true, UpdateMoveObject still moves the building marker but skips the
        /// placement check and edge colouring. Awake resets it to false.
        /// </summary>
        public static bool isPutTerrain;
        private Dictionary<GimmickPattern, GameObject> GimmickPrefabTable;
        private bool isUpdatedGimmick;
        private TweenPosition CameraMoving;
        private TweenCameraZoom CameraSizeTween;
        private Cue.CallBackTable<HomeTownCue> CallBackTable;
        private Cue.CallBackTable<HomeTownUICue> CallBackTableHTUI;
        private Cue.CallBackTable<TownDrawCue> callBackTableTD;
        private List<GridPoint> GridStartEndPos;
        /// <summary>
        /// While true, switching to Normal mode leaves drag/zoom disabled; Start resets it to
        /// false.
        /// </summary>
        private bool openTask;
        public GameObject FacilityGameObjectCachePlace;
        public static Vector3 CutOutRightDown;
        public static Vector3 CutOutLeftDown;
        public static Vector3 CutOutRightUp;
        public static Vector3 CutOutLeftUp;

        public override void Awake()
        {
            // The base setup runs first so the scene worker is initialised before any cue is
            // posted or receiver added below.
            base.Awake();

            //============================//
            // 施設プレハブ管理クラス取得 //
            //============================//
            buildingPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;

            // ドラッグ制御
            dragger.DragAction = OnDragging;
            // Pointer drags on the drag collider go to OnDragging and presses go to OnPressing, so
            // camera and placement input share one collider.
            UIEventListener.Get(dragger.gameObject).onPress = OnPressing;

            buildingList        = new List<DrawnBuilding>();
            pathList            = new List<GameObject>();
            gimmickList         = new List<GameObject>();
            depthList           = new List<DrawnDepthObject>();
            sortedDepthList     = new List<DrawnDepthObject>();
            buildingEdgeDic     = new MultipleDictionary<HomeTown.FacilityKind, long, BuildingEdgeObjects>();
            highlightPath       = new List<GameObject>();
            highlightSpriteList = new List<GameObject>();

            currentBuildFacilityPosition = new BuildFacilityPosition();

            compatibilityIconHash   = new HashSet<TownInformationIcon>();
            infoIconHash            = new HashSet<TownInformationIcon>();
            buildedIconHash         = new HashSet<TownInformationIcon>();
            parameterUpIconHash     = new HashSet<TownInformationIcon>();

            // The marker must exist before Mode is first assigned below, because the Mode setter
            // toggles it.
            moveBuilding        = AddChild(Group.Facilities,   Prefabs.Building);
            // Requires an object named CarManager with that component already in the loaded scene.
            carManager          = GameObject.Find("CarManager").GetComponent<CarManager>();
            moveSourceFacility  = new List<Zentenix.DrawnBuilding>();
            pathTmpList         = new List<GridPoint>();

            // Top mode hides the three markers and disables drag/zoom. It does not touch
            // afterMovePath or afterRemovePath, which do not exist until further down.
            Mode = TownDrawModeType.Top;

            //============================//
            // 初期描画処理               //
            //============================//
            InitializGrid();
            InitializBackground();

            gridMap = new BuildingGridMap();
            // The judger is given the grid map before FillGridMap populates it, so both share the
            // same instance.
            RoundPathJudger.SetMap(gridMap);
            FillGridMap();

            gimmickGridMap = new BuildingGridMap();

            InisializeMagnification();

            afterMovePath = AddChild(movePathPanel, movePath);
            afterMovePath.name = "afterMovePath";
            afterRemovePath = AddChild(movePathPanel, removePath);
            afterRemovePath.name = "afterRemovePath";

            isPutTerrain = false;

            // Viewers get a lower zoom minimum (Start later multiplies it by the default
            // orthographic size) and go straight to Normal, which by now can safely reach
            // afterMovePath. Other clients post a StartMoving cue with false unless an event
            // player or excite match worker is present.
            if (clientType == HomeTownClientType.Viewer)
            {
                gameCamera.GetComponent<UIZoomControl>().min = 0.7f;
                Mode = TownDrawModeType.Normal;
            }
            else if (SceneManager.FindWorker<EventPlayerSceneWorker>() == null && SceneManager.FindWorker<ExciteMatchSceneWorker>() == null)
            {
                PostCue(new TownDrawCue(Cue.Category.UI, TownDrawCue.Id.StartMoving).With(false));
            }

            // Cues on these three streams reach this worker until OnDestroy calls
            // RemoveCueReceiver.
            AddCueReceiver(Cue.Stream.HomeTown, this);
            AddCueReceiver(Cue.Stream.TownDraw, this);
            AddCueReceiver(Cue.Stream.HomeTownUI, this);

            GimmickPrefabTable = new Dictionary<GimmickPattern, GameObject>();

            // Builds the road prefab data from the bundled PathAll prefab; setAssetBundle repeats
            // this when a new prefab arrives.
            AnalyzePathPrefab(Prefabs.PathAll);

            GridStartEndPos = new List<GridPoint>();

            // Both the worker object and its root survive scene loads, so the town persists until
            // this object is explicitly destroyed.
            DontDestroyOnLoad(this.gameObject);
            DontDestroyOnLoad(this.Root.gameObject);

            editPathIcon.ChangeActive(false);
            // The coroutine is started here and not awaited; Start later wires the camera and
            // shaders into FlightObjectManager.
            StartCoroutine(FlightObjectManager.LoadFlightObject());
        }

        IEnumerator Start()
        {
            // Setup waits frame by frame until AtlasManager finishes loading, so everything below
            // runs after atlases are ready.
            while (AtlasManager.IsLoading) { yield return null; }

            Basic.AllowInput = true;

            FixedAspectRate fixedAspector = gameCamera.GetComponent<FixedAspectRate>();
            UIZoomControl uiZoomContorll = gameCamera.GetComponent<UIZoomControl>();
            // The aspect component is enabled just long enough to refresh its screen rate and then
            // disabled again. Only its defaultOrthographicSize and aspect values are used
            // afterwards.
            if (fixedAspector != null &&  uiZoomContorll != null)
            {
                if (!fixedAspector.enabled)
                {
                    fixedAspector.enabled = true;
                }

                fixedAspector.UpdateScreenRate();

                // Zoom limits are stored relative to the default size and converted here to
                // absolute orthographic sizes. For example, a viewer min of 0.7 with a default
                // size of 1.2 becomes 0.84.
                uiZoomContorll.min *= fixedAspector.defaultOrthographicSize;
                uiZoomContorll.max *= fixedAspector.defaultOrthographicSize;

                fixedAspector.enabled = false;
            }

            // An existing view camera is kept; this camera is used only when none has been set.
            if (FlightObjectManager.viewCamera == null)
            {
                FlightObjectManager.viewCamera = gameCamera;
            }

            if (flightManager != null)
            {
                flightManager.SetShaders(DefaultShader, GrayScaleShader);
            }

            openTask = false;

            // The drag collider is enabled only after setup finishes, so input cannot reach
            // OnPressing earlier.
            if (dragger.GetComponent<BoxCollider>() != null)
            {
                dragger.GetComponent<BoxCollider>().enabled = true;
            }
        }

        private void Update()
        {
            // Only the placement and road modes move anything each frame; Normal,
            // SelectedBuilding, DisplayPopup and RemovePathWait fall through with no marker
            // update.
            switch (mode)
            {
                default:
                case TownDrawModeType.Normal:
                    break;

                case TownDrawModeType.CreateBuilding:
                case TownDrawModeType.MoveFacility:
                    UpdateMoveObject(moveBuilding, Group.Facilities);
                    break;

                case TownDrawModeType.CreatePath:
                    // Once a road drag has started, the start marker stays visible and the end
                    // marker follows the pointer; before that, the start marker itself follows the
                    // pointer.
                    if (isPathCreating)
                    {
                        movePath.SetActive(true);
                        UpdateMoveObject(afterMovePath, movePathPanel);
                    }
                    else
                    {
                        UpdateMoveObject(movePath, movePathPanel);
                    }
                    break;

                case TownDrawModeType.SelectedBuilding:
                case TownDrawModeType.DisplayPopup:
                    break;

                case TownDrawModeType.RemovePath:
                    if (isPathRemoving)
                    {
                        removePath.SetActive(true);
                        UpdateMoveObject(afterRemovePath, movePathPanel);
                    }
                    else
                    {
                        UpdateMoveObject(removePath, movePathPanel);
                    }
                    break;

                // Moves the end marker of whichever edit is active: the road-creation end while
                // isPathCreating is true, otherwise the removal end.
                case TownDrawModeType.EditPathWait:
                    var isOnMoving  = true;
                    var targetPath  = isPathCreating ? afterMovePath : afterRemovePath;

                    // On Android and iPhone the marker is hidden but still repositioned, so its
                    // grid position stays current without a hover display.
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        // Android と IPhone では MouseOn を実行しないようにする
                        isOnMoving = false;
                    }

                    targetPath.SetActive(isOnMoving);
                    UpdateMoveObject(targetPath, movePathPanel);
                    break;

                case TownDrawModeType.RemovePathWait:
                    break;

            }

            ChangeFacilityIconScale();

            // Clamps against the stored map bounds every frame, after any camera movement done
            // earlier in this frame.
            FixBoundsArea(mapStartX, mapStartY, mapEndX, mapEndY);

            // Snaps the grid lines to whole-cell steps under the camera. For example, camera (150,
            // 100) gives (int)(150/64)*64 = 128 and (int)(100/42)*42 = 84. Because the cast
            // truncates toward zero, x = -150 gives -128.
            if (Group.GridLines) Group.GridLines.transform.localPosition = new Vector3((int)(gameCamera.transform.localPosition.x / GridWidth) * GridWidth, (int)(gameCamera.transform.localPosition.y / GridHeight) * GridHeight, Group.GridLines.transform.localPosition.z);


            FixedAspectRate fixedAspector = gameCamera.GetComponent<FixedAspectRate>();
            if(fixedAspector)
            {
                flightManager.UpdateViewRange(gameCamera.transform.localPosition, (fixedAspector.aspect.x * gameCamera.orthographicSize), (fixedAspector.aspect.y * gameCamera.orthographicSize));

                float screenWidth;
                float screenHeight;

                // Estimates the visible area in pixels from the zoom. With Screen.height 720,
                // default size 1 and orthographic size 1.5: height = 720*0 + 720*1.5 = 1080. At a
                // 16:9 aspect, width = 1080 / (9/16) = 1920. Both are then widened by 1.25 and
                // never fall below the real screen size.
                screenHeight = Screen.height * (1.0f - fixedAspector.defaultOrthographicSize) + (Screen.height * gameCamera.orthographicSize);
                screenWidth = screenHeight / (fixedAspector.aspect.y / fixedAspector.aspect.x);

                screenHeight *= 1.25f;
                screenWidth *= 1.25f;

                if (screenWidth < Screen.width)
                {
                    screenWidth = Screen.width;
                }
                if (screenHeight < Screen.height)
                {
                    screenHeight = Screen.height;
                }

                // Both culling passes use the same widened rectangle around the camera position.
                ChangeActiveFacility(gameCamera.transform.localPosition, screenWidth, screenHeight);
                ChangeActiveGimmick(gameCamera.transform.localPosition, screenWidth, screenHeight);
            }

            // The training camp icon is destroyed once the model flag is off. Nulling the field
            // keeps this from running again on later frames.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCamp == false && trainingCampIcon != null)
            {
                Destroy(trainingCampIcon.gameObject);
                trainingCampIcon = null;
            }
        }

        /// <summary>
        /// Hides a building only when all four probe points around its footprint fall outside the
        /// view rectangle, and calls SetActive only when the state actually changes. The probes lie
        /// one cell beyond the left, right and bottom edges and one cell above the top. For
        /// example, a 2x2 building at (0, 0) probes (-64, 46.2), (70.4, 126), (192, 46.2) and
        /// (70.4, -42).
        /// </summary>
        public void ChangeActiveFacility(Vector3 camPos, float width, float height)
        {
            foreach (DrawnBuilding drawBuilding in buildingList)
            {
                Vector3 targetPos = drawBuilding.transform.localPosition;

                Vector3 leftPos     = new Vector3(targetPos.x - GridWidth, targetPos.y + (drawBuilding.height * 0.55f * GridHeight));
                Vector3 topPos      = new Vector3(targetPos.x + (drawBuilding.width * 0.55f * GridWidth), targetPos.y + (drawBuilding.height * GridHeight) + GridHeight);
                Vector3 rightPos    = new Vector3(targetPos.x + (drawBuilding.width * GridWidth) + GridWidth, targetPos.y + (drawBuilding.height * 0.55f * GridHeight));
                Vector3 bottomPos   = new Vector3(targetPos.x + (drawBuilding.width * 0.55f * GridWidth), targetPos.y - GridHeight);

                bool isScreenOutLeft    = IsScreenOut(camPos, leftPos, width, height);
                bool isScreenOutTop     = IsScreenOut(camPos, topPos, width, height);
                bool isScreenOutRight   = IsScreenOut(camPos, rightPos, width, height);
                bool isScreenOutBottom  = IsScreenOut(camPos, bottomPos, width, height);

                bool isScreenOutAll = (isScreenOutLeft && isScreenOutTop && isScreenOutRight && isScreenOutBottom);

                if (drawBuilding.gameObject.activeSelf != !isScreenOutAll)
                {
                    NGUITools.SetActive(drawBuilding.gameObject, !isScreenOutAll);
                }
            }
        }

        /// <summary>
        /// Culls the entries of pathList with four probes around a single road cell, using the same
        /// all-four-outside rule and change-only SetActive as the building pass.
        /// </summary>
        private void ChangeActiveGimmick(Vector3 camPos, float screenWidth, float screenHeight)
        {
            foreach(GameObject path in pathList)
            {
                Vector3 targetPos = path.transform.localPosition;

                Vector3 leftPos     = new Vector3(targetPos.x - (GridWidth * 0.65f), targetPos.y + (GridHeight * 0.5f));
                Vector3 topPos      = new Vector3(targetPos.x,                       targetPos.y + (GridHeight * 1.25f));
                Vector3 rightPos    = new Vector3(targetPos.x + (GridWidth * 0.65f), targetPos.y + (GridHeight * 0.5f));
                Vector3 bottomPos   = new Vector3(targetPos.x,                       targetPos.y * 1.25f);

                bool isScreenOutLeft    = IsScreenOut(camPos, leftPos, screenWidth, screenHeight);
                bool isScreenOutTop     = IsScreenOut(camPos, topPos, screenWidth, screenHeight);
                bool isScreenOutRight   = IsScreenOut(camPos, rightPos, screenWidth, screenHeight);
                bool isScreenOutBottom  = IsScreenOut(camPos, bottomPos, screenWidth, screenHeight);

                bool isScreenOutAll     = (isScreenOutLeft && isScreenOutTop && isScreenOutRight && isScreenOutBottom);

                if (path.gameObject.activeSelf != !isScreenOutAll)
                {
                    NGUITools.SetActive(path.gameObject, !isScreenOutAll);
                }
            }

        }

        /// <summary>
        /// The rectangle extends 0.55 of the given width and height on each side of the camera, 10%
        /// larger than an exact half-extent. For example, with camera x 0 and width 1000, x values
        /// outside -550..550 count as off screen.
        /// </summary>
        private bool IsScreenOut(Vector3 camPos, Vector3 targetPos, float width, float height)
        {
            double screenLeft   = camPos.x + width  * -0.55;
            double screenRight  = camPos.x + width  *  0.55;
            double screenTop    = camPos.y + height *  0.55;
            double screenBottom = camPos.y + height * -0.55;

            if (targetPos.x < screenLeft)
            {
                return true;
            }
            if (targetPos.x > screenRight)
            {
                return true;
            }

            if (targetPos.y > screenTop)
            {
                return true;
            }
            if (targetPos.y < screenBottom)
            {
                return true;
            }

            return false;
        }

        public override void OnDestroy()
        {
            // The facility prefab cache is cleared first, and only if the singleton still exists.
            if (MonoBehaviourSingleton<FacilityPrefabManager>.Instance)
            {
                MonoBehaviourSingleton<FacilityPrefabManager>.Instance.ClearAllCache();
            }

            base.OnDestroy();

            // Stops cue delivery to this worker before its references are nulled below.
            RemoveCueReceiver(this);

            SetObjectNull();
        }

        /// <summary>
        /// Drops prefab and scene references and empties the road, gimmick, depth and grid
        /// collections. It relies on Awake having created every collection it clears.
        /// </summary>
        private void SetObjectNull()
        {
            buildingPrefabManager           = null;
            Prefabs.Grid                    = null;
            Prefabs.Building                = null;
            Prefabs.Path                    = null;
            Prefabs.Highlight               = null;
            Prefabs.BuildingEdge            = null;
            Prefabs.ViewerTexture           = null;
            Prefabs.Grid                    = null;
            Prefabs.Background              = null;
            Prefabs.OutBackground           = null;
            Prefabs.BuildIcon               = null;
            Prefabs.PathAll                 = null;
            Prefabs.UnderConstruction.LeftTop   = null;
            Prefabs.UnderConstruction.Top       = null;
            Prefabs.UnderConstruction.RightTop  = null;
            Prefabs.UnderConstruction.Left      = null;
            Prefabs.UnderConstruction.Center    = null;
            Prefabs.UnderConstruction.Right     = null;
            Prefabs.UnderConstruction.LeftBottom= null;
            Prefabs.UnderConstruction.Bottom    = null;
            Prefabs.UnderConstruction.RightBottom=null;
            Prefabs.Signal.LookUp           = null;
            Prefabs.Signal.LookDown         = null;
            Prefabs.Signal.LookLeft         = null;
            Prefabs.Signal.LookRight        = null;
            Prefabs.MedialStrip.Horizontal  = null;
            Prefabs.MedialStrip.Vertical    = null;
            Prefabs.Gimmick                 = null;
            Prefabs                         = null;
            InformationIcon                 = null;
			// Releases the judger that Awake bound to gridMap.
			RoundPathJudger.Dispose();
            DrawnPath.Atlas                 = null;
			GimmickPrefabTable.Clear();
			GimmickPrefabTable              = null;
            trainingCampIcon                = null;
            Group.Cars                      = null;
            pathList.Clear();
            pathTmpList.Clear();
            depthList.Clear();
            sortedDepthList.Clear();
            gimmickList.Clear();
            gridMap.Clear();
            gimmickGridMap.Clear();
        }

        public TownDrawModeType Mode {
            get {
                return mode;
            }

            set {

                mode = value;
                // Every branch decides which of the markers are visible, whether camera drag/zoom
                // is enabled, and usually closes movingPhase. Whatever the previous mode left
                // active is overwritten only where a branch sets it explicitly.
                switch (mode) {
                // 何も操作していない状態。
                case TownDrawModeType.Normal:

                    // Returning to Normal cancels any road drag in progress, hides every marker
                    // including the drag-end markers, and destroys the temporary moving prefab.
                    isPathCreating = false;
                    isPathRemoving = false;
                    
                    moveBuilding.SetActive(false);
                    movePath.SetActive(false);
                    removePath.SetActive(false);
                    NGUITools.SetActive (afterMovePath, false);
                    NGUITools.SetActive (afterRemovePath, false);

                    movingPhase = MovingPhase.Close;

                    if (currentMovingPrefab)
                    {
                        Destroy(currentMovingPrefab);
                    }
                    currentMovingPrefab = null;

                    // Drag/zoom comes back only when no task is open.
                    if (!openTask)
                    {
                        ChangeEnableDragZoom(true);
                    }
                    break;

                // 建物を移動中
                case TownDrawModeType.CreateBuilding:
                // The building marker is shown and drag/zoom disabled, so pointer movement places
                // the building instead of panning the camera. movingPhase is left unchanged here.
                case TownDrawModeType.MoveFacility:
                    moveBuilding.SetActive(true);
                    movePath.SetActive(false);
                    removePath.SetActive(false);

                    ChangeEnableDragZoom(false);
                    break;

                // 道確定モード
                case TownDrawModeType.CreatePath:
                    moveBuilding.SetActive(false);
                    removePath.SetActive(false);

                    var isActive = true;

                    // On Android and iPhone the road marker starts hidden; Update shows the start
                    // marker once isPathCreating becomes true.
                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        // Android と IPhone では非表示にする
                        isActive = false;
                    }

                    movePath.SetActive(isActive);
                    // Grid lines are turned on for road placement; nothing in this setter turns
                    // them off.
                    Group.GridLines.SetActive(true);

                    movingPhase = MovingPhase.Close;

                    if (currentMovingPrefab)
                    {
                        Destroy(currentMovingPrefab);
                    }
                    ChangeEnableDragZoom(true);

                    currentMovingPrefab = null;
                    break;

                // 施設ID取得通信前
                case TownDrawModeType.DisplayPopup:
                    // Everything is hidden and drag/zoom disabled while the popup is up.
                    moveBuilding.SetActive(false);
                    movePath.SetActive(false);
                    removePath.SetActive(false);

                    ChangeEnableDragZoom(false);

                    movingPhase = MovingPhase.Close;
                    break;

                // 施設選択モードで、移動する建物を選んだ
                case TownDrawModeType.CreateBuildingWait:
                    // The building marker stays visible but the camera can be dragged again;
                    // movingPhase is not changed.
                    moveBuilding.SetActive(true);
                    movePath.SetActive(false);
                    removePath.SetActive(false);
                    ChangeEnableDragZoom(true);
                    break;

                // 施設選択モードで、選択肢を表示させた
                case TownDrawModeType.SelectedBuilding:
                    moveBuilding.SetActive(false);
                    movePath.SetActive(false);
                    removePath.SetActive(false);
                    movingPhase = MovingPhase.Close;
                    break;
                //道削除モード
                case TownDrawModeType.RemovePath:
                    // Mirrors CreatePath for removal: mobile starts with the removal marker
                    // hidden, the temporary moving prefab is destroyed, and drag/zoom is enabled.
                    moveBuilding.SetActive(false);
                    movePath.SetActive(false);

                    isActive = true;

                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        // Android と IPhone では非表示にする
                        isActive = false;
                    }

                    removePath.SetActive(isActive);

                    movingPhase = MovingPhase.Close;

                    if (currentMovingPrefab)
                    {
                        Destroy(currentMovingPrefab);
                    }
                    currentMovingPrefab = null;
                    ChangeEnableDragZoom(true);
                    break;

                case TownDrawModeType.Top:
                    moveBuilding.SetActive(false);
                    movePath.SetActive(false);
                    removePath.SetActive(false);

                    movingPhase = MovingPhase.Close;

                    ChangeEnableDragZoom(false);
                    break;

                // Only the building marker is hidden; the road markers keep their state so Update
                // can keep moving the pending end.
                case TownDrawModeType.EditPathWait:
                    moveBuilding.SetActive(false);
                    ChangeEnableDragZoom(true);
                    movingPhase = MovingPhase.Close;
                    break;
                // No marker visibility changes here; only drag/zoom and movingPhase are reset.
                case TownDrawModeType.RemovePathWait:
                    ChangeEnableDragZoom(true);
                    movingPhase = MovingPhase.Close;
                    break;
                }
            }
        }

        /// <summary>建物、アイコンのサイズ変更</summary>
        void ChangeFacilityIconScale()
        {

            // Icon scale follows the zoom but is clamped to 1..2. For example, orthographic size
            // 0.7 gives 1.0, 1.5 stays 1.5, and 3.0 gives 2.0.
            float cameraSize = gameCamera.orthographicSize;

            if (cameraSize <= 1.0f)
            {
                cameraSize = 1.0f;
            }

            if (cameraSize > 2.0f)
            {
                cameraSize = 2.0f;
            }
            
            //完成してる施設
            List<DrawnBuilding> builtSet = new List<DrawnBuilding>(this.buildingList);
            // Buildings in New or BuildConfWait status keep their icon scale; among the rest,
            // those without an icon object are skipped.
            foreach (var building in builtSet.FindAll(x => ((x.status != BuildStatus.New) && (x.status != BuildStatus.BuildConfWait))))
            {
                if (building.iconObject == null)
                {
                    continue;
                }

                building.iconObject.transform.localScale = new Vector3(cameraSize, cameraSize, cameraSize);
            }

            //情報アイコン
            foreach (Transform iconObj in InfoIconParent.transform)
            {
                // Icons under these three parents are all scaled the same way, whatever their
                // content.
                iconObj.localScale = new Vector3(cameraSize, cameraSize, cameraSize);
            }

            //相性効果アイコン
            foreach (Transform iconObj in CompatibilityIconParent.transform)
            {
                iconObj.localScale = new Vector3(cameraSize, cameraSize, cameraSize);
            }

            foreach (Transform iconObj in BuildedIconParent.transform)
            {
                iconObj.localScale = new Vector3(cameraSize, cameraSize, cameraSize);
            }
            
            editPathIcon.ChangeScale(new Vector3(cameraSize, cameraSize, cameraSize));
        }
        
        /// <summary>
        /// 建物や道など移動系の物を動かす時の計算処理。
        /// マップの計算とも兼ねる
        /// </summary>
        void UpdateMoveObject(GameObject go, GameObject target)
        {
            
            // Edge auto-scroll runs only while a building is being placed and movingPhase is not
            // Start.
            if ((Mode == TownDrawModeType.CreateBuilding && movingPhase != MovingPhase.Start) ||
                (Mode == TownDrawModeType.MoveFacility && movingPhase != MovingPhase.Start))
            {
                AutoScrollEdge();
            }

            // The pointer is converted into the local space of the marker's parent before it is
            // mapped to a grid cell.
            var mouse = GetWorldMousePoint(target);

            // マウスがあったグリッド。左下原点。
            GridPoint point = WorldToGridPoint(mouse);

            // When the pointer has not left the cell, building placement returns at once. During a
            // road drag, work continues only while the cell is the same distance from the marker's
            // grid position on both axes (for example dx 2, dy -2); otherwise it returns.
            if (currentGridPoint.x == point.x && currentGridPoint.y == point.y)
            {
                if (Mode == TownDrawModeType.CreateBuilding || Mode == TownDrawModeType.MoveFacility)
                {
                    return;
                }
                if (isPathCreating && Mathf.Abs(currentGridPoint.x - movePath.GetComponent<DrawnPath>().position.x) != Mathf.Abs(currentGridPoint.y - movePath.GetComponent<DrawnPath>().position.y))
                {
                    return;
                }
                if (isPathRemoving && Mathf.Abs(currentGridPoint.x - removePath.GetComponent<DrawnPath>().position.x) != Mathf.Abs(currentGridPoint.y - removePath.GetComponent<DrawnPath>().position.y))
                {
                    return;
                }
                // When no road is being created, the remaining highlights are cleared, except in
                // EditPathWait where they must stay.
                if (!isPathCreating && highlightPath.Count != 0 && Mode != TownDrawModeType.EditPathWait)
                {
                    ClearHighlightPath();
                }
            }

            // In the Start phase the marker is frozen: neither the stored cell nor its position is
            // updated.
            if (movingPhase != MovingPhase.Start)
            {
                currentGridPoint.x = point.x;
                currentGridPoint.y = point.y;

                var drawn = go.GetComponent<DrawnObject>();

                // The marker's anchor cell is the pointer cell offset by half its size. For
                // example, a 2x2 object at cell (5, 7) is placed at (6, 8).
                GridPoint targetPos = new GridPoint(point.x + drawn.width / 2, point.y + drawn.height / 2);

                go.transform.localPosition = GridToWorldPoint(targetPos);

                if (Mode == TownDrawModeType.CreateBuilding || Mode == TownDrawModeType.MoveFacility)
                {
                    if (!isPutTerrain)
                    {
                        Color edgeColor;

                        // A true result from this check marks the cell as blocked: the edge takes
                        // the disabled colour and IsBuildOk becomes false.
                        if (CheckEnabledCreateFast(DrawnObjectType.Building, GetWorldMousePoint(Group.Facilities), moveBuilding))
                        {
                            edgeColor = Colors.BuildingEdgeDisable;

                            fillColorMaterial.color = edgeColor;
                            IsBuildOk = false;
                        }
                        else
                        {
                            edgeColor = Colors.BuildingEdgeEnable;

                            fillColorMaterial.color = edgeColor;
                            IsBuildOk = true;
                        }

                        var tmpObj = moveBuilding.transform.FindChild("縁取り入れ物");
                        // FillEdgeColor remembers the last colour applied, so ChangeFillColor runs
                        // only when the colour flips. Because it starts as Color.clear, the first
                        // real colour is always applied.
                        if (FillEdgeColor != edgeColor)
                        {
                            FillEdgeColor = edgeColor;
                            ChangeFillColor(tmpObj, edgeColor);
                        }

                        // Compatibility highlighting is recomputed for each new cell against
                        // gridMap, using selectedBuilding's item id; viewer clients skip it.
                        if (clientType != HomeTownClientType.Viewer)
                        {
                            FillCompabilityFacilities(CalculateCompatibilityFacilities(drawn, selectedBuilding.itemId, gridMap));
                        }
                    }
                }
            }
        }

        //ルートリストを与えられた時に道判定用グリッド情報を更新し、使われてる道のスプライトを更新する．
        public void UpdateRoundPath(List<GameObject> ulist)
        {
            // setList collects each given road plus its neighbours from RoundPathJudger, without
            // duplicates; resultList also gains the extra roads returned by the multi-lane pass.
            var setList = new HashSet<DrawnPath>();
            var resultList = new HashSet<DrawnPath>();
            
            foreach (var pathObj in ulist)
            {
                var path = pathObj.GetComponent<DrawnPath>();
                setList.Add(path);
                var surroundings = RoundPathJudger.GetRoundPathList(path);
                foreach (var item in surroundings)
                {
                    setList.Add(item.GetComponent<DrawnPath>());
                }
            }

            // The three passes run one after another over the whole set, so each later pass sees
            // every road already processed by the earlier ones. The order is pattern update, then
            // disable, then multi-lane.
            foreach (var path in setList)
            {
                path.UpdatePathPattern();
            }
            foreach (var path in setList)
            {
                path.DisableRoundPath();
            }
            foreach (var path in setList)
            {
                var isLanedPath = path.UpdateMultiLanePattern();
                resultList.Add(path);
                // A null result adds nothing beyond the road itself.
                if (isLanedPath != null)
                {
                    resultList.UnionWith(isLanedPath);
                }
            }

            // Sprites and gimmicks are refreshed only after all pattern work is done.
            foreach (var path in resultList)
            {
                path.UpdatePathSprite();
                UpdatePathGimmick(path);
            }

            // The flag is reset and depths re-sorted at most once per call, however many roads
            // changed. An empty list changes no road but can still trigger the depth update.
            if (isUpdatedGimmick)
            {
                isUpdatedGimmick = false;
                UpdateDepth();
            }
        }

        /// <summary>
        /// Rebuilds patterns for the whole current road list.
        /// </summary>
        public void UpdateRoundPath()
        {
            UpdateRoundPath(pathList);
        }

        public void setAssetBundle(GameObject obj)
        {
            // Replacing the road prefab is followed by re-analysis, so lookups use the new prefab
            // from then on.
            Prefabs.PathAll = obj;
            AnalyzePathPrefab(Prefabs.PathAll);
        }
    }
}
