// Tests of login bonus and passport, options, information, item
// inventory, shortcut menu and logout, each through its own worker or window. (Top and the tutorial are tested in TopJobs.cs
// and TutorialJobs.cs.) The event player's quest-clear events, its operations' scenes and the pennant
// trophy are tested beside the passport's.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Rules;

namespace Zentenix.Tests.Jobs
{
	static class Menu
	{
		/// <summary>
		/// The core scene with a user logged in as the title does it (LoginService's answer imported, then
		/// ApplicationCore.OnLogin runs the master-data load; the spec assets are not in this build, so it loads none).
		/// </summary>
		public static void LogIn(Game game)
		{
			game.Core();
			LoginSceneWorker.ImportLoginServiceResponce(Session.LoginAnswer(new UserInfo { ownerName = "Owner", ownerLevel = 5 }, new TeamInfo { magnification = 1 }, new PointInfo()));
			MonoBehaviourSingleton<ApplicationCore>.Instance.OnLogin();
			Assert.True(game.Run(() => ApplicationCore.dataReady, 15), "master data");
		}

		/// <summary>Logs in, then adds the scene as the program does and creates its root object with the worker.</summary>
		public static T Open<T>(Game game, ScenePattern pattern, params object[] args) where T : SceneWorker
		{
			LogIn(game);
			SceneManager.AddScene(pattern, args);
			game.Run(() => false, 0.2);
			return new GameObject(typeof(T).Name).AddComponent<T>();
		}

		/// <summary>The object at a slash-joined path under the parent, made as the prefab holds it.</summary>
		public static GameObject Path(GameObject parent, string path)
		{
			foreach (string name in path.Split('/'))
			{
				Transform found = parent.transform.Find(name);
				if (found == null)
				{
					var go = new GameObject(name);
					go.transform.parent = parent.transform;
					found = go.transform;
				}
				parent = found.gameObject;
			}
			return parent;
		}

		public static T Add<T>(GameObject parent, string path) where T : Component
		{
			return Path(parent, path).AddComponent<T>();
		}

		/// <summary>
		/// An AppUIWindow's panel set as its prefab holds it: the panel, and the "Control" buttons whose OnClick
		/// play tweens open (group 1) and close (group 2) the panel.
		/// </summary>
		public static GameObject Window(GameObject root, string set, string panel)
		{
			var setObject = Path(root, set);
			var panelObject = Path(setObject, panel);
			panelObject.AddComponent<UIWidget>();
			for (int group = 1; group <= 2; group++)
			{
				var fade = panelObject.AddComponent<TweenAlpha>();
				fade.tweenGroup = group;
				fade.duration = 0.1f;
				fade.enabled = false;
				var button = Path(setObject, group == 1 ? "Control/Button_Open" : "Control/Button_Close");
				button.AddComponent<UIButton>();
				var play = button.AddComponent<UIPlayTween>();
				play.trigger = AnimationOrTween.Trigger.OnClick;
				play.tweenTarget = panelObject;
				play.tweenGroup = group;
			}
			return setObject;
		}

		/// <summary>
		/// The event player Top starts for the login's event groups (one group of these events), over a layered window of
		/// the screen (WindowManager darkens behind the newest one); the worker reads the groups when it starts, on the next frame.
		/// </summary>
		public static EventPlayerSceneWorker EventPlayer(Game game, params EventInfo[] events)
		{
			var worker = Open<EventPlayerSceneWorker>(game, ScenePattern.EventPlayer);
			var screen = new GameObject("Panel_Main");
			screen.transform.parent = MonoBehaviourSingleton<WindowManager>.Instance.Root.transform;
			screen.AddComponent<UIPanel>();
			screen.AddComponent<UILayeredWindow>().EnableLayered();
			worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
			MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo = new List<EventGroup> { new EventGroup { eventInfoList = new List<EventInfo>(events) } };
			return worker;
		}

