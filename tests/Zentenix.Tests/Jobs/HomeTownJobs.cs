// Test of the hometown: the town Top adds (HomeTownSceneWorker, which adds TownDrawSceneWorker)
// drawn from the server's answer, a facility built on it from the build list's mini panel, a road drawn on it and a
// facility's level-up. The scenes' prefabs are not in the tree, so the test makes the objects the path touches, as the
// scenes and prefabs would hold them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zentenix.Moving;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	public class HomeTownJob
	{
		/// <summary>The HomeTown scene's root object: the worker, its UI root and the construction timers' keeper.</summary>
		static HomeTownSceneWorker HomeTown()
		{
			var go = new GameObject("HomeTownSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<HomeTownSceneWorker>();
			worker.Root = Prefab.Add<UIRoot>(go, "UI Root : HomeTown");
			Prefab.Add<BuildingCountDownTask>(go, "BuildingCountDownTask")._Parent = go;
			go.SetActive(true);
			return worker;
		}

		/// <summary>
		/// The TownDraw scene's root object as the scene and its prefabs hold it: the worker with its camera (dragged
		/// through the collider under it), groups and prefabs (a building holds its model under "BuildingPrefab", a road
		/// its sprite, the road sheet a sprite per road pattern, the construction icon its time label), the car manager
		/// under it, and the facility prefab manager with the model it falls back to and the atlas cache it clears.
		/// </summary>
		static TownDrawSceneWorker TownDraw()
		{
			var manager = new GameObject("FacilityPrefabManager");
			manager.SetActive(false);
			var prefabs = manager.AddComponent<FacilityPrefabManager>();
			prefabs.Prefabs = new List<GameObject>();
			prefabs.Specs = new List<FacilityPrefabManager.Spec>();
			prefabs.DummyFacilityPrefab = new GameObject("ht_01");
			Prefab.Add<UISprite>(prefabs.DummyFacilityPrefab, "Sprite").spriteName = "ht_01_a";
			manager.AddComponent<UIAtlasCacheManager>();
			manager.SetActive(true);

			var go = new GameObject("TownDrawSceneWorker");
			go.SetActive(false);
			var town = go.AddComponent<TownDrawSceneWorker>();
			town.Root = Prefab.Add<UIRoot>(go, "UI Root : TownDraw");
			var assets = new GameObject("Assets");
			assets.SetActive(false);
			town.Prefabs = new TownDrawSceneWorker.PrefabCollection();
			town.Prefabs.Building = Prefab.Add<DrawnBuilding>(assets, "Building").gameObject;
			town.Prefabs.Building.AddComponent<UIWidget>();
			Setup.Ui(town.Prefabs.Building, "BuildingPrefab");
			town.Prefabs.Path = Prefab.Add<DrawnPath>(assets, "Path").gameObject;
			Prefab.Add<UISprite>(town.Prefabs.Path, "PathSprite");
			// The road sprites, named by the number of the road pattern they draw.
			town.Prefabs.PathAll = new GameObject("PathAll");
			for (int i = 1; i <= 45; i++) Prefab.Add<UISprite>(town.Prefabs.PathAll, "road_" + i).spriteName = "road_" + i;
			town.Prefabs.Gimmick = Prefab.Add<DrawnGimmick>(assets, "Gimmick").gameObject;
			town.Prefabs.BuildIcon = Setup.Ui(assets, "BuildIcon");
			Setup.Ui(town.Prefabs.BuildIcon, "Icon_Construction/Time_BG/Label_Time");
			town.InformationIcon = Prefab.Add<TownInformationIcon>(assets, "InformationIcon").gameObject;
			town.movePath = Prefab.Add<DrawnPath>(go, "movePath").gameObject;
			town.removePath = Prefab.Add<DrawnPath>(go, "removePath").gameObject;
			town.gameCamera = Prefab.Add<Camera>(go, "Camera");
			town.gameCamera.gameObject.AddComponent<UIDraggableCamera>();
			town.gameCamera.gameObject.AddComponent<UIZoomControl>();
			town.dragger = Prefab.Add<UIDragCameraForTown>(town.gameCamera.gameObject, "Dragger");
			town.editPathIcon = Prefab.Add<EditPathIcon>(go, "EditPathIcon");
			Serialized.Widgets(town.editPathIcon);
			town.fillColorMaterial = new Material((Shader)null);
			Serialized.Group(town, town.Prefabs);
			Serialized.Widgets(town);
			Prefab.Add<CarManager>(go, "CarManager");
			go.SetActive(true);
			return town;
		}

		/// <summary>
		/// The HomeTown_UI scene's root object: the worker with its zoom slider, the helper holding the
		/// model for the build checks (BuildingUtility), the build list's mini panel, the set
		/// menu whose OK button confirms a placement, a road or a selected facility's level-up, the bottom menu (its road
		/// button) and the level-up panel (their tween lists empty), and the finished-facilities/depot list with its row
		/// prefab (a name label and a button).
		/// </summary>
		static HomeTownUISceneWorker HomeTownUI(out InstitutionMiniPanel mini, out HomeTownUISetMenuPanel menu, out HomeTownUIMenuPanel bar, out InstitutionLevelUpPanel levelUp, out InstitutionFinishedListPanel list)
		{
			var go = new GameObject("HomeTownUISceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<HomeTownUISceneWorker>();
			worker.Root = Prefab.Add<UIRoot>(go, "UI Root : HomeTown_UI");
			Prefab.Add<BuildingUtility>(worker.Root.gameObject, "BuildingUtility");
			worker.zoomControl = Prefab.Add<ZoomController>(worker.Root.gameObject, "Zoom");
			Serialized.Widgets(worker.zoomControl);
			mini = Prefab.Add<InstitutionMiniPanel>(worker.Root.gameObject, "Panel_MiniInfo");
			mini.gameObject.AddComponent<TweenPosition>();
			foreach (string name in new[] { "Label_Allstar_Count", "Label_Allstar_Possessions", "Icon_1", "Icon_2" }) Setup.Ui(mini.gameObject, name);
			Serialized.Widgets(mini);
			menu = Prefab.Add<HomeTownUISetMenuPanel>(worker.Root.gameObject, "Panel_SetMenu");
			Serialized.Widgets(menu);
			bar = Prefab.Add<HomeTownUIMenuPanel>(worker.Root.gameObject, "Panel_Menu");
			bar.gameObject.AddComponent<UIPanel>();
			Serialized.Widgets(bar);
			Setup.Ui(bar.Buttons.FollowTown.gameObject, "Invitation_Icon");
			levelUp = Prefab.Add<InstitutionLevelUpPanel>(worker.Root.gameObject, "Panel_LevelUp");
			foreach (string name in new[] { "Label_Allstar_Count", "Label_Allstar_Possessions", "Label_Time", "Icon_Allstar" }) Setup.Ui(levelUp.gameObject, name);
			Serialized.Widgets(levelUp);
			list = Prefab.Add<InstitutionFinishedListPanel>(worker.Root.gameObject, "Panel_FinishedList");
			var assets = new GameObject("Assets");
			assets.SetActive(false);
			var row = Prefab.Add<InstitutionFinishedListItem>(assets, "ListItem");
			Serialized.Widgets(row);
			list.ListObj = row.gameObject;
			Serialized.Widgets(list);
			foreach (Component panel in new Component[] { bar, levelUp })
				foreach (var f in panel.GetType().GetFields().Where(f => f.FieldType == typeof(List<UIElement.Tween>))) f.SetValue(panel, new List<UIElement.Tween>());
			go.SetActive(true);
			return worker;
		}

		/// <summary>The world point at the centre of a cell's diamond (64 x 42, +x right-down, +y left-down).</summary>
		static Vector3 Centre(int x, int y)
		{
			return new Vector3(32f * (x - y), -21f * (x + y) + 21f, 0f);
		}

		/// <summary>The user drags the town until the cell is under the screen's centre.</summary>
		static void DragTo(TownDrawSceneWorker town, int x, int y)
		{
			Vector3 delta = town.gameCamera.transform.localPosition - Centre(x, y);
			town.dragger.SendMessage("OnPress", true);
			town.dragger.SendMessage("OnDrag", new Vector2(delta.x, delta.y));
			town.dragger.SendMessage("OnPress", false);
		}

		static DrawnBuilding At(TownDrawSceneWorker town, int x, int y)
		{
			return town.getBuildingGridMap()[x, y] as DrawnBuilding;
		}

		/// <summary>
		/// The town as the user enters it (the job test's start): the boot to Top, the master data of the asset step and
		/// the server's status (the shop, the bank and a road on cells -15..15); Top applies it and adds the HomeTown and
		/// TownDraw scenes, then the HomeTown_UI scene from its hometown button, and the camera ends at the town's centre.
		/// </summary>
		static TownDrawSceneWorker Enter(Game game, out InstitutionMiniPanel mini, out HomeTownUISetMenuPanel menu, out HomeTownUIMenuPanel bar, out InstitutionLevelUpPanel levelUp, out InstitutionFinishedListPanel list)
		{
			game.BootToTop();
			// Master data of the asset step: the facilities (Length x Width cells), none compatible, no flight objects,
			// monuments or first-time guides, one owner level, the team logos.
			var shop = new TownInstitutionSpec { InstitutionId = 3001, CompanyId = 41, CompanyName = "Corner shop", Level = 1, Model = "ht_shop", Length = 2, Width = 2 };
			var bank = new TownInstitutionSpec { InstitutionId = 3002, CompanyId = 42, CompanyName = "Bank", Level = 1, Model = "ht_bank", Length = 3, Width = 2 };
			var bakery = new TownInstitutionSpec { InstitutionId = 3003, CompanyId = 43, CompanyName = "Bakery", Level = 1, Model = "ht_bakery", Length = 3, Width = 1 };
			Setup.Master("capitalizedBuildingSpec", new List<TownInstitutionSpec> { shop, bank, bakery });
			Setup.Master("capitalizedBuildingSpecDictionary", new Dictionary<int, TownInstitutionSpec> { { 3001, shop }, { 3002, bank }, { 3003, bakery } });
			Setup.Master("capitalizedCompanySpecLevelTable", new MultipleDictionary<int, int, TownInstitutionSpec> { [41, 1] = shop, [42, 1] = bank, [43, 1] = bakery });
			Setup.Master("townInstitutionCompatibilitySpec", new List<TownInstitutionCompatibilitySpec>());
			Setup.Master("flightObjectSpec", new List<FlightObjectSpec>());
			Setup.Master("monumentInfoSpec", new List<MonumentInfoSpec>());
			Setup.Master("firstSecretaryDescriptionSpecDic", new Dictionary<int, FirstSecretaryDescriptionSpec>());
			var level = new OwnerLevelSpec { Level = 1, Exp = 0 };
			Setup.Master("ownerLevelSpec", new List<OwnerLevelSpec> { level });
			Setup.Master("ownerLevelSpecDic", new Dictionary<int, OwnerLevelSpec> { { 1, level } });
			TutorialJob.Logos();
			// The facilities' models, in the facility bundle (their sprites on the town's atlas).
			var models = new List<UnityEngine.Object>();
			var atlas = new GameObject("HomeTownAtlas").AddComponent<UIAtlas>();
			foreach (var spec in new[] { shop, bank, bakery })
			{
				var model = new GameObject(spec.Model);
				var sprite = Prefab.Add<UISprite>(model, "Sprite");
				sprite.atlas = atlas;
				sprite.spriteName = spec.Model + "_a";
				sprite.width = (spec.Length + spec.Width) * 32;
				models.Add(model);
			}
			game.Server.SetAsset("operation/hometown/facility", AssetBundle.Build(models.ToArray()));
			var facilities = new List<FacilityInfo>
			{
				new FacilityInfo { townItemId = 71, facilityId = 3001, facilityKind = 2, startX = 3, startY = 0, eventStatus = new EventStatus(), earnMiniEvent = new EarnMiniEvent() },
				new FacilityInfo { townItemId = 72, facilityId = 3002, facilityKind = 2, startX = 6, startY = -3, direction = 1, eventStatus = new EventStatus(), earnMiniEvent = new EarnMiniEvent() },
			};
			game.Server.SetAnswer("UpdateUserStatus", new UpdateUserStatus.Response
			{
				status = 0, userInfo = new UserInfo(), teamInfo = new TeamInfo { teamName = "Harbor Gulls", magnification = 1 }, pointInfo = new PointInfo { mp = 500 },
				// cells -15..15 both ways; the ball club's stadium on x -7..2, y -7..7
				mapInfo = new List<MapInfo> { new MapInfo { startX = 15, endX = 15, startY = 15, endY = 15, stadiumStartX = 1, stadiumEndX = 6, stadiumStartY = 6, stadiumEndY = 6 } },
				roadInfo = new List<RoadInfo> { new RoadInfo { startX = 3, startY = -2, endX = 5, endY = -2 } },
				facilityInfo = facilities, taskInfo = new List<TaskInfo>(), effectInfo = new List<EffectInfo>(), eventGroupInfo = new List<EventGroup>(),
				scoutBonusInfo = new ScoutBonusInfo(), nextGameInfo = new NextGameInfo(), mainIconInfo = new MainIconInfo(), shopInfo = new ShopInfo(),
			});
			game.Server.SetAnswer("GetHomeTownInfo", new GetHomeTownInfo.Response { status = 0, population = 12000, maxTaskCount = 2 });
			game.Server.SetAnswer("GetPointInfo", new GetPointInfo.Response { status = 0, pointInfo = new PointInfo { mp = 500 } });
			// the shop's detail when it is selected: a level-up for 50 MP, a move at once
			game.Server.SetAnswer("GetFacilityDetail", new GetFacilityDetail.Response { status = 0, facilityId = 3001, level = 1, effects = new List<Effects>(),
				levelCost = new LevelupCost { level = 2, mp = 50, compTime = "01:00:00", conditions = new List<Conditions>(), effects = new List<Effects>() }, moveCost = new MoveCost { compTime = "00:00:00" } });
			MonoBehaviourSingleton<ApplicationModel>.Instance.currentLevelInfo = new OwnerLevelUpInfo();   // as the login's answer sets it

			// Top applies the status and adds the HomeTown scene, which adds the TownDraw scene (the test makes their
			// objects as the scene loads would); Top opens once the town is drawn.
			var top = TopJob.Scene();
			Assert.True(game.Run(() => MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName == "Harbor Gulls"));
			HomeTown();
			var town = TownDraw();
			Assert.False(top.GetInitComplete());
			Assert.True(game.Run(() => top.GetInitComplete()));
			Assert.Single(game.Server.Received("GetHomeTownInfo"));

			// The top bar (TopJob's) is there; the user taps Top's hometown button and
			// Top adds the HomeTown_UI scene. Entering the town refreshes the status, which gives the map its bounds, and
			// the camera moves to the town's centre.
			TopJob.TopBar();
			game.Run(() => false, 0.5);
			MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
			game.Run(() => false, 0.2);
			HomeTownUI(out mini, out menu, out bar, out levelUp, out list);
			Assert.True(game.Run(() => HomeTownSceneWorker.isHomeTown && town.IsPositionInMap(new GridPoint(5, -1)) && town.Mode == TownDrawModeType.Normal
				&& town.gameCamera.GetComponent<TweenPosition>() != null && !town.gameCamera.GetComponent<TweenPosition>().enabled));
			return town;
		}

		/// <summary>
		/// Top asks the user status and waits until the hometown it adds is drawn: the server's two facilities and road
		/// take their cells. In the town, the user picks the bakery from the build list with the shop's corner under the
		/// screen's centre: the bakery is put there and the OK button refuses it. Turned about its far corner it fits
		/// between the shop, the bank and the road; OK sends BuildFacility with it, its cell and direction, and the
		/// facility of the answer takes its cells. A road drawn on the town from the road button sends BuildRoad with the
		/// ends of its free cells and takes them; the shop's level-up from its menu sends LevelupFacility for it and the
		/// shop shows as levelling up.
		/// </summary>
		[Fact]
		public void TheServersTownStandsOnTheGridAndAFacilityARoadAndALevelUpAreBuilt()
		{
			using (var game = new Game())
			{
				var town = Enter(game, out InstitutionMiniPanel mini, out HomeTownUISetMenuPanel menu, out HomeTownUIMenuPanel bar, out InstitutionLevelUpPanel levelUp, out _);
				// The shop stands on its 2 x 2 cells with its model, the turned bank on 2 x 3, the road on its three cells.
				Assert.Equal(71, At(town, 3, 0).itemId);
				Assert.Same(At(town, 3, 0), At(town, 4, 1));
				Assert.Equal("ht_shop", At(town, 3, 0).transform.Find("BuildingPrefab").GetChild(0).name);
				Assert.Equal(72, At(town, 6, -3).itemId);
				Assert.Same(At(town, 6, -3), At(town, 7, -1));
				Assert.Null(At(town, 8, -1));
				Assert.Null(At(town, 5, 0));
				foreach (int x in new[] { 3, 4, 5 }) Assert.IsType<DrawnPath>(town.getBuildingGridMap()[x, -2]);
				Assert.Null(town.getBuildingGridMap()[2, -2]);
				game.Server.SetAnswer("BuildFacility", new BuildFacility.Response { status = 0, townItemId = 73, pointInfo = new PointInfo { mp = 400 } });

				// The shop's corner cell (3, 1) under the screen's centre, the user picks the bakery (3 x 1) in the build
				// list's mini panel: it is put on that cell and OK is refused.
				DragTo(town, 3, 1);
				var bakeryItem = new FacilityList { facilityId = 3003, mp = 100, countMax = 3, compTime = "00:30:00", effects = new List<Effects>(), levelupCost = new LevelupCost { conditions = new List<Conditions>() } };
				// the build list opens the mini panel on the tapped item
				MonoBehaviourSingleton<CueManager>.Instance.Post(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.OpenMiniPanel).With(new InstitutionMiniPanel.SendData(bakeryItem, Vector3.zero)));
				mini.ToBuild.SendMessage("OnClick");
				Assert.True(game.Run(() => town.Mode == TownDrawModeType.CreateBuildingWait && !UIButtonCustom.IsWaiting()));
				Assert.False(menu.BuildingItem.Ok.isEnabled);
				menu.BuildingItem.Ok.SendMessage("OnClick");
				game.Run(() => false, 0.5);
				Assert.Empty(game.Server.Received("BuildFacility"));

				// Turned about its far corner (5, 1), the bakery (1 x 3) stands on (5, -1)..(5, 1): free. OK builds it.
				menu.BuildingItem.Rotation.SendMessage("OnClick");
				Assert.True(game.Run(() => menu.BuildingItem.Ok.isEnabled && !UIButtonCustom.IsWaiting()));
				menu.BuildingItem.Ok.SendMessage("OnClick");
				Assert.True(game.Run(() => At(town, 5, 0) != null));
				var sent = Assert.Single(game.Server.Received("BuildFacility"));
				Assert.Equal(new long[] { 3003, 5, -1, 1 }, new[] { "facilityId", "startX", "startY", "direction" }.Select(f => Harness.Field(sent, f)));
				Assert.Equal(73, At(town, 5, -1).itemId);
				Assert.Same(At(town, 5, -1), At(town, 5, 1));
				Assert.Null(At(town, 5, 2));
				Assert.Equal(Zentenix.HomeTown.BuildStatus.Building, At(town, 5, 0).status);

				// The road: with (9, 0) under the screen's centre the user taps the road button, presses the town and moves the
				// finger onto the bakery's (5, 0) (the stand-in's pointer is the screen's centre, so the finger's move is the
				// camera's) and lets go: the free cells (9, 0)..(6, 0) are marked, and OK sends BuildRoad from the last of them
				// to the first; the road takes them.
				game.Server.SetAnswer("BuildRoad", new BuildRoad.Response { status = 0, pointInfo = new PointInfo { mp = 400 } });
				Assert.True(game.Run(() => town.Mode == TownDrawModeType.Normal && !UIButtonCustom.IsWaiting()));
				DragTo(town, 9, 0);
				bar.Buttons.Road.SendMessage("OnClick");
				Assert.True(game.Run(() => town.Mode == TownDrawModeType.CreatePath && !UIButtonCustom.IsWaiting()));
				town.dragger.SendMessage("OnPress", true);
				town.gameCamera.transform.localPosition = Centre(5, 0);
				town.dragger.SendMessage("OnPress", false);
				Assert.True(game.Run(() => menu.BuildRoadItem.Ok.isEnabled && !UIButtonCustom.IsWaiting()));
				menu.BuildRoadItem.Ok.SendMessage("OnClick");
				Assert.True(game.Run(() => town.getBuildingGridMap()[6, 0] is DrawnPath));
				sent = Assert.Single(game.Server.Received("BuildRoad"));
				Assert.Equal(new long[] { 6, 0, 9, 0 }, new[] { "startX", "startY", "endX", "endY" }.Select(f => Harness.Field(sent, f)));
				foreach (int x in new[] { 7, 8, 9 }) Assert.IsType<DrawnPath>(town.getBuildingGridMap()[x, 0]);
				Assert.Same(At(town, 5, -1), At(town, 5, 0));   // the bakery keeps its cell

				// The level-up: the finished-facilities list goes to the shop (its row's tap: the next test); the town selects
				// it, asks its detail and the set menu offers the level-up; the level-up panel's OK sends LevelupFacility for the
				// shop, which shows as levelling up.
				game.Server.SetAnswer("LevelupFacility", new LevelupFacility.Response { status = 0, pointInfo = new PointInfo { mp = 350 } });
				MonoBehaviourSingleton<CueManager>.Instance.Post(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectGotoFacility).With(71L));
				Assert.True(game.Run(() => menu.MenuState == HomeTownUISetMenuPanel.SetMenuState.SelectBuilding && !UIButtonCustom.IsWaiting()));
				menu.BuildingSelect.LevelUp.SendMessage("OnClick");
				Assert.True(game.Run(() => levelUp.State == UIElement.ElementState.Opened && !UIButtonCustom.IsWaiting()));
				levelUp.Decide.SendMessage("OnClick");
				Assert.True(game.Run(() => At(town, 3, 0).status == Zentenix.HomeTown.BuildStatus.LevelUpping));
				Assert.Equal(71, Harness.Field(Assert.Single(game.Server.Received("LevelupFacility")), "townItemId"));
			}
		}

		/// <summary>
		/// The menu's Finished button lists the facilities of the GetHomeTownFacilities answer, a row each, and the town
		/// takes input again once the list is open. The shop's row goes to the shop: its set menu comes up and the town can
		/// be dragged. Move picks the shop up; pressed under the screen's centre and dragged to (8, 1), OK sends MoveFacility
		/// with it, that cell and its direction, and it stands on (8, 1)..(9, 2), its old cells free.
		/// </summary>
		[Fact]
		public void TheFinishedListGoesToAFacilityThatIsMovedOntoFreeCells()
		{
			using (var game = new Game())
			{
				var town = Enter(game, out _, out HomeTownUISetMenuPanel menu, out HomeTownUIMenuPanel bar, out _, out InstitutionFinishedListPanel list);
				game.Server.SetAnswer("GetHomeTownFacilities", new GetHomeTownFacilities.Response { status = 0, homeTownFacilityLists = new List<HomeTownFacilityLists>
				{
					new HomeTownFacilityLists { homeTownFacility = new List<HomeTownFacility> { new HomeTownFacility { townItemId = 71, facilityId = 3001 }, new HomeTownFacility { townItemId = 72, facilityId = 3002 } } },
				} });
				game.Server.SetAnswer("MoveFacility", new MoveFacility.Response { status = 0, pointInfo = new PointInfo { mp = 500 } });
				bar.Buttons.FinishedInst.SendMessage("OnClick");
				Assert.True(game.Run(() => list.State == UIElement.ElementState.Opened && GameObject.Find("InputGuardDefault") == null && !UIButtonCustom.IsWaiting()));
				var rows = list.Grid.GetComponentsInChildren<InstitutionFinishedListItem>();
				Assert.Equal(new long[] { 71, 72 }, rows.Select(r => r.facility.townItemId));
				Assert.Contains("Corner shop", rows[0].Name.text);

				rows[0].Selecter.SendMessage("OnClick");
				Assert.True(game.Run(() => menu.MenuState == HomeTownUISetMenuPanel.SetMenuState.SelectBuilding && town.dragger.IsEnable && !UIButtonCustom.IsWaiting()));
				Assert.Null(GameObject.Find("InputGuardDefault"));

				// The camera is on the shop: the finger presses it, moves to (8, 1) and lets go within a frame (the
				// stand-in's pointer lies in the screen's corner for the edge scroll, so a longer hold scrolls the town).
				menu.BuildingSelect.Move.SendMessage("OnClick");
				Assert.True(game.Run(() => town.Mode == TownDrawModeType.CreateBuildingWait && !UIButtonCustom.IsWaiting()));
				town.dragger.SendMessage("OnPress", true);
				town.gameCamera.transform.localPosition = Centre(8, 1);
				EngineLoop.Frame(1 / 60f);
				town.dragger.SendMessage("OnPress", false);
				Assert.True(game.Run(() => menu.BuildingItem.Ok.isEnabled));
				menu.BuildingItem.Ok.SendMessage("OnClick");
				Assert.True(game.Run(() => At(town, 8, 1) != null));
				var sent = Assert.Single(game.Server.Received("MoveFacility"));
				Assert.Equal(new long[] { 71, 8, 1, 0 }, new[] { "townItemId", "startX", "startY", "direction" }.Select(f => Harness.Field(sent, f)));
				Assert.Equal(71, At(town, 8, 1).itemId);
				Assert.Same(At(town, 8, 1), At(town, 9, 2));
				Assert.Null(At(town, 3, 0));
				Assert.Null(At(town, 4, 1));
			}
		}

		/// <summary>
		/// The menu's Warehouse button lists the facilities of the GetWarehouseInfomation answer; closed, the town can be
		/// dragged again. Listed again with (10, 3) under the screen's centre, the bakery's row puts it there: OK sends
		/// MoveFacilityFromWarehouse with it, its cell and direction, and it stands on (10, 3)..(12, 3).
		/// </summary>
		[Fact]
		public void TheDepotListPutsAFacilityBackOnFreeCells()
		{
			using (var game = new Game())
			{
				var town = Enter(game, out _, out HomeTownUISetMenuPanel menu, out HomeTownUIMenuPanel bar, out _, out InstitutionFinishedListPanel list);
				game.Server.SetAnswer("GetWarehouseInfomation", new GetWarehouseInfomation.Response { status = 0, warehouseFacilityLists = new List<WarehouseFacilityLists>
				{
					new WarehouseFacilityLists { warehouseFacility = new List<WarehouseFacility> { new WarehouseFacility { townItemId = 74, facilityId = 3003, facilityType = 2 } } },
				} });
				game.Server.SetAnswer("MoveFacilityFromWarehouse", new MoveFacilityFromWarehouse.Response { status = 0 });
				bar.Buttons.Warehouse.SendMessage("OnClick");
				Assert.True(game.Run(() => list.State == UIElement.ElementState.Opened && !UIButtonCustom.IsWaiting()));
				Assert.False(town.dragger.IsEnable);
				list.CloseButton.SendMessage("OnClick");
				Assert.True(game.Run(() => town.dragger.IsEnable && !UIButtonCustom.IsWaiting()));

				DragTo(town, 10, 3);
				game.Run(() => false, 1);   // the button's cooldown
				bar.Buttons.Warehouse.SendMessage("OnClick");
				Assert.True(game.Run(() => list.State == UIElement.ElementState.Opened && !UIButtonCustom.IsWaiting()));
				var row = Assert.Single(list.Grid.GetComponentsInChildren<InstitutionFinishedListItem>());
				Assert.Contains("Bakery", row.Name.text);
				row.Selecter.SendMessage("OnClick");
				Assert.True(game.Run(() => town.Mode == TownDrawModeType.CreateBuildingWait && menu.BuildingItem.Ok.isEnabled && !UIButtonCustom.IsWaiting()));
				menu.BuildingItem.Ok.SendMessage("OnClick");
				Assert.True(game.Run(() => game.Server.Received("MoveFacilityFromWarehouse").Count > 0));
				var sent = Assert.Single(game.Server.Received("MoveFacilityFromWarehouse"));
				Assert.Equal(new long[] { 74, 10, 3, 0 }, new[] { "townItemId", "startX", "startY", "direction" }.Select(f => Harness.Field(sent, f)));
				Assert.Equal(74, At(town, 10, 3).itemId);
				Assert.Same(At(town, 10, 3), At(town, 12, 3));
			}
		}

		/// <summary>
		/// The grid's arithmetic where the job test does not reach it: the world point each cell is drawn at, and the
		/// cell of points near the corners of its diamond (the job test finds cells from their centres only).
		/// </summary>
		[Fact]
		public void AGridCellAndThePointsInItsDiamondGoBothWays()
		{
			for (int x = -3; x <= 3; x++)
			{
				for (int y = -3; y <= 3; y++)
				{
					Vector3 bottom = TownDrawSceneWorker.GridToWorldPoint3(new GridPoint(x, y));
					Assert.Equal(new Vector3(32f * (x - y), -21f * (x + y), 0f), bottom);
					// the centre, and just inside the left, right, top and bottom corners of the diamond
					var inside = new[] { new Vector3(0, 21), new Vector3(-31, 21), new Vector3(31, 21), new Vector3(0, 41), new Vector3(0, 1) };
					foreach (Vector3 offset in inside)
					{
						GridPoint back = TownDrawSceneWorker.WorldToGridPoint(bottom + offset);
						Assert.Equal(x + "," + y, back.x + "," + back.y);
					}
				}
			}
			// just outside the bottom corner is the cell in front (x+1, y+1)
			GridPoint front = TownDrawSceneWorker.WorldToGridPoint(TownDrawSceneWorker.GridToWorldPoint3(new GridPoint(2, 1)) + new Vector3(0, -1));
			Assert.Equal("3,2", front.x + "," + front.y);
		}

		/// <summary>
		/// The map facilities are placed on (BuildingGridMap) where the job test does not reach it: a facility is found
		/// by a check whose own first cell is free (only its far cell lands on the facility), and clearing the facility
		/// (a move, a cancelled construction) frees its cells.
		/// </summary>
		[Fact]
		public void APlacedFacilityTakesItsCellsUntilItIsCleared()
		{
			var map = new BuildingGridMap();
			var building = new GameObject("Facility").AddComponent<DrawnBuilding>();
			building.position = new GridPoint(4, 5);
			building.width = 2;
			building.height = 3;
			map.PutBuilding(building);

			Assert.True(map.IsExist(new GridPoint(3, 4), new GridPoint(2, 2)));   // (4, 5) is the facility's
			map.ClearBuilding(building);
			Assert.False(map.IsExist(new GridPoint(4, 5), new GridPoint(2, 3)));
		}

		/// <summary>
		/// The price of finishing a construction at once (ApplicationModel.GetBuildCompletePrice, which the task's confirm
		/// panel shows): between two entries of the price table it runs from the lower entry's price to the upper one's,
		/// and past the last entry the last stretch goes on.
		/// </summary>
		[Fact]
		public void TheFinishNowPriceRunsBetweenThePriceTablesEntries()
		{
			using (var game = new Game())
			{
				game.Core();
				Setup.Master("buildCompletePriceSpec", new List<BuildCompletePriceSpec>
				{
					new BuildCompletePriceSpec { BaseSecond = 0, Price = 0 },
					new BuildCompletePriceSpec { BaseSecond = 3600, Price = 10 },
					new BuildCompletePriceSpec { BaseSecond = 7200, Price = 30 },
				});
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.Equal(new[] { 5, 20, 30, 40 }, new[] { 1800L, 5400L, 7200L, 9000L }.Select(model.GetBuildCompletePrice));
			}
		}

		/// <summary>
		/// The status refresh that the way into the town (CoInitViewWait, Top's and the match's return) waits for ends
		/// when the server refuses it too: UpdateUserStatus answering a non-zero status still calls the caller back.
		/// </summary>
		[Fact]
		public void AStatusRefreshTheServerRefusesStillEndsTheWait()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("UpdateUserStatus", new UpdateUserStatus.Response { status = 111 });
				bool finished = false;
				HomeTownSceneWorker.RequestGetUpdateUserStatus(() => finished = true);
				Assert.True(game.Run(() => finished));
				Assert.Single(game.Server.Received("UpdateUserStatus"));
			}
		}
	}
}
