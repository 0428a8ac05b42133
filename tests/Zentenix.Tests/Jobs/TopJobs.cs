// Tests of the main menu (Top) opening after login: TopSceneWorker asks for the user status
// (UpdateUserStatus) before it shows the hometown, applies the answer to ApplicationModel, then sets itself up; once the
// top bar is there it asks the news (GetMainNoticeInfo) and hands flow texts and banners to the top bar.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	public class TopJob
	{
		/// <summary>The user status answer and the Top scene's root object with its worker (the level load creates nothing).</summary>
		static TopSceneWorker Open(Game game)
		{
			game.Server.SetAnswer("UpdateUserStatus", new UpdateUserStatus.Response
			{
				status = 0, userInfo = new UserInfo(), teamInfo = new TeamInfo { teamName = "Harbor Gulls", magnification = 1, pennantDay = 9 },
				pointInfo = new PointInfo(), mapInfo = new List<MapInfo>(), roadInfo = new List<RoadInfo>(), facilityInfo = new List<FacilityInfo>(),
				taskInfo = new List<TaskInfo>(), effectInfo = new List<EffectInfo>(), eventGroupInfo = new List<EventGroup>(),
				scoutBonusInfo = new ScoutBonusInfo(), nextGameInfo = new NextGameInfo(), mainIconInfo = new MainIconInfo(), shopInfo = new ShopInfo(),
				updateBannerTime = "2026-12-13 12:00:00", monument = 1, scheduleUpdating = UpdateUserStatus.Response.SCHEDULEUPDATING_ON,
			});
			return Scene();
		}

		/// <summary>The Top scene's root object with its worker and the prefab's event effect panel.</summary>
		internal static TopSceneWorker Scene()
		{
			var go = new GameObject("TopSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<TopSceneWorker>();
			worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
			// The prefab's event effect panel (the list of effects in force, none here).
			var effects = worker.EffectPanel = Prefab.Add<EventEffectPanel>(go, "Panel_Event_Effect");
			var scroll = Prefab.Add<UIScrollView>(effects.gameObject, "Scroll View");
			scroll.verticalScrollBar = Prefab.Add<UIScrollBar>(effects.gameObject, "Scroll Bar");
			effects.ScrollView = scroll.gameObject;
			effects.NoEffectCaption = Setup.Ui(effects.gameObject, "Label_NoEffect");
			effects.CloseButton = Prefab.Add<UIButton>(effects.gameObject, "Button_Close");
			go.SetActive(true);
			return worker;
		}

		[Fact]
		public void OpensAfterApplyingTheUserStatusTheServerGives()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var worker = Open(game);

				// Top holds its opening until the hometown it adds is ready; the test stands in for that scene once
				// the status has been applied (the hometown's worker is tested in HomeTownJobs.cs).
				Assert.True(game.Run(() => MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName == "Harbor Gulls"));
				Assert.False(worker.GetInitComplete());
				HomeTownSceneWorker.isHomeTownReady = true;
				try
				{
					Assert.True(game.Run(() => worker.GetInitComplete()));
				}
				finally
				{
					HomeTownSceneWorker.isHomeTownReady = false;
				}
				// The status is asked with the fortune reset and the flexible secretary skipped.
				var sent = game.Server.Received("UpdateUserStatus")[0];
				Assert.Equal(0L, Convert.ToInt64(sent["lotteryState"]));
				Assert.Equal(1L, Convert.ToInt64(sent["isNotGetFlexibleSecretary"]));
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.Equal("Harbor Gulls", model.teamInfo.teamName);
				Assert.Equal(9, model.teamInfo.pennantDay);
				Assert.Equal("2026-12-13 12:00:00", model.updateBannerTime);
				Assert.Equal(1, model.monumentStatus);
				Assert.True(model.scheduleUpdating);
			}
		}

		/// <summary>
		/// The TopBar scene's root with its worker as the prefab holds it: the help button, owner grade, the labels its
		/// references write, the shop button, the news controller and the banner controller with its two strips (the
		/// banner prefab under an inactive object, as assets are not in the scene).
		/// </summary>
		internal static TopBarSceneWorker TopBar()
		{
			var go = new GameObject("TopBarSceneWorker");
			go.SetActive(false);
			var bar = go.AddComponent<TopBarSceneWorker>();
			bar.Root = new GameObject("UI Root : TopBar").AddComponent<UIRoot>();
			Setup.Ui(bar.Root.gameObject, "Top_Bar_New/Button_Help");
			Setup.Ui(bar.Root.gameObject, "Owner_Grade");
			bar.TopBarArea = Setup.Ui(bar.Root.gameObject, "Top_Bar_New");
			Prefab.Widgets(bar, "Widget", "Widgets", "References");
			bar.References.TukuButton.gameObject.AddComponent<BoxCollider>();
			bar.References.OwnerLevelRemaining = new List<GameObject>();
			bar.Prefabs = new TopBarSceneWorker.PrefabGroup();
			foreach (var f in typeof(TopBarSceneWorker.ReferenceCollection).GetFields())
			{
				if (f.FieldType == typeof(PropertyReference)) f.SetValue(bar.References, new PropertyReference(Prefab.Add<UILabel>(go, "Label_" + f.Name), "text"));
			}
			Prefab.Add<TopNewsController>(go, "News");

			var assets = new GameObject("Assets");
			assets.SetActive(false);
			var banner = new GameObject("Banner");
			banner.transform.parent = assets.transform;
			banner.AddComponent<UITexture>();
			banner.AddComponent<BoxCollider>();
			banner.AddComponent<UIDragScrollView>();
			banner.AddComponent<BannerPanel>();
			var banners = Prefab.Add<BannerController>(go, "Banners");
			banners.PlayTweener = banners.gameObject.AddComponent<UIPlayTween>();
			banners.goContain = Setup.Ui(banners.gameObject, "Contain");
			var h = banners.panelH = Prefab.Add<BannerHorizonalPanel>(banners.goContain, "Panel_H");
			// Its own Awake hides UIElement's, so its serialized settings are what the prefab holds.
			h.Basic = new UIElement.BasicField();
			h.scrollView = Prefab.Add<UIScrollView>(h.gameObject, "Scroll View");
			h.goBannerContain = Prefab.Add<UIWrapContent>(h.scrollView.gameObject, "Grid").gameObject;
			h.prefabBanner = banner;
			h.goButtonOpen = Setup.Ui(h.gameObject, "Button_Open");
			h.goButtonOpen.AddComponent<BoxCollider>();
			h.labelBannerNum = Prefab.Add<UILabel>(h.gameObject, "Label_Num");
			var v = banners.panelV = Prefab.Add<BannerVerticalPanel>(banners.goContain, "Panel_V");
			v.scrollView = Prefab.Add<UIScrollView>(v.gameObject, "Scroll View");
			v.prefabBanner = banner;
			v.goButtonClose = Setup.Ui(v.gameObject, "Button_Close");
			v.goButtonClose.AddComponent<BoxCollider>();
			v.goPanel = Setup.Ui(v.gameObject, "Panel");
			v.labelBannerNum = Prefab.Add<UILabel>(v.gameObject, "Label_Num");
			bar.Widgets.bannerController = banners;
			new GameObject("BannerManager").AddComponent<BannerManager>();
			go.SetActive(true);
			return bar;
		}

		static BannerInfo Banner(Game game, string name, CommonDefine.Transition transition)
		{
			return new BannerInfo { path = game.Server.BaseUrl + "banner/" + name + ".png", transition1 = (int)transition, startTime = "2026-12-01 00:00:00", endTime = "2031-12-31 00:00:00", url = "" };
		}

		/// <summary>
		/// Right after login, once the top bar is there, Top asks its first calls (GetMainNoticeInfo among them) and hands
		/// the news on: the flow texts to the model and, through the top bar's news controller, the first one to the main
		/// menu's telop; tournament banners are kept apart for the tournament button and only the others fill the top
		/// bar's banner strips; the tournaments' statuses are paired up to the shorter of the two lists.
		/// </summary>
		[Fact]
		public void TheNewsAndBannersTheServerGivesReachTheTopBar()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("GetMainNoticeInfo", new GetMainNoticeInfo.Response
				{
					status = 0, flowTextInfoList = new List<FlowTextInfo> { new FlowTextInfo { text = "Opening day is near" }, new FlowTextInfo { text = "Scout fair" } },
					bannerInfoList = new List<BannerInfo> { Banner(game, "cup", CommonDefine.Transition.TOURNAMENT), Banner(game, "scout", CommonDefine.Transition.ShopGacha), Banner(game, "shop", CommonDefine.Transition.ShopShop) },
				});
				game.Server.SetAnswer("GetTournamentMainStatus", new GetTournamentMainStatus.Response { status = 0, tournamentStatus = new List<int> { 1, 0, 1 }, entryStatus = new List<int> { 1, 0 } });
				var telop = Harness.Listen<MainMenuCue>(Cue.Stream.MainMenu);
				TutorialJob.Logos();
				// Master data of the asset step: the owner levels (none here).
				Setup.Master("ownerLevelSpec", new List<OwnerLevelSpec>());
				var worker = Open(game);
				HomeTownSceneWorker.isHomeTownReady = true;
				try
				{
					Assert.True(game.Run(() => worker.GetInitComplete()));
					var bar = TopBar();
					var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
					Assert.True(game.Run(() => model.tournamentStatusList.Count > 0 && bar.Widgets.bannerController.panelH.labelBannerNum.text == "2"));
					Assert.Single(game.Server.Received("GetMainNoticeInfo"));
					Assert.Equal(new[] { "Opening day is near", "Scout fair" }, model.flowTextInfoList.ConvertAll(t => t.text));
					var news = telop.Got.FindLast(c => c.id == (int)MainMenuCue.Id.UpdateNews);
					Assert.Equal("Opening day is near", ((FlowTextInfo)news.parameter).text);
					Assert.Equal(new[] { game.Server.BaseUrl + "banner/cup.png" }, model.tournamentBannarInfoList.ConvertAll(b => b.path));
					// Two banners: the vertical list shows both; the wide strip repeats them to fill its wrap (four items).
					Assert.Equal("2", bar.Widgets.bannerController.panelV.labelBannerNum.text);
					Assert.Equal(4, bar.Widgets.bannerController.panelH.goBannerContain.transform.childCount);
					Assert.Equal(2, model.tournamentStatusList.Count);
					Assert.True(model.tournamentStatusList[0].isEntry);
					Assert.Equal(1, model.tournamentStatusList[0].status);
					Assert.False(model.tournamentStatusList[1].isEntry);
				}
				finally
				{
					HomeTownSceneWorker.isHomeTownReady = false;
				}
			}
		}

		/// <summary>
		/// Once the top bar is there, Top asks GetStrengtheningMenuInfo and hands its states (0 none, then the usable
		/// ones: practice and study abroad 1 able, 2 full; support 1 able; original player 2 able; fan club 3 able) to
		/// the main menu: each power-up button shows its status text, and the power-up button its info badge.
		/// </summary>
		[Fact]
		public void TheStrengtheningStatesTheServerGivesShowOnTheMainMenu()
		{
			using (new Rules.FirstTexts(TextId.MAIN_MAINMENU_STATUS_TRANING_OK, "practice", TextId.MAIN_MAINMENU_STATUS_STUDY_ABROAD_FULL, "abroad full",
				TextId.MAIN_MAINMENU_STATUS_SUPPORT, "soul %%" + (int)TextWildCard.POWERUP_MENU_SUPPORT_STATUS_BASEBALLSOUL + "%%",
				TextId.MAIN_MAINMENU_STATUS_ORIGINAL_OK, "original", TextId.MAIN_MAINMENU_STATUS_FANCLUB_OK, "fans"))
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("GetStrengtheningMenuInfo", new GetStrengtheningMenuInfo.Response
				{
					status = 0, practiceState = 1, studyAbroadState = 2, supportRoomState = 1, trainOriginalState = 2, fanClubState = 3, baseballSoul = 500,
				});
				var cues = Harness.Listen<MainMenuCue>(Cue.Stream.MainMenu);
				var worker = Open(game);
				HomeTownSceneWorker.isHomeTownReady = true;
				try
				{
					Assert.True(game.Run(() => worker.GetInitComplete()));
					TopBar();
					Assert.True(game.Run(() => cues.First((int)MainMenuCue.Id.UpdatePowerUpMenu) != null));
				}
				finally
				{
					HomeTownSceneWorker.isHomeTownReady = false;
				}

				// The main menu, its widgets as its prefab holds them, takes Top's cue.
				var go = new GameObject("MainMenuPanel");
				go.SetActive(false);
				var menu = go.AddComponent<MainMenuPanel>();
				Serialized.Widgets(menu);
				var widgets = menu.FunctionWidgets;
				widgets.PowerUp.InfoIcon.gameObject.SetActive(false);
				menu.OnReceivedCue(cues.First((int)MainMenuCue.Id.UpdatePowerUpMenu));

				Assert.Equal("practice", widgets.Traning.Status.text);
				Assert.Equal("abroad full", widgets.StudyAbroad.Status.text);
				Assert.Equal("soul 500", widgets.Support.Status.text);
				Assert.Equal("original", widgets.Original.Status.text);
				Assert.Equal("fans", widgets.FanClub.Status.text);
				Assert.True(widgets.PowerUp.InfoIcon.gameObject.activeSelf);
			}
		}
	}
}