		/// <summary>A button of the scene whose onClick calls the handler, tapped as UICamera delivers a tap.</summary>
		public static void Tap(GameObject parent, string name, EventDelegate.Callback handler)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			var button = go.AddComponent<UIButton>();
			EventDelegate.Add(button.onClick, handler);
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	public class LogoutJob
	{
		[Fact]
		public void YesSignsOutAndReturnsToLogin()
		{
			using (var game = new Game())
			{
				var worker = Menu.Open<LogoutSceneWorker>(game, ScenePattern.Logout);
				worker.Widgets = new LogoutSceneWorker.WidgetsGroup { MainPanel = new GameObject("MainPanel").AddComponent<UIPanel>() };
				// The farewell event's player (its secretary is art, not in this build): the user skips it.
				var player = new GameObject("SimpleEventPlayer").AddComponent<SimpleEventPlayer>();
				player.SkipMode = true;
				worker.Prefabs = new LogoutSceneWorker.PrefabGroup { SimpleEventPlayer = player.gameObject };
				game.Server.SetAnswer("LogoutService", new LogoutService.Response { status = 0 });

				Menu.Tap(worker.gameObject, "Button_Yes", worker.OnClick);

				// ResetScene(Login): every worker goes and the "ApplicationCore" scene is loaded again (Login is added to it).
				Assert.True(game.Run(() => !worker && Application.loadedLevelName == SceneName.GetName(ScenePattern.ApplicationCore)));
				Assert.Single(game.Server.Received("LogoutService"));
				Assert.Empty(SceneManager.GetWorkerList());
			}
		}
	}

	public class PassportJob
	{
		/// <summary>
		/// The login's passport event (HOMETOWN_TSUKUDAMA) in the event player: it asks GetTsukudamaPassportData and
		/// PresentTsukudamaPassport in one batch, loads the passport scene from its bundle and opens the window with the
		/// answer; the player goes on when the window is closed.
		/// </summary>
		[Fact]
		public void StampsTheDaysTakenAndGreysTheDaysThePassCannotReach()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				game.Server.SetAnswer("GetTsukudamaPassportData", new GetTsukudamaPassportData.Response { status = 0, dayCount = 5, getCount = 3, endCount = 30, startAt = "2031/04/01", endAt = "2031/04/30" });
				game.Server.SetAnswer("GetUnknownGames", new GetUnknownGames.Response { status = 0, gameResults = new List<GameResult>() });
				var prefab = new GameObject(TsukudamaPassportSceneManager.m_uiRootTsukudamaPassportPrefabName);
				prefab.SetActive(false);
				var set = Menu.Window(prefab, "Panel_Set_TsukutamaPass", "Panel_TsukutamaPass");
				Menu.Add<UILabel>(set, "Panel_TsukutamaPass/Label_Limit");
				Menu.Add<UIButton>(set, "Panel_TsukutamaPass/Button_Close");
				for (int day = 1; day <= 30; day++)
				{
					string panel = "Panel_TsukutamaPass/Panel_Set_Bonus/Panel_Bonus_Day" + day;
					Menu.Path(set, panel + "/Icon_Get").SetActive(false); // the stamp, hidden until a day is taken
					Menu.Add<UISprite>(set, panel + "/Bonus_BG");
					Menu.Add<UILabel>(set, panel + "/Label_Num_Day");
				}
				game.Server.SetAsset("operation/loginbonustsukutamapass", AssetBundle.Build(prefab));
				var passport = new EventInfo { eventId = 1, userEventId = 31, specificOperation = (int)Zentenix.Define.Event.SpecificOperation.HOMETOWN_TSUKUDAMA, effectSet = new EventEffectSet() };
				var worker = Menu.EventPlayer(game, passport);
				GameObject pass = null;
				Func<int, GameObject> icon = day => pass.FindChildPath("Panel_Set_Bonus/Panel_Bonus_Day" + day + "/Icon_Get");
				Func<int, Color> bg = day => pass.FindChildPath("Panel_Set_Bonus/Panel_Bonus_Day" + day + "/Bonus_BG").GetComponent<UISprite>().color;

				Assert.True(game.Run(() =>
				{
					var scene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<TsukudamaPassportSceneManager>();
					pass = scene == null || scene.SceneRoot == null ? null : scene.SceneRoot.FindChildPath("Panel_Set_TsukutamaPass/Panel_TsukutamaPass");
					return pass != null && icon(1).activeSelf;
				}));
				Assert.Single(game.Server.Received("PresentTsukudamaPassport"));
				// Days before today's (the 3rd) are stamped; later days are not.
				Assert.True(icon(2).activeSelf);
				Assert.False(icon(4).activeSelf);
				// 5 days gone with 3 taken: 2 days missed, so the last 2 of the 30 cannot be reached and are greyed.
				Assert.NotEqual(bg(28), bg(29));
				Assert.Equal(bg(29), bg(30));
				Assert.Equal(bg(4), bg(28));

