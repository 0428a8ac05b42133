// Tests of the pennant medal exchange and free-agent signing, each through its own scene
// manager or worker, service and handler. The scenes' prefabs are not in the tree: each test builds them with the
// widgets the path touches and hands them to the asset server as the bundles the scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix.Tests.Jobs
{
	public class PennantMedalJob
	{
		const string List = "Panel_Set_PennantMedal/Panel_PennantMedal/";
		const string Trade = "Panel_Set_PennantMedal_Confirmation/Panel_PennantMedal_Confirmation/";

		/// <summary>
		/// The scene's bundles: the UI root with the list and trade panels, the list row, and the mini card the rows and
		/// the trade panel hold.
		/// </summary>
		static void ServeBundles(Game game)
		{
			var root = new GameObject(PennantMedalSceneManager.pennantMedalPrefabName);
			Menu.Window(root, "Panel_Set_PennantMedal", "Panel_PennantMedal");
			Menu.Window(root, "Panel_Set_PennantMedal_Confirmation", "Panel_PennantMedal_Confirmation");
			foreach (string path in new[] { "Header/Medal/Label_Title", "Header/SPSoul/Label_Title", "Label_Term", "Button_Platinum_Member", "Button_Close", "Button_Web" })
			{
				Setup.Ui(root, List + path);
			}
			Setup.Ui(root, "Panel_Set_PennantMedal/Scroll View").AddComponent<UIScrollView>();
			Setup.Ui(root, "Panel_Set_PennantMedal_Confirmation/Item").AddComponent<UISprite>();
			foreach (string path in new[] { "Icon_Medal", "Icon_SPSoul", "Icon_Medal1", "Icon_SPSoul2" })
			{
				Setup.Ui(root, "Panel_Set_PennantMedal_Confirmation/" + path);
			}
			foreach (string path in new[] { "Label_Item_Name", "Label_Medal", "Label_Confirm_1", "Label_Confirm_2", "Header/Label_Title", "Set_Num_Select/Label_Count", "Label_Medal_Num", "Button_OK", "Button_Cancel", "Set_Num_Select/Button_Num_Select" })
			{
				Setup.Ui(root, Trade + path);
			}
			var row = new GameObject(PennantMedalSceneManager.pennantMedalListItemPrefabName);
			row.AddComponent<UIButton>();
			Setup.Ui(row, "Item").AddComponent<UISprite>();
			foreach (string path in new[] { "Recommend", "Icon_Medal", "Icon_SPSoul", "Text_BG_2", "Label_Term", "Label_Own_Count", "Label_Item_Name", "Label_Set_Caption", "Label_Medal", "Sold_Out/Label_Arrive" })
			{
				Setup.Ui(row, path);
			}
			game.Server.SetAsset("operation/pennantmedal/" + root.name, AssetBundle.Build(root));
			game.Server.SetAsset("operation/pennantmedal/" + row.name, AssetBundle.Build(row));
			game.Server.SetAsset("operation/card/" + MiniCardUtility.MiniCardPrefabName, AssetBundle.Build(new GameObject(MiniCardUtility.MiniCardPrefabName)));
		}

		static MedalPrize Prize(int id, int sortOrder, int type, int required, int exchangeable, int prizeNum = 1)
		{
			return new MedalPrize { prizeId = id, name = "prize " + id + " x%%185%%", sortOrder = sortOrder, prizeType = type, prizeNum = prizeNum, requiredMedalType = 0, requiredMedalNum = required, exchangeableNum = exchangeable, parameters = new List<int>() };
		}

		/// <summary>Top's "PennantMedal": the scene made by CreateSceneManager and added to the AppUISystem; the list opens once its bundles are in.</summary>
		static PennantMedalSceneManager Open(Game game)
		{
			var scene = PennantMedalSceneManager.CreateSceneManager(null);
			Setup.UISystem.AddUIScene(scene);
			Assert.True(game.Run(() => scene.GetWindow(PennantMedalSceneManager.WindowType.Top) != null && scene.GetWindow(PennantMedalSceneManager.WindowType.Top).Visible), string.Join(",", game.Server.ReceivedNames()));
			return scene;
		}

		static List<PennantMedalItemWindow> Rows(PennantMedalSceneManager scene)
		{
			var rows = new List<PennantMedalItemWindow>();
			foreach (Transform t in Setup.Ui(scene.SceneRoot, "Panel_Set_PennantMedal/Scroll View").transform)
			{
				rows.Add(t.GetComponent<PennantMedalItemWindow>());
			}
			return rows;
		}

		/// <summary>The count picker's wheel (the common drumroll window's bundle): the rows it shows, one a count.</summary>
		static void ServeDrumroll(Game game)
		{
			var root = new GameObject(SystemDrumrollDialogManager.prefabName);
			Menu.Window(root, "Panel_Set_Drumroll_Window", "Panel_Drumroll_Window");
			const string Wheel = "Panel_Set_Drumroll_Window/Panel_Drumroll_Window/";
			Setup.Ui(root, Wheel + "Button_Decide");
			Setup.Ui(root, Wheel + "Button_Cancel");
			Setup.Ui(root, Wheel + "Window/Header").AddComponent<UISprite>();
			Setup.Ui(root, Wheel + "Label_Text");
			var area = Setup.Ui(root, Wheel + "Panel_Text_Area_1");
			area.AddComponent<UIPanel>();
			area.AddComponent<UIScrollView>();
			area.AddComponent<UICenterOnChild>();
			game.Server.SetAsset("operation/commondrumrollwindow/" + root.name, AssetBundle.Build(root));
		}

		static List<string> WheelRows()
		{
			var scene = Setup.UISystem.GetUIScene<SystemDrumrollDialogManager>();
			var rows = new List<string>();
			if (scene == null || scene.SceneRoot == null) return rows;
			foreach (Transform t in Setup.Ui(scene.SceneRoot, "Panel_Set_Drumroll_Window/Panel_Drumroll_Window/Panel_Text_Area_1").transform)
			{
				rows.Add(t.GetComponent<UILabel>().text);
			}
			return rows;
		}

		static PennantMedalSceneManager OpenTrade(Game game, int medals, MedalPrize prize)
		{
			ServeBundles(game);
			ServeDrumroll(game);
			game.Server.SetAnswer("GetPennantMedalPrizeInfo", new GetPennantMedalPrizeInfo.Response
			{
				status = 0, medalNum = medals, normalMedalPrizes = new List<MedalPrize> { prize }, specialMedalPrizes = new List<MedalPrize>(),
			});
			var scene = Open(game);
			Assert.Single(Rows(scene));
			Rows(scene)[0].GetComponent<UIButton>().SendMessage("OnClick");
			Assert.True(game.Run(() => scene.GetWindow(PennantMedalSceneManager.WindowType.Trade).Visible));
			return scene;
		}

		/// <summary>
		/// The trade's count: one unit needs the prize's medals (else OK is off and the lack text shows in red); the
		/// picker offers 1..n with n the least of what the medals pay for, the stock and ten, and only when n is above one.
		/// </summary>
		[Theory]
		[InlineData(25, 5, 2)]
		[InlineData(30, 1, 1)]
		[InlineData(5, 5, 0)]
		public void TheTradeOffersWhatTheMedalsAndStockAllow(int medals, int stock, int offered)
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var scene = OpenTrade(game, medals, Prize(7, 1, (int)CommonDefine.PresentType.Soul, 10, stock, 250));

				Assert.Equal(offered > 0, Setup.Ui(scene.SceneRoot, Trade + "Button_OK").GetComponent<UIButton>().isEnabled);
				Assert.Equal(offered > 0 ? Color.white : Color.red, Setup.Ui(scene.SceneRoot, Trade + "Label_Confirm_2").GetComponent<UILabel>().color);
				var picker = Setup.Ui(scene.SceneRoot, Trade + "Set_Num_Select/Button_Num_Select").GetComponent<UIButton>();
				Assert.Equal(offered > 1, picker.isEnabled);
				if (offered > 1)
				{
					picker.SendMessage("OnClick");
					Assert.True(game.Run(() => WheelRows().Count > 0));
					Assert.Equal(Enumerable.Range(1, offered).Select(n => n.ToString()), WheelRows());
				}
			}
		}

		/// <summary>
		/// A soul prize taken from its row in the list, two units picked on the wheel, is exchanged
		/// (ExchangePennantMedalPrize with the prize, its type and the count); once the result dialog is closed the owner
		/// has the prize's souls twice over and the list is asked again.
		/// </summary>
		[Fact]
		public void ExchangingAPrizeAddsItsSoulsToTheOwner()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Prefab.DialogRoot();
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				model.pointInfo.baseballsoul = 1000;
				game.Server.SetAnswer("ExchangePennantMedalPrize", new ExchangePennantMedalPrize.Response { status = 0, medalNum = 5, exchangeableNum = 3, players = new List<HitPlayerInfo>() });
				var scene = OpenTrade(game, 25, Prize(7, 1, (int)CommonDefine.PresentType.Soul, 10, 5, 250));
				Setup.Ui(scene.SceneRoot, Trade + "Set_Num_Select/Button_Num_Select").SendMessage("OnClick");
				Assert.True(game.Run(() => WheelRows().Count == 2));
				var wheel = Setup.UISystem.GetUIScene<SystemDrumrollDialogManager>().SceneRoot;
				const string Wheel = "Panel_Set_Drumroll_Window/Panel_Drumroll_Window/";
				game.Run(() => false, 0.5);
				// The user turns the wheel to "2" and decides.
				Setup.Ui(wheel, Wheel + "Panel_Text_Area_1").GetComponent<UICenterOnChild>().CenterOn(Setup.Ui(wheel, Wheel + "Panel_Text_Area_1").transform.GetChild(1));
				Setup.Ui(wheel, Wheel + "Button_Decide").SendMessage("OnClick");
				Assert.True(game.Run(() => Setup.UISystem.GetUIScene<SystemDrumrollDialogManager>() == null));
				game.Run(() => false, 0.3);

				Setup.Ui(scene.SceneRoot, Trade + "Button_OK").SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null), string.Join(",", game.Server.ReceivedNames()));
				var request = game.Server.Received("ExchangePennantMedalPrize")[0];
				Assert.Equal(7L, Convert.ToInt64(request["prizeId"]));
				Assert.Equal((long)CommonDefine.PresentType.Soul, Convert.ToInt64(request["prizeType"]));
				Assert.Equal(2L, Convert.ToInt64(request["exchangeNum"]));
				Assert.Equal("prize 7 x250", Setup.Text(scene.SceneRoot, Trade + "Label_Item_Name"));
				game.Run(() => false, 0.3);
				Prefab.OpenDialog().Buttons.OneRed.SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("GetPennantMedalPrizeInfo").Count == 2));
				Assert.Equal(1500, model.pointInfo.baseballsoul);
			}
		}

		/// <summary>
		/// The list's order: prizes in stock first by their sort order, normal and special mixed, then the sold-out ones;
		/// special prizes carry the recommendation mark, sold-out rows their mask, and a sold-out row opens no trade.
		/// </summary>
		[Fact]
		public void TheListShowsPrizesInStockFirstInTheirOrder()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				ServeBundles(game);
				int soul = (int)CommonDefine.PresentType.Soul;
				game.Server.SetAnswer("GetPennantMedalPrizeInfo", new GetPennantMedalPrizeInfo.Response
				{
					status = 0, medalNum = 100,
					normalMedalPrizes = new List<MedalPrize> { Prize(1, 3, soul, 10, 2), Prize(2, 1, soul, 10, 0), Prize(4, 4, soul, 10, 1, 150) },
					specialMedalPrizes = new List<MedalPrize> { Prize(3, 2, soul, 10, 1) },
				});
				var scene = Open(game);
				var rows = Rows(scene);

				// a name is filled with the prize's count
				Assert.Equal(new[] { "prize 3 x1", "prize 1 x1", "prize 4 x150", "prize 2 x1" }, rows.Select(r => Setup.Text(r.gameObject, "Label_Item_Name")));
				Assert.Equal(new[] { true, false, false, false }, rows.Select(r => Setup.Ui(r.gameObject, "Recommend").activeSelf));
				Assert.Equal(new[] { false, false, false, true }, rows.Select(r => Setup.Ui(r.gameObject, "Sold_Out").activeSelf));
				rows[3].GetComponent<UIButton>().SendMessage("OnClick");
				game.Run(() => false, 0.5);
				Assert.False(scene.GetWindow(PennantMedalSceneManager.WindowType.Trade).Visible);
			}
		}

		/// <summary>
		/// An exchange answered with an error status shows the error dialog; once it is closed the trade closes without a
		/// result, so no result dialog follows, the list is not asked again and the owner's souls stay.
		/// </summary>
		[Fact]
		public void AFailedExchangeShowsTheErrorAndAddsNothing()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Prefab.DialogRoot();
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				model.pointInfo.baseballsoul = 1000;
				game.Server.SetAnswer("ExchangePennantMedalPrize", new ExchangePennantMedalPrize.Response { status = (int)Zentenix.Define.ErrorCode.StatusCode.ENg, players = new List<HitPlayerInfo>() });
				var scene = OpenTrade(game, 25, Prize(7, 1, (int)CommonDefine.PresentType.Soul, 10, 5, 250));
				var trade = scene.GetWindow(PennantMedalSceneManager.WindowType.Trade);
				game.Run(() => false, 0.3);
				Setup.Ui(scene.SceneRoot, Trade + "Button_OK").SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				var dialog = Prefab.OpenDialog();
				game.Run(() => false, 0.3);
				dialog.Buttons.OneRed.SendMessage("OnClick");

				Assert.True(game.Run(() => !trade.Visible));
				game.Run(() => false, 1);
				Assert.Null(Prefab.OpenDialog());
				Assert.Single(game.Server.Received("GetPennantMedalPrizeInfo"));
				Assert.Equal(1000, model.pointInfo.baseballsoul);
			}
		}
	}

	public class FreeAgentJob
	{
		const string Top = "Panel_Set_ContractFree/Panel_ContractFree/";
		const string Drop = Top + "ContractFree/Player_Drop_Area/Drop_Area_Parts/";
		const string Confirm = "Panel_Set_Confirmation_Window/Panel_Confirmation_Window/";

		/// <summary>A mini card as the prefabs hold one: the drawer with its widgets.</summary>
		static MiniCardDrawer MiniCard(GameObject parent, string name)
		{
			var drawer = Prefab.Add<MiniCardDrawer>(parent, name);
			Prefab.Widgets(drawer, "Widgets");
			return drawer;
		}

		/// <summary>
		/// The scene's bundles (operation/contractfree/): the UI root with the top and confirmation windows, the list
		/// row the player list clones, the selected-card row, the confirmation's card row and the secretary's player.
		/// </summary>
		static void ServeBundles(Game game)
		{
			var root = new GameObject("ui_root_contractfree");
			root.AddComponent<UIRoot>();
			Menu.Window(root, "Panel_Set_ContractFree", "Panel_ContractFree");
			Menu.Window(root, "Panel_Set_Confirmation_Window", "Panel_Confirmation_Window");
			foreach (string path in new[] { "ContractFree/Sidebar/Button_Main", "ContractFree/Sidebar/Button_Exchange", "ContractFree/Sidebar/Button_Revival",
				"ContractFree/Sidebar/Soul/Label_Count", "ContractFree/Sidebar/SPSoul/Label_Count",
				"Sidebar_Right/Toggle_Player_Batter", "Sidebar_Right/Toggle_Player_Pitcher", "Sidebar_Right/Toggle_Player_Manager" })
			{
				Setup.Ui(root, Top + path);
			}
			foreach (string path in new[] { "Button_Decide", "Drop_Area/Label_Explanation", "Drop_Area/Scroll Bar", "Label_Count_Hiden", "Label_Count_Soul", "Label_Count_SPSoul" })
			{
				Setup.Ui(root, Drop + path);
			}
			Setup.Ui(root, Drop + "Drop_Area/Scroll View").AddComponent<UIScrollView>();
			foreach (string path in new[] { "Explanation_1/Button_OK", "Explanation_1/Button_Cancel", "Explanation_2/Button_OK", "Explanation_2/Button_Cancel",
				"Explanation_1/Scroll Bar", "Explanation_1/Label_Count_Hiden", "Explanation_1/Label_Count_Soul", "Explanation_1/Label_Count_SPSoul" })
			{
				Setup.Ui(root, Confirm + path);
			}
			Setup.Ui(root, Confirm + "Explanation_1/Scroll View").AddComponent<UIScrollView>();

			var row = new GameObject("ContractFreePlayerListItem");
			var item = row.AddComponent<ContractFreePlayerListItem>();
			var parameters = Prefab.Add<PlayerParameterDrawer>(row, "Parameter");
			for (int i = 0; i < 6; i++)
			{
				parameters.IconSprites.Add(Prefab.Add<UISprite>(parameters.gameObject, "Icon" + i));
				parameters.ValueLabels.Add(Prefab.Add<UILabel>(parameters.gameObject, "Value" + i));
			}
			item.Widgets = new SelectPlayerListItem.WidgetCollection { MiniCard = MiniCard(row, "MiniCard"), ParameterDrawer = parameters };
			var players = Setup.Ui(root, Top + "Sidebar_Right/Panel_Player_List").AddComponent<SelectPlayerListPanel>();
			players.Type = SelectPlayerListPanel.ListType.ContractFree;
			players.ScrollView = Setup.Ui(root, Top + "Sidebar_Right/Panel_Player_List/List_Player/Scroll_View").AddComponent<UIScrollViewCustom>();
			players.ListItemPrefab = row;
			var managers = Setup.Ui(root, Top + "Sidebar_Right/Panel_Manager_List").AddComponent<ManagerListPanel>();
			managers.ScrollView = Setup.Ui(root, Top + "Sidebar_Right/Panel_Manager_List/List_Manager/Scroll_View").AddComponent<UIScrollViewCustom>();

			var card = MiniCard(new GameObject("holder"), "MiniCard").gameObject;
			var selected = new GameObject("contractfreelist");
			var selectItem = selected.AddComponent<ContractFreeSelectItem>();
			selectItem.MiniCardRoot = Setup.Ui(selected, "MiniCardRoot");
			selectItem.MiniCard = card;
			selectItem.CancelButton = Prefab.Add<UIButtonCustom>(selected, "Button_Cancel");
			foreach (string label in new[] { "Label_Count_Soul", "Label_Count_Hiden", "Label_Count_SPSoul" })
			{
				Setup.Ui(selected, label);
			}
			var dialogRow = new GameObject("mini_card_list");
			MiniCard(dialogRow, "MiniCard");
			foreach (string label in new[] { "Label_Count_Soul", "Label_Count_Hiden", "Label_Count_SPSoul" })
			{
				Setup.Ui(dialogRow, label);
			}
			var eventPlayer = new GameObject("eventplayer");
			Prefab.Add<SimpleEventPlayer>(eventPlayer, "SimpleEventPlayer");
			foreach (var prefab in new[] { root, dialogRow, selected, eventPlayer })
			{
				game.Server.SetAsset("operation/contractfree/" + prefab.name, AssetBundle.Build(prefab));
			}
		}

		static MiniPlayerInfo Fielder(long playerId, int cardId, int capability = 50)
		{
			return new MiniPlayerInfo
			{
				teamId = 3, playerId = playerId, cardId = cardId, type = 1, rarity = 1, remaining = 10, state = new List<int>(), capabilities = Enumerable.Repeat(capability, 6).ToList(),
				reactionLevel = new List<int> { 1, 1, 1, 1, 1, 1, 1 }, battingOrder = new List<int> { 0, 0, 0 }, battingOrderAptitude = new List<int> { 1, 1, 1 }, battingOrderLevel = new List<int> { 1, 1, 1 },
				pitcherAptitude = new List<int> { 0, 0, 0, 0 }, position = new List<int> { 0, 0, 0, 0 }, breakingBalls = new List<int>(), pitcherBreakingBallTypeList = new List<int>(),
				skills = new List<int>(), extendSkillList = new List<SkillSlot>(), spEffect = new List<double>(),
			};
		}

		/// <summary>
		/// Top's "FreeAgent" (AddScene ContractFree) with the worker on its root: the worker loads its bundles and asks
		/// the fielders (these), pitchers and managers (none); returns the fielder list once its rows are shown.
		/// </summary>
		static SelectPlayerListPanel Open(Game game, params MiniPlayerInfo[] fielders)
		{
			Prefab.DialogRoot();
			ServeBundles(game);
			var specs = new Dictionary<int, PlayerSpec>();
			foreach (var f in fielders)
			{
				specs[f.cardId] = new PlayerSpec { CardId = f.cardId };
			}
			Setup.Master("playerSpecDictionary", specs);
			// The ApplicationModel's rank table as the core scene holds it (set in the scene, not loaded).
			var ranks = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerParamBasicRankSpecSelector();
			ranks.Add(0, new PlayerParamBasicRankSpec { Rank = 3 });
			ranks.Add(1000, new PlayerParamBasicRankSpec { Rank = 4 });
			game.Server.SetAnswer("GetMiniFieldPlayersList", new GetMiniFieldPlayersList.Response { status = 0, fieldPlayers = fielders.ToList() });
			game.Server.SetAnswer("GetMiniPitchersList", new GetMiniPitchersList.Response { status = 0, pitchers = new List<MiniPlayerInfo>() });
			game.Server.SetAnswer("GetManagerCardInfo", new GetManagerCardInfo.Response { status = 0, managerCards = new List<ManagerCardInfo>() });
			SceneManager.AddScene(ScenePattern.ContractFree);
			game.Run(() => false, 0.2);
			var worker = new GameObject("ContractFreeSceneWorker").AddComponent<ContractFreeSceneWorker>();
			Assert.True(game.Run(() => worker.GetSceneManager() != null && worker.GetSceneManager().SceneRoot.GetComponentInChildren<SelectPlayerListPanel>().GetListItem(fielders.Length - 1) != null),
				string.Join(",", game.Server.ReceivedNames()));
			return worker.GetSceneManager().SceneRoot.GetComponentInChildren<SelectPlayerListPanel>();
		}

		static List<long> Shown(SelectPlayerListPanel list)
		{
			var ids = new List<long>();
			for (int i = 0; list.GetListItem(i) != null; i++)
			{
				ids.Add(list.GetListItem(i).Property.Info.playerId);
			}
			return ids;
		}

		static void Tap(SelectPlayerListPanel list, long playerId)
		{
			int i = Shown(list).IndexOf(playerId);
			list.GetListItem(i).Widgets.MiniCard.SendMessage("OnClick");
		}

		static GetFreeAgentPlayerInfo.Response Price(int status, int souls)
		{
			return new GetFreeAgentPlayerInfo.Response
			{
				status = status, soulNum = souls, spSoulNum = 2, itemInfos = new List<SimpleItemInfo> { new SimpleItemInfo { itemId = 3001, itemNum = 4 }, new SimpleItemInfo { itemId = 12, itemNum = 9 } },
			};
		}

		/// <summary>
		/// A fielder taken from the list is priced by GetFreeAgentPlayerInfo (souls, SP souls and the special material
		/// 3001 among its items) and the selection's totals show it; confirmed twice, ExecuteFreeAgentList goes out with
		/// the player, and on a good answer the player leaves the fielder list.
		/// </summary>
		[Fact]
		public void ReleasingAFielderSendsItAndDropsItFromTheList()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("GetFreeAgentPlayerInfo", Price(0, 30));
				game.Server.SetAnswer("ExecuteFreeAgentList", new ExecuteFreeAgentList.Response { status = 0, soulNum = 30, spSoulNum = 2 });
				var list = Open(game, Fielder(501, 1001), Fielder(502, 1002));
				var root = SceneManager.FindWorker<ContractFreeSceneWorker>().GetSceneManager().SceneRoot;
				var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();

				Tap(list, 502);
				Assert.True(game.Run(() => Setup.Text(root, Drop + "Label_Count_Soul") == "30"), string.Join(",", game.Server.ReceivedNames()));
				Assert.Equal(502L, Convert.ToInt64(game.Server.Received("GetFreeAgentPlayerInfo")[0]["playerId"]));
				Assert.Equal("2", Setup.Text(root, Drop + "Label_Count_SPSoul"));
				Assert.Equal("4", Setup.Text(root, Drop + "Label_Count_Hiden"));

				game.Run(() => false, 0.3);
				Setup.Ui(root, Drop + "Button_Decide").SendMessage("OnClick");
				game.Run(() => false, 0.3);
				Setup.Ui(root, Confirm + "Explanation_1/Button_OK").SendMessage("OnClick");
				game.Run(() => false, 0.3);
				Setup.Ui(root, Confirm + "Explanation_2/Button_OK").SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("ExecuteFreeAgentList").Count == 1), string.Join(",", game.Server.ReceivedNames()));
				var sent = (System.Collections.IList)game.Server.Received("ExecuteFreeAgentList")[0]["playerList"];
				Assert.Equal(new[] { 502L }, sent.Cast<object>().Select(Convert.ToInt64));
				Assert.True(game.Run(() => worker.BatterList.Count == 1));
				Assert.Equal(501L, worker.BatterList[0].playerId);
			}
		}

		/// <summary>
		/// The list's rules: fielders are shown strongest first; the leader and a starting member cannot be taken (no
		/// price is asked); a taken fielder leaves the shown list; a price answered with an error status shows the error
		/// dialog and adds nothing to the selection.
		/// </summary>
		[Fact]
		public void TheListSortsByPowerAndKeepsOutWhatCannotBeTaken()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var leader = Fielder(603, 1003, 90);
				leader.isLeader = 1;
				var starter = Fielder(604, 1004, 60);
				starter.position = new List<int> { 1, 0, 0, 0 };
				game.Server.SetAnswer("GetFreeAgentPlayerInfo", Price(0, 30));
				var list = Open(game, Fielder(601, 1001, 40), Fielder(602, 1002, 70), leader, starter);
				var root = SceneManager.FindWorker<ContractFreeSceneWorker>().GetSceneManager().SceneRoot;
				Assert.Equal(new[] { 603L, 602L, 604L, 601L }, Shown(list));

				Tap(list, 603);
				game.Run(() => false, 0.5);
				Tap(list, 604);
				game.Run(() => false, 0.5);
				Assert.Empty(game.Server.Received("GetFreeAgentPlayerInfo"));

				Tap(list, 602);
				Assert.True(game.Run(() => !Shown(list).Contains(602L)));
				Assert.Equal(new[] { 603L, 604L, 601L }, Shown(list));
				Assert.Equal("30", Setup.Text(root, Drop + "Label_Count_Soul"));

				game.Server.SetAnswer("GetFreeAgentPlayerInfo", Price((int)Zentenix.Define.ErrorCode.StatusCode.EContractFreeInFreePlayers, 80));
				game.Run(() => false, 0.5);
				Tap(list, 601);
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Assert.Equal(601L, Convert.ToInt64(game.Server.Received("GetFreeAgentPlayerInfo")[1]["playerId"]));
				game.Run(() => false, 0.5);
				Assert.Equal("30", Setup.Text(root, Drop + "Label_Count_Soul"));
				Assert.Contains(601L, Shown(list));
			}
		}
	}
}
