/*
 * Drives the town viewer's NGUI interface on top of a TownDrawSceneWorker. Menu buttons fill a
 * scrollable file list from a Buildings subfolder. Choosing an entry loads an asset bundle or
 * image into an HTViewerObjectData and switches the draw scene into a placing mode; click, press
 * and release events from the draw scene then place buildings, paths and under-construction areas.
 * Each placed item is recorded in an HTViewerConfiguration as an ObjectInfo whose ID lies in a
 * block of objectIDRange numbers per object type, and SetObjectData reads that block back to
 * decide how to rebuild an item. selectedDirectory, selectedPathType, selectedSpriteName,
 * pathTypeName, data and objectInfo carry the current selection from the list callbacks to the
 * placement events, so a list entry must be chosen before the draw scene is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

//GrobalSceneの子にセットしておけば勝手に作ってくれます
namespace Zentenix
{
	/// <summary>
	/// Keeps the draw scene in drawScene, assigned in OnAddedWorker and again in Start; every
	/// handler below dereferences it without a null check.
	/// </summary>
	public class HTViewerSceneWorker : SceneWorker
	{
		/// <summary>
		/// Root of the on-screen UI: it is toggled against UIOffPanel, it parents the
		/// under-construction panel, and its UIPanel height offsets the right-click balloon.
		/// </summary>
		public GameObject uipanel;
		public GameObject objectListSprite;
		public GameObject objectListGrid;
		public GameObject listLabelPrefab;
		public GameObject listScroll;//listscroll
		public GameObject detailListScroll;//デテールリストスクロール
		public GameObject debugPanel;
		public GameObject UIOffPanel;
		public GameObject savePutObjectInformationWindow;//保存時UIウィンドウ
		public GameObject BtnTurnGroup;
		public GameObject putFacilityPatternButton;//右クリック設置モード切り替えボタン
		public GameObject putFacilityBalloon;
		public GameObject autoScrollButton;//自動スクロールオンオフ切り替えボタン
		public GameObject listDetailScrollSprite;//リストスクロールタイル
		public GameObject objectListDetailGrid;
		public GameObject terrainPrefab;
		public GameObject texturePrefab;
		public GameObject UnderConstructionPanelPrefab;

		/// <summary>
		/// Filled with QualitySettings.names in order, so each item's index is also its quality
		/// level.
		/// </summary>
		public UIPopupList QualityPopup;
		public UILabel QualityPopupLabel;

		/// <summary>
		/// Sets what a right click does: PatternA resets through ClearMode, PatternB rotates the
		/// object being placed, and PatternC opens putFacilityBalloon.
		/// </summary>
		enum PutFacilityPattern
		{
			PatternA,
			PatternB,
			PatternC,
		}

		TownDrawSceneWorker drawScene;
		/// <summary>
		/// File names shown in the object list, rebuilt on each LoadAndShowFileList; .json entries
		/// are stored without their extension.
		/// </summary>
		List<string> fileList;
		/// <summary>
		/// Divisor for the putCar argument: the path count divided by this with integer division,
		/// so 35 paths at 10 pass 3.
		/// </summary>
		public int putCarRate = 10;

		/// <summary>
		/// Set by OnClickUIButton before the list is built; it picks each entry's click handler and
		/// prefixes the path loaded on selection.
		/// </summary>
		private string selectedDirectory;
		/// <summary>
		/// Road bundle file name chosen in OnselectPathType; Release events record new path pieces
		/// under "ro/" plus this name.
		/// </summary>
		private string pathTypeName;//道の大枠名
		/// <summary>
		/// Starts as PatternA, the enum's default value.
		/// </summary>
		private PutFacilityPattern putFacilityPattern;
		/// <summary>
		/// PlayerPrefs key under which the chosen quality name is stored.
		/// </summary>
		private string PrefKeyQuality = "HTViewer_Quality";
		/// <summary>
		/// Records the ObjectInfo of every placed item; getObjectPatternID and GetUnusedID search
		/// it for IDs.
		/// </summary>
		private HTViewerConfiguration configuration;
		/// <summary>
		/// ObjectInfo prepared for the next placement; a Click in CreateBuilding mode appends this
		/// same instance on every successful placement.
		/// </summary>
		private HTViewerConfiguration.ObjectInfo objectInfo;//現品がセットされている設置物

		//設置物を設置するのに必要
		private string selectedPathType;//道のタイプ名（例：ro0000） 
		private string selectedSpriteName;//道のスプライト名
		/// <summary>
		/// Size, prefab or texture, and type of the object being placed, handed to the draw scene.
		/// </summary>
		private HTViewerObjectData data;
		private UnderConstructionPanel underConstructionPanel;

		/// <summary>
		/// Maps each listed road bundle file name to a fixed index.
		/// </summary>
		private static Dictionary<string,int> PathDictionary = new Dictionary<string,int>()
		{
			{"ro0000.unity3d",0},
			{"ro0001.unity3d",1},
			{"ro0002.unity3d",2},
			{"ro0003.unity3d",3},
			{"ro0004.unity3d",4},
			{"ro0005.unity3d",5},
		};


		/// <summary>
		/// Together with putScrollFlag this gives three edge-scroll states. Both true scrolls only
		/// while placing, autoScrollFlag alone scrolls always, and both false never scrolls.
		/// </summary>
		private bool autoScrollFlag = true;//dragし終わったときにスクロールするか
		private bool putScrollFlag = true;//カーソルを端に持っていったときにスクロールするかどうかのフラグ
		/// <summary>
		/// Width of each type's ID block: FacilityFromSprite starts at 10,000,000,
		/// FacilityFromTexture at 20,000,000, Road at 30,000,000, Signal at 40,000,000 and
		/// UnderConstruction at 50,000,000.
		/// </summary>
		private int objectIDRange = 10000000;	//idのレンジ

		/// <summary>
		/// Maps each listed name to a fixed index.
		/// </summary>
		private static Dictionary<string, int> SignalDictionary = new Dictionary<string, int>()
		{
			{"sg0000_000", 0 },	
			{"sg0001_000", 1 },
			{"_SignalCommon_Cross00", 2 },
			{"_SignalCommon_Stop01", 3 },	
		};

		/// <summary>
		/// Adds the TownDraw scene if no TownDrawSceneWorker exists yet, hides the list, balloon
		/// and save panels, and marks the draw scene's client type as Viewer. It also restores the
		/// saved quality level. The configuration made here starts empty, so ID allocation begins
		/// at the first number of each block.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			if (!SceneManager.FindWorker<TownDrawSceneWorker>())
			{
				SceneManager.AddScene(ScenePattern.TownDraw);
			}

			// 初期化
			UIOffPanel.SetActive(false);
			objectListSprite.SetActive(false);
			putFacilityBalloon.SetActive(false);
			listDetailScrollSprite.SetActive(false);
			savePutObjectInformationWindow.SetActive(false);

			fileList = new List<string>();

			TownDrawSceneWorker.clientType = HomeTownClientType.Viewer;
			configuration = new HTViewerConfiguration();


			InitializeQualityAndPopup();
		}

		// Use this for initialization
		void Start()
		{
			// Start runs after every Awake, so the worker added in Awake can be found here.
			// Subscribing to townDrawEvent routes all of the draw scene's input through
			// TownDraw_CommonEvent.
			drawScene = SceneManager.FindWorker<TownDrawSceneWorker>();

			drawScene.townDrawEvent += TownDraw_CommonEvent;

			// Shows the label for the initial PatternA on the right-click button.
			ChangeRightClickTypeText();

			drawScene.ChangeEnableDragZoom(true);

			drawScene.CutOutMap(50, 50, 50, 50);
		}

		// Update is called once per frame
		void Update()
		{
			// UIOFFボタンが有効の時はUIの非表示・表示ボタン押下を押したときだけ実行する処理
			if (Input.GetKeyDown(KeyCode.U))
			{ 
				ChangeVisibleUI();
			}

			if (Input.GetKeyDown(KeyCode.D))
			{
				ChangeVisibleDebug();
			}

			if (Input.GetKeyDown(KeyCode.F1))
			{
				drawScene.showCarAndPath();
			}
			//リストスクロール表示物にはグリッドを使用
			//スクリーンのサイズによって、ボタンの数が可変するため
			objectListGrid.GetComponent<UIGrid>().Reposition();

			TownDrawModeType mode = drawScene.Mode;

			//自動スクロールを行わない
			if (!autoScrollFlag)
				return;

			//置く操作中にだけ行うかの判定
			if (putScrollFlag)
			{
				// With putScrollFlag set, edge scrolling happens only while placing a building or
				// a path; any other mode returns before AutoScrollEdge.
				if (mode != TownDrawModeType.CreateBuilding && mode != TownDrawModeType.CreatePath)
				{
					return;
				}
			}

			drawScene.AutoScrollEdge();
		}

		/// <summary>
		/// UIでの画面の初期化
		/// </summary>
		public void ClearMode()
		{
			// 初期化
			drawScene.Mode = TownDrawModeType.Normal;
			// Resets both lists to their top and hides every selection and placement helper. It
			// also clears any rotation applied to the object being placed and turns off terrain
			// placement, so the next selection starts from Normal mode.
			listScroll.GetComponent<UIScrollView>().ResetPosition();
			detailListScroll.GetComponent<UIScrollView>().ResetPosition();
			objectListSprite.SetActive(false);
			BtnTurnGroup.SetActive(false);
			putFacilityBalloon.SetActive(false);
			drawScene.ClearObjectTurnVertical();
			listDetailScrollSprite.SetActive(false);
			savePutObjectInformationWindow.SetActive(false);
			TownDrawSceneWorker.isPutTerrain = false;
		}

		/// <summary>
		/// Picks up the draw scene when it is added after this worker, as the AddScene call in
		/// Awake can do.
		/// </summary>
		public override void OnAddedWorker(SceneWorker addedWorker)
		{
			base.OnAddedWorker(addedWorker);

			if (addedWorker is TownDrawSceneWorker)
			{
				drawScene = (TownDrawSceneWorker)addedWorker;
			}
		}

		// ギミック一覧表示
		public void ShowGimmickList()
		{
			// 一旦リストをクリアする
			foreach(Transform t in objectListGrid.transform)
			{
				// Destroy takes effect at the end of the frame, so the old entries remain until
				// then; Update repositions the grid every frame.
				UnityEngine.Object.Destroy(t.gameObject);
			}

			objectListSprite.SetActive(true);

			// The gimmick list has a single entry. Clicking it lists the .unity3d files under
			// Buildings/gimmick/under_construction in the detail list, each wired to
			// OnCreateGimmick.
			GameObject obj = NGUITools.AddChild(objectListGrid, listLabelPrefab);
			obj.transform.localPosition = objectListGrid.transform.localPosition;
			obj.transform.localScale = objectListGrid.transform.localScale;
			obj.name = "Under Construction";
			UIButton btn = obj.GetComponent<UIButton>();

			btn.onClick.Add(new EventDelegate(delegate()
			{
				// 工事中リストパス
				string gimmickPath = "Buildings/gimmick/under_construction";
				List<string> gimmickList = AssetManager.Instance.GetFileListFromApplicationData(gimmickPath);

				// AssetBundle（".unity3d"）だけに絞る
				List<string> detailList = gimmickList.Where(filename => Regex.Matches(filename, @"\.unity3d$").Count > 0).ToList();

				// リスト更新
				UpdateDetailList(detailList, new EventDelegate.Callback(OnCreateGimmick));
			}));

			// ラベルにファイル名表示
			UILabel label = obj.GetComponentInChildren<UILabel>();
			label.text = obj.name;

			listScroll.GetComponent<UIScrollView>().ResetPosition();
			objectListGrid.GetComponent<UIGrid>().Reposition();
		}

		public void OnCreateGimmick()
		{
			// Touch ID -2 is NGUI's right mouse button, so right clicks on an entry are ignored;
			// the other selection handlers make the same check.
			if (UICamera.currentTouchID == -2)
				return;

			// The gimmick name is copied into a local so the OK callback below still sees it,
			// because UIButton.current will then be the OK button.
			string name = UIButton.current.name;

			// 作成中の工事中メニューがあれば消す
			if (underConstructionPanel != null)
			{
				// Only one under-construction panel exists at a time; a new selection replaces the
				// open one.
				UnityEngine.Object.Destroy(underConstructionPanel.gameObject);
			}

			// 工事中メニュー表示
			GameObject panel = NGUITools.AddChild(uipanel, UnderConstructionPanelPrefab);
			panel.transform.localPosition = new Vector2(946f, -86f);
			underConstructionPanel = panel.GetComponent<UnderConstructionPanel>();

			EventDelegate.Add(underConstructionPanel.OkButton.onClick, delegate()
			{
				OnSetupUnderConstructionSetting(name);
			});
		}

		public void OnSetupUnderConstructionSetting(string name)
		{
			if (UICamera.currentTouchID == -2)
				return;

			// The slider values are read before the panel is destroyed and become the area width
			// and height passed to SetUnderConstructionData.
			int width = underConstructionPanel.SliderWidth.Value;
			int height = underConstructionPanel.SliderHeight.Value;

			// 工事中メニューを消す
			UnityEngine.Object.Destroy(underConstructionPanel.gameObject);

			listDetailScrollSprite.SetActive(false);
			objectListSprite.SetActive(false);

			// 工事中エリアにしてそこにギミックを発生
			SetUnderConstructionData(name, width, height);
		}

		/**
		 * 建物選択（ファイル名の[幅,高さ]からサイズを取得）
		 **/
		public void OnSelectBuilding()
		{
			if (UICamera.currentTouchID == -2)
				return;

			string name = UIButton.current.name;
			// The greedy match runs from the first '[' to the last ']', and exactly two digit
			// groups are required. "shop[2,3].png" gives "[2,3]", so width is 2 and height is 3; a
			// name without brackets, or with one or three numbers, does nothing.
			MatchCollection sizeMatches = Regex.Matches(name, @"\[.*\]");
			if (sizeMatches.Count > 0)
			{
				MatchCollection numberMatches = Regex.Matches(sizeMatches[0].Value, @"\d+");
				if (numberMatches.Count == 2)
				{
					int width = int.Parse(numberMatches[0].Value);
					int height = int.Parse(numberMatches[1].Value);
					// The file is addressed as the selected directory plus the name, for example
					// "HT/shop[2,3].png", relative to Buildings.
					SetBuildingData(selectedDirectory + "/" + name, width, height);
					objectListSprite.SetActive(false);
				}
			}
		}

		/**
		 * 地面の道選択
		 **/
		public void OnselectPathType()
		{
			if (UICamera.currentTouchID == -2)
				return;

			pathTypeName = UIButton.current.name;
			// Loads the road bundle from Buildings/ro and hands its main asset to the draw scene
			// as the path piece. Unload(false) then frees only the bundle's file data and leaves
			// the loaded prefab alive.
			AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + "ro" + "/" + pathTypeName);
			GameObject prefab = (GameObject)assetBundle.mainAsset;

			drawScene.setAssetBundle(prefab);
			assetBundle.Unload(false);


			// In CreatePath mode, the next Press starts a path and the next Release finishes it in
			// TownDraw_CommonEvent.
			drawScene.Mode = TownDrawModeType.CreatePath;

			objectListSprite.SetActive(false);

			listDetailScrollSprite.SetActive(false);
		}

		private void ShowPathDetailList()
		{
			if (UICamera.currentTouchID == -2)
				return;

			// Remembered for OnselectPathDetail, which builds the placement path "fl/" plus this
			// bundle name.
			selectedPathType = UIButton.current.name;


			//キャッシュにしないと、Assetを変えると、AtlasもSpriteも消える
			AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + "fl" + "/" + UIButton.current.name);
			GameObject prefab = (GameObject)assetBundle.mainAsset;
			// The bundle's main asset carries a UIAtlas, and its sprite names become the detail
			// list entries.
			var spriteNames = prefab.transform.GetComponent<UIAtlas>().GetListOfSprites();
			assetBundle.Unload(false);

			UpdateDetailList(spriteNames.ToArray(), new EventDelegate.Callback(OnselectPathDetail));
		}

		private void UpdateDetailList(IEnumerable<string> itemStrings, EventDelegate.Callback callback)
		{
			listDetailScrollSprite.SetActive(true);

			// Children are destroyed immediately and from the last index down, so the indices of
			// the remaining children do not shift and new entries are never mixed with old ones.
			for (int i = objectListDetailGrid.transform.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.DestroyImmediate(objectListDetailGrid.transform.GetChild(i).gameObject);
			}
			


			foreach (string item in itemStrings)
			{
				GameObject obj = NGUITools.AddChild(objectListDetailGrid, listLabelPrefab);
				obj.transform.parent = objectListDetailGrid.transform;
				obj.transform.localPosition = objectListDetailGrid.transform.localPosition;
				obj.transform.localScale = objectListDetailGrid.transform.localScale;
				UIButton btn = obj.GetComponent<UIButton>();
				obj.name = item;
				obj.transform.FindChild("Label").GetComponent<UILabel>().text = item;
				// Every entry shares one callback, which tells entries apart by
				// UIButton.current.name; that is why each entry is named after its item string.
				btn.onClick.Add(new EventDelegate(callback));
			}
			detailListScroll.GetComponent<UIScrollView>().ResetPosition();

			//リストスクロール表示物にはグリッドを使用
			//スクリーンのサイズによって、ボタンの数が可変するため
			objectListDetailGrid.GetComponent<UIGrid>().Reposition();
		}

		private void OnselectPathDetail()
		{
			if (UICamera.currentTouchID == -2)
				return;

			// The sprite name set here is read by SetBuildingData, which receives "fl/" plus the
			// bundle name at size 1×1 and so takes its terrain branch.
			selectedSpriteName = UIButton.current.name;

			//リストの表示を消す
			listDetailScrollSprite.SetActive(false);
			objectListSprite.SetActive(false);

			//道を設置できるセットをセット
			SetBuildingData("fl" + "/" + selectedPathType, 1, 1);
		}

		//地面・道以外の選択
		public void OnSelectOtherResource()
		{
			if (UICamera.currentTouchID == -2)
				return;

			string name = UIButton.current.name;
			// Only bundles are handled. From GR the main asset replaces the ground grid, and from
			// BG it replaces the background; both cases return to Normal mode.
			if (Regex.Matches(name, @"\.unity3d$").Count > 0)
			{
				AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + selectedDirectory + "/" + name);

				//地面と背景は今のところ後から置き換わるだけ
				if (selectedDirectory == "GR")
				{
					drawScene.Mode = TownDrawModeType.Normal;
					drawScene.UpdateGrid(assetBundle.mainAsset);
				}
				else if (selectedDirectory == "BG")
				{
					drawScene.Mode = TownDrawModeType.Normal;
					drawScene.UpdateBackground(assetBundle.mainAsset);
				}
		
				assetBundle.Unload(false);
				
			}
			//リストの非表示
			objectListSprite.SetActive(false);
		}

		/**
		 * 複数ディレクトリのファイルをリストに追加
		 **/
		public void LoadAndShowFileList(string path)
		{
			// Only .png, .unity3d and .json names are kept. A .json name loses its five-character
			// extension, so "town.json" is listed as "town"; any other file is skipped.
			fileList.Clear();

			// 共通のファイルも追加
			List<string> list = AssetManager.Instance.GetFileListFromApplicationData(path);
			foreach (string s in list)
			{
				if (Regex.Matches(s, @"\.png$").Count > 0)
				{
					fileList.Add(s);
				}
				else if (Regex.Matches(s, @"\.unity3d$").Count > 0)
				{
					fileList.Add(s);
				}
				else if (Regex.Matches(s, @"\.json$").Count > 0)
				{
					fileList.Add(s.Remove(s.Length - 5));
				}
			}
			
			// 一旦リストをクリアする
			foreach (Transform t in objectListGrid.transform)
			{
				UnityEngine.Object.Destroy(t.gameObject);
			}

			// リストを作成する
			foreach (string s in fileList)
			{
				GameObject obj = NGUITools.AddChild(objectListGrid, listLabelPrefab);
				obj.transform.localPosition = objectListGrid.transform.localPosition;
				obj.transform.localScale = objectListGrid.transform.localScale;
				UIButton btn = obj.GetComponent<UIButton>();
				obj.name = s;

				// Each entry's handler depends on selectedDirectory, so callers set it first; a
				// directory not listed here, such as GR or BG, falls back to
				// OnSelectOtherResource.
				switch (selectedDirectory)
				{
					case "HT":
					case "HT_LIFE":
					case "HT_ECONOMY":
					case "HT_AMUSEMENT":
					case "ST":
						btn.onClick.Add(new EventDelegate(OnSelectBuilding));
						break;
					case "gimmick":
						btn.onClick.Add(new EventDelegate(ShowGimmickList));
						break;
					case "Fl":
						btn.onClick.Add(new EventDelegate(ShowPathDetailList));
						break;
					case "Ro":
						btn.onClick.Add(new EventDelegate(OnselectPathType));
						break;
					case "Save_Data_Load":
					btn.onClick.Add(new EventDelegate(LaodSelectSaveData));
					break;
					default:
						btn.onClick.Add(new EventDelegate(OnSelectOtherResource));
						break;
				}
				
				// ラベルにファイル名表示
				UILabel label = obj.transform.FindChild("Label").GetComponent<UILabel>();
				// Lets a drag that starts on an entry scroll the whole list.
				obj.GetComponent<UIDragScrollView>().scrollView = listScroll.GetComponent<UIScrollView>();
				label.text = s;
			}
			
			objectListSprite.SetActive(true);
			
			//リストスクロールの初期化
			listScroll.GetComponent<UIScrollView>().ResetPosition();
			//リストスクロール表示物にはグリッドを使用
			//スクリーンのサイズによって、ボタンの数が可変するため
			objectListGrid.GetComponent<UIGrid>().Reposition();
		}

		// UI表示・非表示の切り替え
		public void ChangeVisibleUI()
		{
			// Each panel's active state is flipped, so two panels that start in opposite states
			// stay opposite.
			uipanel.SetActive(!uipanel.activeSelf);
			UIOffPanel.SetActive(!UIOffPanel.activeSelf);
		}
	
		/**
		 * 道編集開始 
		 */
		private void EditPath()
		{
			// Toggles path editing on the draw scene based on its IsPathCreating state.
			if (drawScene.IsPathCreating == false)
			{
				drawScene.StartEditPath();
			}
			else
			{
				drawScene.FinishEditPath();
			}
		}

		/**
		 * 建物・地面の設置準備 （道以外）
		 **/
		public void SetBuildingData(string name, int width, int height)
		{
			//建物をドラッグで設置
			//選ばれた建物が画像か、UnityEngine.Raster型のデータか判定して、ドラッグで設置
			if (Regex.Matches(name, @"\.png$").Count > 0)
			{
				// An image file becomes a texture-based facility. Its bytes are loaded through
				// AssetManager into a texture that LoadImage resizes to the image, Clamp keeps
				// edge pixels from wrapping, and the ID comes from the FacilityFromTexture block.
				data = new HTViewerObjectData();
				data.width = width;
				data.height = height;
				data.texture = new Texture2D(0, 0);
				data.texture.LoadImage(AssetManager.Instance.LoadFromApplicationData("Buildings/" + name));
				data.texture.wrapMode = TextureWrapMode.Clamp;
				data.type = HTViewerObjectType.FacilityFromTexture;
				
				BtnTurnGroup.SetActive(true);
				drawScene.Mode = TownDrawModeType.CreateBuilding;
				objectInfo = new HTViewerConfiguration.ObjectInfo();
				objectInfo.FilePath = name;
				objectInfo.Id = getObjectPatternID(objectInfo.FilePath, HTViewerObjectType.FacilityFromTexture);
				drawScene.SetMoveTargetData(data);
			}
			else if (Regex.Matches(name, @"\.unity3d$").Count > 0)
			{
				// A bundle is loaded from Buildings and unloaded with Unload(false) only after the
				// draw scene has received the prefab, so the prefab stays usable.
				AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + name);
				data = new HTViewerObjectData();
				data.width = width;
				data.height = height;
				data.prefab = assetBundle.mainAsset as GameObject;
				data.type = HTViewerObjectType.FacilityFromSprite;
				drawScene.Mode = TownDrawModeType.CreateBuilding;
				objectInfo = new HTViewerConfiguration.ObjectInfo();

				// A path containing "fl/" marks a terrain piece. terrainPrefab's UISprite takes
				// the bundle's atlas and the sprite chosen in the detail list, sized to that
				// sprite, and is placed as a Signal with isPutTerrain set until ClearMode resets
				// it.
				if (Regex.Matches(name, "fl/").Count > 0)
				{
					GameObject prefab = (GameObject)assetBundle.mainAsset;

					UISprite terrainSprite = terrainPrefab.transform.GetComponent<UISprite>();
					terrainSprite.atlas = prefab.transform.GetComponent<UIAtlas>();
					terrainSprite.spriteName = selectedSpriteName;
					terrainSprite.width = terrainSprite.atlas.GetSprite(selectedSpriteName).width;
					terrainSprite.height = terrainSprite.atlas.GetSprite(selectedSpriteName).height;
				 
					data.type = HTViewerObjectType.Signal;
					data.prefab = terrainPrefab;
					objectInfo.Id = getObjectPatternID(objectInfo.FilePath, HTViewerObjectType.Signal);
					objectInfo.FilePath = name;
					objectInfo.Pattern = terrainSprite.spriteName;
					TownDrawSceneWorker.isPutTerrain = true;
				}
				else
				{
					objectInfo.Id = getObjectPatternID(objectInfo.FilePath, HTViewerObjectType.FacilityFromSprite);
					objectInfo.FilePath = name;
					BtnTurnGroup.SetActive(true);
				}
				drawScene.SetMoveTargetPrefab(data);
				assetBundle.Unload(false);
			}
		}

		/*工事中ギミックの設置準備*/
		public void SetUnderConstructionData(string name, int width, int height)
		{
			// The gimmick name is resolved under Buildings/gimmick/under_construction. Width and
			// height come from the panel sliders, and the ID comes from the UnderConstruction
			// block.
			string filePath = "gimmick/under_construction/" + name;
			AssetBundle assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + filePath);
			data = new HTViewerObjectData();
			data.width = width;
			data.height = height;
			data.prefab = assetBundle.mainAsset as GameObject;
			data.type = HTViewerObjectType.UnderConstruction;

			objectInfo = new HTViewerConfiguration.ObjectInfo();
			objectInfo.Id = getObjectPatternID(objectInfo.FilePath, HTViewerObjectType.UnderConstruction);
			objectInfo.FilePath = filePath;
			drawScene.Mode = TownDrawModeType.CreateBuilding;
			BtnTurnGroup.SetActive(true);

			drawScene.SetUnderConstructionPrefab(data);

			assetBundle.Unload(false);
		}

		/// <summary>
		/// Handles each draw-scene input by event type and current mode; a mode not listed under an
		/// event does nothing for that event.
		/// </summary>
		private void TownDraw_CommonEvent(object sender, TownDrawEventArgs e)
		{
			// バルーンが開いている時に他の操作しないようにする
			if (drawScene.Mode == TownDrawModeType.DisplayPopup)
			{
				// Any event that arrives while a popup is shown first clears fills and returns to
				// Normal. The same event is then handled as a Normal-mode event, so a click can
				// open a new popup immediately.
				ClearDisplay();
				ClearMode();
			}

			switch (e.type)
			{
				case TownDrawEventType.Click:
				{
					switch (drawScene.Mode)
					{
						case TownDrawModeType.CreateBuilding:
						{
							// A building is placed only where the draw scene allows it. On success
							// objectInfo is appended, so placing the same selection three times
							// adds that instance three times.
							if (drawScene.CheckEnabledCreate(DrawnObjectType.Building))
							{
								GridPoint p = drawScene.GetMoveBuildingPosition();
								drawScene.PutBuilding(p, objectInfo.Id);
								configuration.objectInfoList.Add(objectInfo);
							}
							break;
						}
						case TownDrawModeType.CreatePath:
							{
								break;
							}
						case TownDrawModeType.Normal:
						{
							// If either check on the draw scene succeeds, the mode becomes
							// DisplayPopup, which the next event clears.
							if (drawScene.CheckClickedPosition())
							{
								drawScene.Mode = TownDrawModeType.DisplayPopup;
							}
							else if (drawScene.CheckObjectPatternBuilding())
							{
								drawScene.Mode = TownDrawModeType.DisplayPopup;
							}
							break;
						}
					}
					break;
				}
				case TownDrawEventType.DoubleClick:
				{
					switch (drawScene.Mode)
					{
						case TownDrawModeType.Normal:
						{
							// 建設物削除
							drawScene.DeleteBuilding();
							break;
						}
					}
					// Runs after every double click, whatever the mode. With putCarRate 10, 35
					// paths pass 3 and fewer than 10 paths pass 0.
					drawScene.putCar(drawScene.GetPathList.Count / putCarRate);

					break;
				}
				case TownDrawEventType.Press:
				{
					switch (drawScene.Mode)
					{
						case TownDrawModeType.CreatePath:
						{
							drawScene.StartEditPath();
							break;
						}
					}

					break;
				}
				case TownDrawEventType.Release:
				{
					switch (drawScene.Mode)
					{
						case TownDrawModeType.CreatePath:
						{
							// Release ends the path that Press started.
							drawScene.FinishEditPath();
							//置かれている配置数に応じて設置オブジェクト増減
							drawScene.putCar(drawScene.GetPathList.Count / putCarRate);

							//設置した場所を保存するためのListを追加
							foreach (GameObject pathPrefab in drawScene.addedPathList)
							{
								// Each new path piece gets its own ObjectInfo with the path "ro/"
								// plus pathTypeName. Because IDs are looked up by file path, all
								// pieces of one road type share one Road-block ID, and that ID is
								// also stamped on each piece's DrawnPath.
								objectInfo = new HTViewerConfiguration.ObjectInfo();
								objectInfo.FilePath = "ro" + "/" + pathTypeName;
								objectInfo.Id = getObjectPatternID(objectInfo.FilePath, HTViewerObjectType.Road);
								pathPrefab.transform.GetComponent<DrawnPath>().pattern = objectInfo.Id;
								configuration.objectInfoList.Add(objectInfo);
							}
							break;
						}
					}
					break;
				}

				case TownDrawEventType.HoldToMove:
				{
					switch (drawScene.Mode)
					{
						case TownDrawModeType.Normal:
						{
							drawScene.ChangeMoveMode();
							break;
						}
					}
					break;
				}

				case TownDrawEventType.RightClick:
				{
					// A right click acts according to putFacilityPattern, not the draw mode.
					switch (putFacilityPattern)
					{
						case PutFacilityPattern.PatternA:
						{
							ClearMode();
							break;
						}
						case PutFacilityPattern.PatternB:
						{
							drawScene.ObjectTurnVertical();
							break;
						}
						case PutFacilityPattern.PatternC:
						{
							putFacilityBalloon.SetActive(true);
							Vector3 localPos = Input.mousePosition;
							localPos.y -= uipanel.GetComponent<UIPanel>().height;
							putFacilityBalloon.transform.localPosition = localPos;
							// CreateBuildingWait holds placement until Btn_Turn, which hides the
							// balloon and, in PatternC, returns the mode to CreateBuilding.
							drawScene.Mode = TownDrawModeType.CreateBuildingWait;
							break;
						}
					}
					break;
				}
			}
		}

		// 表示の初期化
		public void ClearDisplay()
		{
			// Removes the fill colour from buildings, then resets the UI through ClearMode.
			drawScene.ClearBuildingFillColor();
			ClearMode();
		}

		/**
		 * 設置物情報の保存
		 */
		public void SavePutObjectInformation()
		{

		}


		//操作と別途ボタンイベント
		public void OnClickUIButton()
		{
			// Dispatches on the clicked button's name; names not listed are ignored.
			if (UICamera.currentTouchID == -2)
				return;

			string name = UIButton.current.name;
			switch (name)
			{
				case "Btn_Ro":
				{
					ClearMode();
					// Every list button clears the mode and sets selectedDirectory before
					// LoadAndShowFileList, because that call picks each entry's handler from it.
					selectedDirectory = "Ro";
					LoadAndShowFileList("Buildings/Ro");
					break;
				}
				case "Btn_St":
				{
					ClearMode();
					selectedDirectory = "ST";
					LoadAndShowFileList("Buildings/ST");
					break;
				}
				case "Btn_Ht":
				{
					ClearMode();
					selectedDirectory = "HT";
					LoadAndShowFileList("Buildings/HT");
					break;
				}
				case "Btn_Ht_Life":
				{
					ClearMode();
					selectedDirectory = "HT_LIFE";
					LoadAndShowFileList( "Buildings/HT_Life");	
					break;
				}
				case "Btn_Ht_Economy":
				{
					ClearMode();
					selectedDirectory = "HT_ECONOMY";
					LoadAndShowFileList("Buildings/HT_Economy");
					break;
				}
				case "Btn_Ht_Amusement":
				{
					ClearMode();
					selectedDirectory = "HT_AMUSEMENT";
					LoadAndShowFileList("Buildings/HT_Amusement");
					break;
				}
				case "Btn_Bg":
				{
					ClearMode();
					selectedDirectory = "BG";
					LoadAndShowFileList("Buildings/Bg");
					break;
				}
				case "Btn_Gimmick":
				{
					ClearMode();
					ShowGimmickList();
					break;
				}
				case "Btn_Fl":
				{
					ClearMode();
					selectedDirectory = "Fl";
					LoadAndShowFileList("Buildings/Fl");
					break;
				}
				case "Btn_Gr":
				{
					ClearMode();
					selectedDirectory = "GR";
					LoadAndShowFileList("Buildings/GR");
					break;
				}
				case "Btn_Normal":
				{
					ClearMode();
					drawScene.Mode = TownDrawModeType.Normal;
					break;
				}
				case "Btn_Grid":
				{
					drawScene.ChangeVisibleGrid();
					break;
				}
				case "Btn_UI":
				{
					ChangeVisibleUI();
					break;
				}
				case "Btn_Test1":
				{
					OnClickDebugButton(1);
					break;
				}
				case "Btn_Test2":
				{
					OnClickDebugButton(2);
					break;
				}
				case "Btn_UI_HideMode":
				{
					ChangeVisibleUI();
					break;
				}
				case "Btn_Magnification":
				{
					drawScene.InisializeMagnification();
					break;
				}
				case "Btn_RightClickType":
				{
					ChangeRightClickType();
					break;
				}
				case "Btn_Turn":
				{
					drawScene.ObjectTurnVertical();
					if(putFacilityBalloon.activeSelf)putFacilityBalloon.SetActive(false);

					if (putFacilityPattern == PutFacilityPattern.PatternC)
						drawScene.Mode = TownDrawModeType.CreateBuilding;
					
					break;
				}
				case "Btn_Back":
				{
					ClearMode();
					drawScene.Mode = TownDrawModeType.Normal;
					break;
				}
				case "Btn_Scroll":
				{
					// Cycles three states, starting from put-only. Put-only goes to OFF (both
					// flags false, dragging enabled), OFF goes to ON (scrolling always, dragging
					// disabled), and ON goes back to put-only.
					if (putScrollFlag)
					{
						putScrollFlag = false;
						autoScrollFlag = false;
						autoScrollButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[b]Scroll OFF[/b]";
						drawScene.dragger.IsEnable = true;
					}
					else
					{
						if (autoScrollFlag)
						{
							putScrollFlag = true;
							autoScrollButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[b]Scroll Put[/b]";
							drawScene.dragger.IsEnable = false;
						}
						else
						{
							autoScrollFlag = true;
							autoScrollButton.transform.FindChild("Label").GetComponent<UILabel>().text = "[b]Scroll ON[/b]";
							drawScene.dragger.IsEnable = false;
						}
					}
					break;
				}
				case "Btn_Save_Data_Load":
				{
					ClearMode();
					selectedDirectory = "Save_Data_Load";
					LoadAndShowFileList("Buildings/Save_Data");
					break;
				}
				case "Btn_Save":
				{
					ClearMode();
					savePutObjectInformationWindow.SetActive(true);
					// Fills the name field with the current local time formatted as
					// yyyyMMdd_HHmmss.
					savePutObjectInformationWindow.transform.FindChild("Input_Name/Label_Name").GetComponent<UIInput>().value = DateTime.Now.ToString("yyyyMMdd_HHmmss");
					break;
				}
				case "Btn_Save_OK":
				{
					//現在オブジェクト情報を保存
					ClearMode();
					SavePutObjectInformation();
					break;
				}
				case "Btn_Save_Cancel":
				{
					ClearMode();
					drawScene.Mode = TownDrawModeType.Normal;
					break;
				}
			}
		}

		/// <summary>
		/// Advances A to B, B to C and C back to A, then refreshes the button label.
		/// </summary>
		void ChangeRightClickType()
		{
			switch (putFacilityPattern)
			{
				case PutFacilityPattern.PatternA:
				{
					putFacilityPattern = PutFacilityPattern.PatternB;
					break;
				}
				case PutFacilityPattern.PatternB:
				{
					putFacilityPattern = PutFacilityPattern.PatternC;
					break;
				}
				case PutFacilityPattern.PatternC:
				{
					putFacilityPattern = PutFacilityPattern.PatternA;
					break;
				}
			}

			ChangeRightClickTypeText();
		}

		void ChangeRightClickTypeText()
		{
			// Label text uses NGUI [b] markup for bold.
			var label = putFacilityPatternButton.transform.FindChild("Label").GetComponent<UILabel>();

			switch (putFacilityPattern)
			{
				case PutFacilityPattern.PatternA:
				{
					label.text = "[b]R Click\nReturn[/b]";
					break;
				}
				case PutFacilityPattern.PatternB:
				{
					label.text = "[b]R Click\nRot[/b]";
					break;
				}
				case PutFacilityPattern.PatternC:
				{
					label.text = "[b]R Click\nMenu[/b]";
					break;
				}
			}			
		}

		// デバッグボタンが押されたときの処理
		private void OnClickDebugButton(int type)
		{
			if (UICamera.currentTouchID == -2)
				return;

			// Only type 2 has an effect: it removes every path from the draw scene.
			switch (type)
			{
				case 1:
				{
					break;
				}
				case 2:
				{
					drawScene.DeleteAllPath();
					break;
				}
			}
		}

		// デバッグ表示・非表示の切り替え
		public void ChangeVisibleDebug()
		{
			debugPanel.SetActive(!debugPanel.activeSelf);
		}

		//指定したオブジェクト名をコンフィグファイルから探して存在すれならそのまま呼び出し元番号を使用。存在しなければ使用していないものを返す
		public int getObjectPatternID(string filePath ,HTViewerObjectType objectType)
		{
			// Reuses the ID of the first recorded entry with the same file path, so one file keeps
			// one ID; otherwise a new ID from the type's block is returned.
			var pattern = configuration.objectInfoList.Find(i=> i.FilePath == filePath);

			if(pattern != null)
			{
				return pattern.Id;
			}

			return GetUnusedID(objectType);
		}

		//配置物の種類によって、objectIDRangeの倍数をIDの基準にして、その範囲で使われていない番号を返す
		private int GetUnusedID(HTViewerObjectType objectType)
		{
			// Finds the highest offset used in the type's block and returns the next one. With
			// FacilityFromSprite IDs 10,000,001 and 10,000,003 recorded, the offsets are 1 and 3
			// and the result is 10,000,004; with none recorded, the result is the block start plus
			// one.
			int usedObjectID = 0;
			int idRange = 0;

			switch(objectType)
			{
			case HTViewerObjectType.FacilityFromSprite:
				idRange = objectIDRange;
				break;
			case HTViewerObjectType.FacilityFromTexture:
				idRange = objectIDRange *2;
				break;
			case HTViewerObjectType.Road:
				idRange = objectIDRange *3;
				break;
			case HTViewerObjectType.Signal:
				idRange = objectIDRange *4;
				break;
			case HTViewerObjectType.UnderConstruction:
				idRange = objectIDRange *5;
				break;
			}

			for(int i = configuration.objectInfoList.Count-1;i>=0;i--)
			{
				// The range check includes both ends, and the offset is the ID modulo the block
				// start; for FacilityFromTexture, 20,000,005 % 20,000,000 gives 5.
				if(idRange <= configuration.objectInfoList[i].Id && configuration.objectInfoList[i].Id <= idRange + objectIDRange)
					{
					if(usedObjectID < configuration.objectInfoList[i].Id%idRange)
						{
							usedObjectID = configuration.objectInfoList[i].Id%idRange;
						}
					}
			}
			usedObjectID ++;
				return usedObjectID + idRange;
		}
			

		private void LaodSelectSaveData()
		{

		}

		// 指定したオブジェクト情報を対象配置IDと照らし合わせて返す関数
		private HTViewerConfiguration.ObjectInfo GetObjectInfo(int oId)
		{
			// Never returns null: an unknown ID yields a new, empty ObjectInfo.
			var result = configuration.objectInfoList.Find(i => i.Id == oId);

			if (result != null)
			{
				return result;
			}

			return new HTViewerConfiguration.ObjectInfo();
		}

		//設置情報をもとにオブジェクトのセット

		public void SetObjectData(HTViewerConfiguration.ObjectInfo objectData, HTViewerConfiguration.TownMap townMapData)
		{
			//指定されたデータが起こりうる数値に満たなければ何もしない
			AssetBundle assetBundle = new AssetBundle();
			// The type is read from the saved ID using strict comparisons. IDs below 10,000,000
			// return without placing anything or calling ClearMode, while 30,000,004, for example,
			// lies between three and four times the range and is rebuilt as a road.
			if(objectData.Id < objectIDRange)
			{
				return;
			}
			else if (objectIDRange < objectData.Id && objectData.Id < objectIDRange * 2)
			{
				//指定されたデータがFacilityFromSpriteであったら
				assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + objectData.FilePath);
				drawScene.HTViewerPutFacility((GameObject)assetBundle.mainAsset, objectData.Id, townMapData.SizeX, townMapData.SizeY, townMapData.X, townMapData.Y, HTViewerObjectType.FacilityFromSprite);
				assetBundle.Unload(false);
			}
			else if (objectIDRange * 2 < objectData.Id && objectData.Id < objectIDRange * 3)
			{
				//指定されたデータがFacilityFromTextureであったら
				Texture2D texture = new Texture2D(0, 0);
				// The saved texture is reloaded from the file path, set on texturePrefab and sized
				// to the image before that prefab is placed.
				texture.LoadImage(AssetManager.Instance.LoadFromApplicationData("Buildings/" + objectData.FilePath));
				texture.wrapMode = TextureWrapMode.Clamp;
				texturePrefab.GetComponent<UITexture>().mainTexture = texture;
				texturePrefab.GetComponent<UITexture>().SetDimensions(texture.width, texture.height);
				drawScene.HTViewerPutFacility(texturePrefab, townMapData.Id, townMapData.SizeX, townMapData.SizeY, townMapData.X, townMapData.Y, HTViewerObjectType.FacilityFromTexture);

			}
			else if (objectIDRange * 3 < objectData.Id && objectData.Id < objectIDRange * 4)
			{
				//指定されたデータがRoadであったら
				assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + objectData.FilePath);
				GameObject prefab = (GameObject)assetBundle.mainAsset;
				drawScene.setAssetBundle(prefab);
				List<GridPoint> gridList = new List<GridPoint>();
				// A saved road is restored as a one-cell path at the saved grid position.
				gridList.Add(new GridPoint(townMapData.X, townMapData.Y));
				drawScene.HTViewerPutPath(gridList, townMapData.Id);

				assetBundle.Unload(false);
			}
			else if (objectIDRange * 4 < objectData.Id && objectData.Id < objectIDRange * 5)
			{
				//指定されたデータがSignal（地形装飾）であったら
				TownDrawSceneWorker.isPutTerrain = true;
				// isPutTerrain is true only while this terrain piece is placed. terrainPrefab is
				// set up from the saved sprite name in Pattern, as in SetBuildingData.
				assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + objectData.FilePath);

				GameObject prefab = (GameObject)assetBundle.mainAsset;
				UISprite terrainSprite = terrainPrefab.transform.GetComponent<UISprite>();
				terrainSprite.atlas = prefab.transform.GetComponent<UIAtlas>();
				terrainSprite.spriteName = objectData.Pattern;
				terrainSprite.width = terrainSprite.atlas.GetSprite(objectData.Pattern).width;
				terrainSprite.height = terrainSprite.atlas.GetSprite(objectData.Pattern).height;
				
				
				drawScene.HTViewerPutFacility(terrainPrefab, objectData.Id , townMapData.SizeX, townMapData.SizeY, townMapData.X, townMapData.Y, HTViewerObjectType.Signal);
				TownDrawSceneWorker.isPutTerrain = false;
				assetBundle.Unload(false);
			}
			else if (objectIDRange * 5 < objectData.Id && objectData.Id < objectIDRange * 6)
			{
				assetBundle = AssetBundle.LoadFromFile(Application.dataPath + "/Buildings/" + objectData.FilePath);
				
				//指定されたデータがUnderConstructionであったら
				GameObject fenceLayer = new GameObject();
				// A temporary object on the NGUI : Town layer is passed to
				// MakeUnderConstructionFromPrefab and destroyed once the result has been placed.
				fenceLayer.layer = LayerMask.NameToLayer("NGUI : Town");
				GameObject prefab = (GameObject)assetBundle.mainAsset;
				GameObject underConstruction = drawScene.MakeUnderConstructionFromPrefab(fenceLayer, prefab, townMapData.SizeX, townMapData.SizeY);
				
				drawScene.HTViewerPutFacility(underConstruction, objectData.Id, townMapData.SizeX, townMapData.SizeY, townMapData.X, townMapData.Y, HTViewerObjectType.UnderConstruction);
				Destroy(fenceLayer);
				assetBundle.Unload(false);
			}

			ClearMode();
			
		}

		private void InitializeQualityAndPopup()
		{
			// Items are added in QualitySettings.names order, so each item's index equals its
			// quality level.
			QualityPopup.items.Clear();
			foreach (var name in QualitySettings.names)
			{
				QualityPopup.items.Add(name);
			}

			// With no saved name, the popup shows the current level. A saved name is applied only
			// if it is still in the list and differs from the current level; an unknown saved name
			// leaves the popup value unchanged.
			string saveQuality = PlayerPrefs.GetString(PrefKeyQuality, string.Empty);
			if (string.IsNullOrEmpty(saveQuality))
			{
				int currentQuality = QualitySettings.GetQualityLevel();
				QualityPopup.value = QualitySettings.names[currentQuality];
			}
			else
			{
				int saveQualityIndex = QualityPopup.items.IndexOf(saveQuality);
				if (saveQualityIndex >= 0)
				{
					QualityPopup.value = saveQuality;
					if (QualitySettings.GetQualityLevel() != saveQualityIndex)
					{
						ChangeQualityAndPopup(saveQuality);
					}						
				}
			}

			// Registered after the initial value is set, so those assignments never reach
			// OnChangeQuality.
			EventDelegate.Add(QualityPopup.onChange, OnChangeQuality);
		}

		public void OnChangeQuality()
		{
			// Ignores change events coming from any other popup list.
			if (UIPopupList.current == null || UIPopupList.current != QualityPopup)
			{
				return;
			}

			string quality = QualityPopup.value;

			ChangeQualityAndPopup(quality);
		}

		private void ChangeQualityAndPopup(string value)
		{
			// The item's index is the level: with three names, choosing the third sets level 2,
			// saves the name and updates the label. A name that is not in the list changes
			// nothing.
			var level = QualityPopup.items.IndexOf(value);
			if (level >= 0)
			{
				PlayerPrefs.SetString(PrefKeyQuality, value);
				QualitySettings.SetQualityLevel(level);
				QualityPopupLabel.text = "Quality: " + value;
			}
		}
	}
}