				// The pass is not expired (day 5 of 30): the close button closes the window and the player ends.
				pass.FindChildPath("Button_Close").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Assert.True(game.Run(() => worker == null));
			}
		}
	}

	public class QuestClearEventJob
	{
		/// <summary>
		/// A quest-clear event of the login's groups in the event player, its secretary line tapped
		/// through: a rookie quest cleared (701) takes that quest's present (GetQuestPresent of the quest); the daily
		/// quests completed (702) and all rookie quests cleared (703) take the all-clear present (GetQuestPresent,
		/// clearType 1, of the daily or rookie quests). The player then ends.
		/// </summary>
		[Theory]
		[InlineData(Zentenix.Define.Event.SpecificOperation.RookieQuestClear, Zentenix.Event.QuestEventType.RookieQuest, 7, 0)]
		[InlineData(Zentenix.Define.Event.SpecificOperation.DailyQuestClear, Zentenix.Event.QuestEventType.DailyQuest, 0, 1)]
		[InlineData(Zentenix.Define.Event.SpecificOperation.AllQuestClear, Zentenix.Event.QuestEventType.RookieQuest, 0, 1)]
		public void TakesThePresentOfTheQuestsClearedAndEnds(Zentenix.Define.Event.SpecificOperation operation, Zentenix.Event.QuestEventType quests, int questId, int clearType)
		{
			using (var game = new Game())
			{
				var panels = new List<Component>();
				foreach (string name in new[] { "EV_GAME_ROOKIEQUEST_CLEARED", "EV_GAME_DAILYQUEST_COMPLETE", "EV_GAME_ROOKIEQUEST_ALL_CLEARED" })
				{
					var panel = new GameObject(name).AddComponent<EventPanelQuestClear>();
					Serialized.Widgets(panel);
					// The caption the daily all-clear fills.
					Menu.Add<UILabel>(panel.gameObject, "EventWindow/Panel/Caption/Label/Label_YP");
					Menu.Add<UISprite>(panel.gameObject, "EventWindow/Panel/Caption/Label/Icon");
					panels.Add(panel);
				}
				var worker = EventSceneJob.Player(game, operation, panels.ToArray());
				var yp = new List<QuestPresentInfo> { new QuestPresentInfo { presentType = (int)CommonDefine.PresentType.YellPoint, presentCount = 500 } };
				Setup.Master("questRookieSpecDic", new Dictionary<long, QuestRookieSpec> { { 7, new QuestRookieSpec { QuestId = 7, QuestTitle = "QUEST_7" } } });
				// The YP present's icon comes from the special-item master.
				Setup.Master("specialItemInfoSpecDic", new Dictionary<int, SpecialItemInfoSpec>());
				game.Server.SetAnswer("GetRookieQuest", new GetRookieQuest.Response { status = 0, rookieQuestInfo = new List<QuestInfo> { new QuestInfo { questId = 7, questLv = 1, clear = 1, presents = yp } } });
				game.Server.SetAnswer("GetQuestAllClearInfo", new GetQuestAllClearInfo.Response { status = 0, presentInfo = yp });

				// The user taps the secretary's line on until the player ends.
				Assert.True(EventSceneJob.Reaches(game, worker, () => worker == null), string.Join(",", game.Server.ReceivedNames()));
				var present = Assert.Single(game.Server.Received("GetQuestPresent"));
				Assert.Equal((long)quests, Harness.Field(present, "type"));
				Assert.Equal(questId, Harness.Field(present, "id"));
				Assert.Equal(clearType, Harness.Field(present, "clearType"));
			}
		}
	}

	public class EventSceneJob
	{
		/// <summary>The event player with one event of the login's groups, the secretary and these event panels served from their bundles.</summary>
		internal static EventPlayerSceneWorker Player(Game game, Zentenix.Define.Event.SpecificOperation operation, params Component[] panels)
		{
			var worker = Menu.EventPlayer(game, new EventInfo { eventId = 1, userEventId = 42, specificOperation = (int)operation, serifs1 = 110001, serifs2 = 110001, effectSet = new EventEffectSet() });
			worker.MainPanel = Prefab.Add<UIPanel>(worker.Root.gameObject, "Panel_Main");
			worker.SecretaryOpenAnimeDelay = 0f;
			var assets = new GameObject("Assets");
			assets.SetActive(false);
			TutorialJob.ServeSecretary(game, assets);
			foreach (var panel in panels)
			{
				panel.transform.parent = assets.transform;
				game.Server.SetAsset("operation/eventpanel/" + panel.name.ToLowerInvariant(), AssetBundle.Build(panel.gameObject));
			}
			return worker;
		}

		/// <summary>Taps every secretary line on until the scene is reached.</summary>
		internal static bool Reaches(Game game, EventPlayerSceneWorker worker, Func<bool> scene)
		{
			return game.Run(() =>
			{
				foreach (var secretary in worker.MainPanel.GetComponentsInChildren<SecretaryPanel>())
				{
					if (secretary.State == SecretaryPanel.PanelState.Playing) secretary.Buttons.NextText.SendMessage("OnClick");
				}
				return scene();
			});
		}

		/// <summary>
		/// An event's operation leads the event player to its own scene: today's unseen results (100) open the
		/// result list for today's games, the login (1) greets and then updates the top bar's points, the season summary
		/// (214) asks for the standings table (GetSeasonSumResult, type 1).
		/// </summary>
		[Theory]
		[InlineData(Zentenix.Define.Event.SpecificOperation.UnseenGameToday)]
		[InlineData(Zentenix.Define.Event.SpecificOperation.Login)]
		[InlineData(Zentenix.Define.Event.SpecificOperation.SeasonSummary)]
		public void EachOperationReachesItsScene(Zentenix.Define.Event.SpecificOperation operation)
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetUnknownGames", new GetUnknownGames.Response { status = 0, gameResults = new List<GameResult> { new GameResult { gameId = 1 } } });
				game.Server.SetAnswer("GetGameDateTime", new GetGameDateTime.Response { status = 0, gameDateTime = "2031/04/01 12:00:00" });
				var worker = Player(game, operation);
				var bar = Harness.Listen<TopBarCue>(Cue.Stream.TopBar);
				var scenes = new Dictionary<Zentenix.Define.Event.SpecificOperation, Func<bool>>
				{
					{ Zentenix.Define.Event.SpecificOperation.UnseenGameToday, () => SceneManager.GetParameter(ScenePattern.Result) is object[] day && (Zentenix.Result.ResultListDataType)day[0] == Zentenix.Result.ResultListDataType.Today },
					{ Zentenix.Define.Event.SpecificOperation.Login, () => bar.First((int)TopBarCue.Id.UpdatePoint) != null },
					{ Zentenix.Define.Event.SpecificOperation.SeasonSummary, () => game.Server.Received("GetSeasonSumResult").Exists(r => Harness.Field(r, "type") == 1) },
				};

				Assert.True(Reaches(game, worker, scenes[operation]), string.Join(",", game.Server.ReceivedNames()));
			}
		}

		/// <summary>
		/// The pennant's end (PennantEnd) with the user's team first in league B shows the
		/// pennant result, the titles and the season reward, then the trophy scene with the B-league pennant trophy.
		/// </summary>
		[Fact]
		public void APennantWonInLeagueBShowsItsTrophy()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetEventTeamResult", new GetEventTeamResult.Response { status = 0, region = new PennantTeamRegion { season = 3, leagueRank = (int)CommonDefine.League.B }, resultList = new List<TeamResult> { new TeamResult { rank = 1 } } });
				var trophies = new GameObject("EV_SEASON_TROPHIES").AddComponent<EventPanelTrophies>();
				Serialized.Widgets(trophies);
				var panels = new List<Component> { trophies };
				foreach (string name in new[] { "EventPanel_dummy", "EV_SEASON_INFO_SUMMARY_CURRENT_PENNANT", "EV_SEASON_INFO_MEDALS_BATTER", "EV_SEASON_INFO_MEDALS_PITCHER" })
				{
					panels.Add(new GameObject(name).AddComponent<EventPanel>());
				}
				var worker = Player(game, Zentenix.Define.Event.SpecificOperation.PennantEnd, panels.ToArray());
				EventPanelTrophies shown = null;

				// The trophy panel opens once it holds its trophy.
				Assert.True(Reaches(game, worker, () => (shown = worker.MainPanel.GetComponentInChildren<EventPanelTrophies>()) != null && shown.State != EventPanel.PanelState.Deactive), string.Join(",", game.Server.ReceivedNames()));
				Assert.All(shown.TorophySprite, sprite => Assert.Equal("TROPHY_SEASON_REGULAR_B", sprite.spriteName));
			}
		}

		/// <summary>
		/// The season summary (214) whose GetSeasonSumResult has no season results still goes on after the
		/// D-rank picture to the one-league table and the items brought home (GetItemAcquisitionInfo).
		/// </summary>
		[Fact]
		public void ASeasonSummaryWithoutSeasonResultsTakesTheItemsHome()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetSeasonSumResult", new GetSeasonSumResult.Response { status = 0, seasonResults = new List<SeasonResult>(), itemCount = 1 });
				var panels = new List<Component>();
				foreach (string name in new[] { "EV_SEASON_SEASON_RESULT_D", "EV_SEASON_SUMMARY_1WEEK", "EV_SEASON_ITEM_GET" })
				{
					panels.Add(new GameObject(name).AddComponent<EventPanel>());
				}
				var worker = Player(game, Zentenix.Define.Event.SpecificOperation.SeasonSummary, panels.ToArray());

				Assert.True(Reaches(game, worker, () => game.Server.Received("GetItemAcquisitionInfo").Count > 0), string.Join(",", game.Server.ReceivedNames()));
			}
		}
	}

	public class OptionJob
	{
		static OptionSceneWorker Open(Game game)
		{
			Menu.LogIn(game);
			SceneManager.AddScene(ScenePattern.Option);
			game.Run(() => false, 0.2);
			var go = new GameObject("OptionSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<OptionSceneWorker>();
			worker.Root = Menu.Add<UIRoot>(go, "UI_Root_Option");
			worker.OpenWindowObject = Menu.Path(worker.Root.gameObject, "Option");
			worker.CustomerCodeRoot = Menu.Path(worker.OpenWindowObject, "CustomerCode");
			worker.CustomerCode = Menu.Add<UILabel>(worker.CustomerCodeRoot, "Label_Code");
			worker.ScrollView = Menu.Add<UIScrollView>(worker.OpenWindowObject, "Scroll View");
			worker.ScrollView.gameObject.AddComponent<UIPanel>();
			worker.ListItemRoot = Menu.Path(worker.ScrollView.gameObject, "Grid");
			worker.ListItemRoot.AddComponent<UIGrid>();
			var row = new GameObject("OptionListItem");
			var item = row.AddComponent<OptionListItem>();
			item.Title = Menu.Add<UILabel>(row, "Label_Title");
			item.Button = Menu.Add<UIButtonCustom>(row, "Button");
			item.Button.gameObject.AddComponent<UIPlayTween>();
			row.AddComponent<TweenPosition>();
			worker.OptionListItem = row;
			worker.SettingDialogs = new List<GameObject>();
			worker.CloseButton = Menu.Add<UIButtonCustom>(worker.OpenWindowObject, "Button_Close");
			go.SetActive(true);
			return worker;
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void ListsOneRowPerOptionTheServerEnables(int campaign)
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetOptionSetting", new GetOptionSetting.Response { status = 0, customerCode = 123456789012L, push = new List<int>(), isEnableCampaignButton = campaign });
				var worker = Open(game);

				Assert.True(game.Run(() => worker.ListItemRoot.transform.childCount > 0));
				// DataPassword, CustomerCode, License, Support, Sound; the campaign row only when the server enables it.
				Assert.Equal(5 + campaign, worker.ListItemRoot.transform.childCount);
				Assert.Single(game.Server.Received("GetOptionSetting"));
			}
		}

		/// <summary>
		/// The takeover password row opens OptionPasswordDialog with the password the settings hold; Re-get asks in the
		/// two-button dialog, whose OK (its left button) sends GetOptionNewPassword and shows the new password.
		/// </summary>
		[Fact]
		public void ReissuingThePasswordSendsGetOptionNewPasswordAndShowsTheNewOne()
		{
			using (new FirstTexts(TextId.OPTION_TAKEOVER_CUSTOMERPASS_CODE, "%%" + (int)TextWildCard.CUSTOMER_PASSWORD + "%%"))
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetOptionSetting", new GetOptionSetting.Response { status = 0, password = "OLD-PASS", push = new List<int>() });
				game.Server.SetAnswer("GetOptionNewPassword", new GetOptionNewPassword.Response { status = 0, password = "NEW-PASS" });
				var worker = Open(game);
				Prefab.DialogRoot();
				var dialog = PanelParts.Panel<OptionPasswordDialog>(worker.Root, "Panel_DataPassword", d => d.IntroDialogAnime = Menu.Add<UIPlayTween>(d.gameObject, "Anime").gameObject);
				worker.SettingDialogs = new List<GameObject> { null, null, null, dialog.gameObject };
				Assert.True(game.Run(() => worker.ListItemRoot.transform.childCount > 0));

				// The first row is the takeover password's.
				worker.ListItemRoot.transform.GetChild(0).GetComponent<OptionListItem>().Button.SendMessage("OnClick");
				Assert.Equal("OLD-PASS", dialog.DataPassword.text);
				game.Run(() => false, 0.4); // a button of the project takes no click for 0.35 s after one
				dialog.ReGetButton.SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				game.Run(() => false, 0.3);
				Prefab.OpenDialog().Buttons.TwoRed.SendMessage("OnClick");

				Assert.True(game.Run(() => dialog.DataPassword.text == "NEW-PASS"));
				Assert.Single(game.Server.Received("GetOptionNewPassword"));
			}
		}

		/// <summary>
		/// An error answer to GetOptionSetting shows the error dialog for its status and ends the scene instead of
		/// reading the settings it did not get.
		/// </summary>
		[Fact]
		public void AnErrorAnswerToTheSettingsEndsTheScene()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetOptionSetting", new GetOptionSetting.Response { status = 9001, push = new List<int>() });
				var worker = Open(game);
				Prefab.DialogRoot();

				Assert.True(game.Run(() => worker == null && Prefab.OpenDialog() != null));
				Assert.Single(game.Server.Received("GetOptionSetting"));
			}
		}
	}

	public class InformationJob
	{
		/// <summary>
		/// The information scene's board button asks GetWebSessionId; an error answer shows the server error dialog for
		/// its status instead of the page, and the window's close ends the scene.
		/// </summary>
		[Fact]
		public void AnErrorAnswerToTheBoardButtonShowsTheServerErrorAndEndsTheScene()
		{
			using (new FirstTexts(TextId.ERROR_SERVER_WITH_CODE, "Server error %%3%%"))
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetWebSessionId", new GetWebSessionId.Response { status = 9001, sessionId = string.Empty });
				// The root the worker loads from the information bundle.
				var prefab = new GameObject("UI_Root_Information");
				prefab.SetActive(false);
				prefab.AddComponent<UIRoot>();
				var set = Menu.Window(prefab, "Panel_Set_Information", "Panel_Information");
				Menu.Add<UIButton>(set, "Panel_Information/Button_Bulletin_Board");
				Menu.Add<UIButton>(set, "Panel_Information/Button_Close");
				game.Server.SetAsset("operation/information/ui_root_information", AssetBundle.Build(prefab));
				var worker = Menu.Open<InformationSceneWorker>(game, ScenePattern.Information);
				MonoBehaviourSingleton<SystemSetting>.Instance.isBulletinBoardActive = true;
				Prefab.DialogRoot();

				Assert.True(game.Run(() => worker.Root != null));
				game.Run(() => false, 0.5);
				worker.Root.gameObject.FindChildPath("Panel_Set_Information/Panel_Information/Button_Bulletin_Board").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

				Assert.True(game.Run(() => worker == null && Prefab.OpenDialog() != null));
				Assert.Equal("Server error 9001", Prefab.OpenDialog().Explanation);
				Assert.Single(game.Server.Received("GetWebSessionId"));
			}
		}
	}

	public class ItemInventoryJob
	{
		static GameObject Root()
		{
			var root = new GameObject("ui_root_iteminventory");
			var set = Menu.Window(root, "Panel_Set_ItemInventory", "Panel_ItemInventory");
			string list = "Panel_ItemInventory/Item_List/";
			Menu.Add<UIButton>(set, list + "Button_Page/Button_Next");
			Menu.Add<UIButton>(set, list + "Button_Page/Button_Back");
			for (int i = 1; i <= 5; i++) Menu.Add<UIButton>(set, list + "Tab/Button_Tab_" + i);
			Menu.Add<UIButton>(set, "Panel_ItemInventory/Sidebar/Button_Main");
			Menu.Add<UILabel>(set, list + "Label_No_Item");
			Menu.Add<UILabel>(set, list + "Button_Page/Label_Page");
			var view = Menu.Add<UIScrollView>(set, list + "Scroll View");
			view.gameObject.AddComponent<UIPanel>();
			Menu.Add<UIGrid>(view.gameObject, "Grid");
			Menu.Add<UIScrollBar>(set, list + "Scroll Bar");
			return root;
		}

		[Fact]
		public void OpensOnTheFirstEquipmentPageAndEachTabAsksForItsCategory()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				// Rows are named from the item master data (not in this build): the pages the test gives are empty.
				game.Server.SetAnswer("GetItemListInfo", new GetItemListInfo.Response { status = 0, itemInfoLists = new List<ItemInfoList>(), totalPageCount = 1 });
				var root = Root();
				var manager = new ItemInventorySceneManager(root);
				MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().AddUIScene(manager);
				manager.InitializeUI();
				var none = root.FindChildPath("Panel_Set_ItemInventory/Panel_ItemInventory/Item_List/Label_No_Item");

				Assert.True(game.Run(() => none.activeSelf));
				var asked = game.Server.Received("GetItemListInfo")[0];
				Assert.Equal((long)CommonDefine.ItemScreenCategory.EQUIP, asked["itemCategory"]);
				Assert.Equal(0L, asked["page"]);

				// A tab asks for its own category from the first page.
				root.FindChildPath("Panel_Set_ItemInventory/Panel_ItemInventory/Item_List/Tab/Button_Tab_3").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Assert.True(game.Run(() => game.Server.Received("GetItemListInfo").Count == 2));
				asked = game.Server.Received("GetItemListInfo")[1];
				Assert.Equal((long)CommonDefine.ItemScreenCategory.COLLECTION, asked["itemCategory"]);
				Assert.Equal(0L, asked["page"]);

				// A page already fetched is drawn from the cache: back on the first tab, nothing is asked.
				root.FindChildPath("Panel_Set_ItemInventory/Panel_ItemInventory/Item_List/Tab/Button_Tab_1").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				game.Run(() => false, 1);
				Assert.Equal(2, game.Server.Received("GetItemListInfo").Count);
			}
		}
	}

	public class ShortcutMenuJob
	{
		/// <summary>
		/// The shortcut menu scene with no player given (the training and support screens' order button): the worker
		/// loads its root from the bundle and opens the line-up menu, whose pennant button goes to team organisation.
		/// </summary>
		[Fact]
		public void TheLineUpMenuTakesTheUserToTeamOrganization()
		{
			using (var game = new Game())
			{
				var prefab = new GameObject("ui_root_shortcutmenu");
				prefab.SetActive(false);
				prefab.AddComponent<UIRoot>();
				string panel = "Panel_Shortcut_Team_Organization";
				var set = Menu.Window(prefab, "Panel_Set_Shortcut_Team_Organization", panel);
				set.FindChildPath(panel).AddComponent<UIPanel>();
				Menu.Path(set, panel + "/Wrap_Content");
				Menu.Add<UIButton>(set, panel + "/Menu/Button_Pennant");
				Menu.Add<UIButton>(set, panel + "/Menu/Button_Close");
				game.Server.SetAsset("operation/shortcutmenu/ui_root_shortcutmenu", AssetBundle.Build(prefab));
				var worker = Menu.Open<ShortcutMenuSceneWorker>(game, ScenePattern.ShortCutMenu);
				Assert.True(game.Run(() => worker.GetSceneManager() != null));

				// The order button's tap.
				ShortcutMenuSceneWorker.OpenShortCutMenu();
				var menu = worker.Root.gameObject.FindChildPath("Panel_Set_Shortcut_Team_Organization/" + panel);
				// The line-up menu (set to alpha 0 when the scene was built) is shown.
				Assert.Equal(1f, menu.GetComponent<UIPanel>().alpha);
				game.Run(() => false, 0.5);
				menu.FindChildPath("Menu/Button_Pennant").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

				Assert.True(game.Run(() => Application.loadedLevelName == SceneName.GetName(ScenePattern.TeamOrganization)));
			}
		}
	}

	public class LoginBonusJob
	{
		static List<LoginBonusRewardInfoPanel.RewardInfo> Rewards(GameObject panel, string name)
		{
			var list = new List<LoginBonusRewardInfoPanel.RewardInfo>();
			for (int i = 0; i < 2; i++)
			{
				var caption = Menu.Path(panel, name + "_" + i);
				var items = new List<LoginBonusRewardInfoPanel.RewardItem>();
				for (int j = 0; j < 2; j++)
				{
					var item = Menu.Path(caption, "Item_" + j);
					items.Add(new LoginBonusRewardInfoPanel.RewardItem { icon = Menu.Add<UISprite>(item, "Icon"), num = Menu.Add<UILabel>(item, "Label_Num"), itemName = Menu.Add<UILabel>(item, "Label_Name"), itemNum = Menu.Add<UILabel>(item, "Label_ItemNum") });
				}
				list.Add(new LoginBonusRewardInfoPanel.RewardInfo { caption = caption, rewards = items });
			}
			return list;
		}

		/// <summary>The normal bonus panel prefab the scene holds; its secretary event is skipped (art, not in this build).</summary>
		static GameObject NormalPanel()
		{
			var go = new GameObject("NormalBonusPanel");
			var panel = go.AddComponent<LoginBonusRewardInfoPanel>();
			panel.NormalRewardCaption = Menu.Path(go, "Normal");
			panel.PlatinumRewardCaption = Menu.Path(go, "Platinum");
			panel.BeginnerRewardCaption = Menu.Path(go, "Beginner");
			panel.ComeBackRewardCaption = Menu.Path(go, "ComeBack");
			panel.EventRewardCaption = Menu.Path(go, "Event");
			panel.NormalTitle = Menu.Add<UILabel>(go, "Normal/Label_Title");
			panel.NormalTodayRewards = Rewards(panel.NormalRewardCaption, "Today");
			panel.NormalNextdayRewards = Rewards(panel.NormalRewardCaption, "Nextday");
			panel.OpenPanelAnime = Menu.Path(go, "OpenAnime");
			panel.ClosePanelAnime = Menu.Path(go, "CloseAnime");
			var player = new GameObject("SimpleEventPlayer").AddComponent<SimpleEventPlayer>();
			player.SkipMode = true;
			panel.EventPlayer = player.gameObject;
			return go;
		}

		/// <summary>The login bonus scene on the given lists, its panels set by <paramref name="panels"/>, run until it asks for the presents.</summary>
		static GameObject Open(Game game, List<LoginBonusinfo> normal, List<LoginBonusinfo> other, Action<LoginBonusSceneWorker> panels)
		{
			game.Server.SetAnswer("GetLoginBonusList", new GetLoginBonusList.Response { status = 0, normalLoginList = normal, otherLoginList = other });
			game.Server.SetAnswer("PresentLoginBonus", new PresentLoginBonus.Response { status = 0 });
			SceneManager.AddScene(ScenePattern.LoginBonus);
			game.Run(() => false, 0.2);
			var go = new GameObject("LoginBonusSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<LoginBonusSceneWorker>();
			worker.NormalBonusPanel = NormalPanel();
			panels(worker);
			go.SetActive(true);

			Assert.True(game.Run(() => game.Server.Received("PresentLoginBonus").Count == 1));
			return go;
		}

		[Fact]
		public void ShowsTodaysAndTomorrowsNormalBonusThenAsksForThePresents()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				var item = new LoginItemInfo { itemType = 1, itemId = 1, itemCount = 100 };
				var normal = new LoginBonusinfo { titleId = "LOGINBONUS_TITLE", todayItems = new List<LoginItemInfo> { item }, nextdayItems = new List<LoginItemInfo> { item, item } };
				var go = Open(game, new List<LoginBonusinfo> { normal }, new List<LoginBonusinfo>(), worker => { });
				var shown = go.GetComponentInChildren<LoginBonusRewardInfoPanel>(true);
				// One reward today: the single-reward caption; two tomorrow: the several-rewards caption.
				Assert.True(shown.NormalTodayRewards[0].caption.activeSelf);
				Assert.False(shown.NormalTodayRewards[1].caption.activeSelf);
				Assert.False(shown.NormalNextdayRewards[0].caption.activeSelf);
				Assert.True(shown.NormalNextdayRewards[1].caption.activeSelf);
				Assert.Single(game.Server.Received("GetLoginBonusList"));
			}
		}

		/// <summary>A day with no normal bonus (the list comes empty): the scene still goes on and asks for the presents.</summary>
		[Fact]
		public void WithNoNormalBonusItStillAsksForThePresents()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				Open(game, new List<LoginBonusinfo>(), new List<LoginBonusinfo>(), worker => { });
			}
		}

		/// <summary>
		/// An event bonus on a device whose culture counts years in another calendar (ar-SA, Umm al-Qura): its end,
		/// "yyyy/MM/dd HH:mm:ss" as the server sends it, is still read, so tomorrow's reward shows beside today's and the
		/// presents are asked for.
		/// </summary>
		[Fact]
		public void AnEventBonusIsShownWhateverTheDevicesCalendar()
		{
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
			try
			{
				using (var game = new Game())
				{
					Menu.LogIn(game);
					var item = new LoginItemInfo { itemType = 1, itemId = 1, itemCount = 100 };
					var normal = new LoginBonusinfo { titleId = "LOGINBONUS_TITLE", todayItems = new List<LoginItemInfo> { item }, nextdayItems = new List<LoginItemInfo> { item } };
					var bonus = new LoginBonusinfo { type = (int)CommonDefine.LoginBonusType.Event, titleId = "LOGINBONUS_TITLE", endAt = "2031/04/30 23:59:59", todayItems = new List<LoginItemInfo> { item }, nextdayItems = new List<LoginItemInfo> { item } };
					var go = Open(game, new List<LoginBonusinfo> { normal }, new List<LoginBonusinfo> { bonus }, worker =>
					{
						worker.EventBonusPanel = NormalPanel();
						var eventPanel = worker.EventBonusPanel.GetComponent<LoginBonusRewardInfoPanel>();
						eventPanel.EventTitle = Menu.Add<UILabel>(worker.EventBonusPanel, "Event/Label_Title");
						eventPanel.EventRewards = Rewards(eventPanel.EventRewardCaption, "Rewards");
					});
					var shown = go.GetComponentsInChildren<LoginBonusRewardInfoPanel>(true)[1];
					Assert.True(shown.EventRewards[1].caption.activeSelf);
				}
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
