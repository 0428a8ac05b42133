// Tests of team organisation (my-sets), scout, shop, study abroad, support centre
// and contract extension, each through its own worker, service and handler.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	/// <summary>Listens on a cue stream as the job's panels do (CueManager takes MonoBehaviour receivers only).</summary>
	public class CueWatch<T> : MonoBehaviour, ICueReceiver<T> where T : Cue
	{
		public readonly List<T> Got = new List<T>();

		public void OnReceivedCue(T cue)
		{
			Got.Add(cue);
		}

		public T First(int id)
		{
			return Got.Find(c => c.id == id);
		}
	}

	/// <summary>Records the scenes whose end of loading SceneManager broadcasts to the workers.</summary>
	public class SceneLoadWatch : MonoBehaviour
	{
		public readonly List<ScenePattern> Loaded = new List<ScenePattern>();

		void OnSceneLoaded(ScenePattern pattern)
		{
			Loaded.Add(pattern);
		}
	}

	static class Harness
	{
		/// <summary>The ApplicationCore scene and a logged-in user fed through the login's own import.</summary>
		public static void Login(Game game, int yc = 0)
		{
			game.Core();
			LoginSceneWorker.ImportLoginServiceResponce(Session.LoginAnswer(new UserInfo { ownerLevel = 10 }, new TeamInfo { teamId = 3, magnification = 1 }, new PointInfo { vm = yc }));
		}

		public static CueWatch<T> Listen<T>(Cue.Stream stream) where T : Cue
		{
			var watch = new GameObject("CueWatch").AddComponent<CueWatch<T>>();
			MonoBehaviourSingleton<CueManager>.Instance.AddReceiver(watch, stream);
			return watch;
		}

		/// <summary>The scene's root object with the worker, its serialized fields set before it wakes, as a scene load would.</summary>
		public static T Worker<T>(Action<T> fields) where T : Component
		{
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			var worker = go.AddComponent<T>();
			fields(worker);
			go.SetActive(true);
			return worker;
		}

		/// <summary>A UIRoot holding the named children (found by the worker with FindChild).</summary>
		public static UIRoot Root(params string[] children)
		{
			var root = new GameObject("UI Root").AddComponent<UIRoot>();
			foreach (var name in children)
			{
				new GameObject(name).transform.parent = root.transform;
			}
			return root;
		}

		public static long Field(System.Collections.IDictionary request, string name)
		{
			return Convert.ToInt64(request[name]);
		}
	}

	public class TeamOrganisationJob
	{
		[Fact]
		public void SavingAMySetSendsTheLineupSlotBySlotAndTheStaff()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				var team = new TeamOrganizationInfo();
				for (int i = 0; i < TeamOrganizationInfo.PlayerCounts; i++)
				{
					team.Player[i] = new TeamOrganizationInfo.IdSet(3, 100 + i) { PositionId = i < 9 ? i + 2 : 0 };
				}
				var staff = new ManagerInfo { firstManagerDefaultData = new FirstManagerDetail { managerId = 8, batting = 2, bunt = 1 } };
				staff.firstCoach1Data.spec = new ManagerSpec { CardId = 31 };
				staff.firstCoach2Data.spec = new ManagerSpec { CardId = 32 };
				var watch = Harness.Listen<MySetCue>(Cue.Stream.MySet);
				// the TeamOrganization scene: its worker (the my-set worker asks it about the nightly cut-off) and the my-set part
				SceneManager.AddScene(ScenePattern.TeamOrganization);
				new GameObject("TeamOrganizationSceneWorker").AddComponent<TeamOrganizationSceneWorker>();
				new GameObject("MySet").AddComponent<MySetWorker>();
				game.Run(() => false, 0.1);

				// the organisation screen opens the my-sets with the team being edited, then the user saves it to set 1
				MonoBehaviourSingleton<CueManager>.Instance.Post(new TeamOrganizationCue(Cue.Category.Data, TeamOrganizationCue.Id.OpenMySet).With(
					new MySetWorker.OrganizationData(0, team, staff)));
				game.Run(() => game.Server.Received("GetMySetManagerInfo").Count > 0);
				MonoBehaviourSingleton<CueManager>.Instance.Post(new MySetCue(Cue.Category.UI, MySetCue.Id.DecideSave));

				Assert.True(game.Run(() => game.Server.Received("SetMySetManagerInfo").Count > 0));
				var order = game.Server.Received("UpdateMySetOrder")[0];
				Assert.Equal(1, Harness.Field(order, "setNo"));
				var fielders = (List<object>)order["fieldPlayers"];
				Assert.Equal(9, fielders.Count);
				var third = (System.Collections.IDictionary)fielders[2];
				Assert.Equal(3, Harness.Field(third, "order"));
				Assert.Equal(102, Harness.Field(third, "playerId"));
				Assert.Equal(4, Harness.Field(third, "position"));
				Assert.Equal(new List<object> { 109L, 110L, 111L, 112L, 113L }, ((List<object>)order["benchPlayers"]).ToLongs());
				var pitchers = (List<object>)order["pitchers"];
				Assert.Equal(6, pitchers.Count);
				Assert.Equal(1, Harness.Field((System.Collections.IDictionary)pitchers[0], "rotation"));
				Assert.Equal(114, Harness.Field((System.Collections.IDictionary)pitchers[0], "playerId"));
				Assert.Equal(new List<object> { 120L, 121L, 122L }, ((List<object>)order["middleRelievers"]).ToLongs());
				Assert.Equal(123, Harness.Field(order, "setupper"));
				Assert.Equal(124, Harness.Field(order, "prevention"));
				var manager = game.Server.Received("SetMySetManagerInfo")[0];
				Assert.Equal(8, Harness.Field(manager, "managerId"));
				Assert.Equal(31, Harness.Field(manager, "coach1Id"));
				Assert.Equal(32, Harness.Field(manager, "coach2Id"));
				Assert.Equal(2, Harness.Field(manager, "batting"));
				Assert.True(game.Run(() => watch.First((int)MySetCue.Id.FixMySetTeam) != null));
			}
		}

		/// <summary>
		/// The guild-battle team's colour frame (team 3, keyed by the event): after the user extends the ticket frame,
		/// the confirmation shows the rest days and tickets the event's frame info gives (GetGvgTeamColoerSettingInfo,
		/// GetTeamColorTickerNum), not the ordinary team-number info.
		/// </summary>
		[Fact]
		public void ExtendingTheGuildBattleColourFrameShowsTheEventsNewLimit()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("GetGvgTeamColoerSettingInfo", new GetGvgTeamColoerSettingInfo.Response
				{
					free = new List<TeamColorFrameInfo>(), platinum = new List<TeamColorFrameInfo>(),
					ticket = new List<TeamColorFrameInfo> { new TeamColorFrameInfo { restDays = 25, restDate = "2026/12/30 10:00:00" } },
				});
				game.Server.SetAnswer("GetTeamColorTickerNum", new GetTeamColorTickerNum.Response { ticketNum = 2 });
				var watch = Harness.Listen<TeamOrganizationCue>(Cue.Stream.TeamOrganization);
				SceneManager.AddScene(ScenePattern.TeamOrganization, new TeamOrganizationSceneWorker.GvgParam { eventId = 41 });
				var go = new GameObject("TeamOrganizationSceneWorker");
				go.AddComponent<TeamOrganizationSceneWorker>();
				go.AddComponent<TeamColorWorker>();
				game.Run(() => false, 0.1);

				MonoBehaviourSingleton<CueManager>.Instance.Post(new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.OpenTicketConfirm).With(
					new TeamOrganizationCue.TicketDialogParam { type = TeamOrganizationCue.TicketDialogType.TeamColorUp, day = 5, ticketNum = 3 }));

				Assert.True(game.Run(() => watch.First((int)TeamOrganizationCue.Id.TicketDialog) != null));
				var shown = (TeamOrganizationCue.TicketDialogParam)watch.First((int)TeamOrganizationCue.Id.TicketDialog).parameter;
				Assert.Equal(25, shown.day);
				Assert.Equal(2, shown.ticketNum);
				Assert.Equal(41, Harness.Field(game.Server.Received("GetGvgTeamColoerSettingInfo")[0], "eventId"));
			}
		}

		/// <summary>
		/// A day change (status 301) met in team organisation asks the events (GetEventInfo) to pick its caution; when that
		/// request fails, the daily check still ends (as no day change), so the screen's step waiting on it goes on.
		/// </summary>
		[Fact]
		public void ADayChangeWhoseEventRequestFailsStillEndsTheDailyCheck()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetResult("GetEventInfo", 9);
				SceneManager.AddScene(ScenePattern.TeamOrganization);
				new GameObject("TeamOrganizationSceneWorker").AddComponent<TeamOrganizationSceneWorker>();
				game.Run(() => false, 0.1);

				var task = TeamOrganizationSceneWorker.InterruptIfElapseDailyProcess(0, 301);

				Assert.True(game.Run(() => task.IsDone));
				Assert.Equal(TeamOrganizationSceneWorker.DailyProcess.None, (TeamOrganizationSceneWorker.DailyProcess)task.Result);
				Assert.Single(game.Server.Received("GetEventInfo"));
			}
		}
	}

	public class ScoutJob
	{
		[Fact]
		public void OpensWithTheServersScoutsAndTicketsThenDrawsAtTheBonusDiscount()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("GetScoutInfo", new GetScoutInfo.Response
				{
					normal = new List<ScoutInfo> { new ScoutInfo { scoutId = 11, name = "spot", onePlay = 300, tenPlay = 3000 } },
					special = new List<ScoutInfo>(),
					bonusTime = "00:00",
					bonusId = (int)Zentenix.Scout.ScoutBonusId.ScoutDiscount,
				});
				game.Server.SetAnswer("GetScoutTicketInfo", new GetScoutTicketInfo.Response { tickets = new List<TicketInfo> { new TicketInfo { ticketId = 5, count = 3 } } });
				var watch = Harness.Listen<ScoutCue>(Cue.Stream.Scout);

				SceneManager.AddScene(ScenePattern.Scout_New);
				var worker = Harness.Worker<ScoutSceneWorker>(w =>
				{
					w.Root = Harness.Root("Normal_Scout_New");
					w.timer = new GameObject("Timer").AddComponent<CountDownTimer>();
				});

				Assert.True(game.Run(() => watch.First((int)ScoutCue.Id.MainPanelOpen) != null));
				var model = (ScoutModel)watch.First((int)ScoutCue.Id.MainPanelOpen).parameter;
				Assert.Equal(11, model.scoutInfo.normal[0].scoutId);
				Assert.Equal(3, model.ticketsInfo[0].count);
				// no dream scout summary in the answer: the worker puts an empty one in the model
				Assert.NotNull(MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary);

				// 1509 (the discount has ended) is not an error for a draw: the caller gets the answer and no error dialog
				Prefab.DialogRoot();
				game.Server.SetAnswer("PlayScout", new PlayScout.Response { status = 1509, hitPlayerInfos = new List<HitScoutPlayerInfo>() });
				PlayScout.Response drawn = null;
				worker.RequestGetPlayInfo(11, 10, r => drawn = r);

				Assert.True(game.Run(() => drawn != null));
				Assert.False(game.Run(() => Prefab.OpenDialog() != null, 0.5));
				var sent = game.Server.Received("PlayScout")[0];
				Assert.Equal(11, Harness.Field(sent, "scoutId"));
				Assert.Equal(10, Harness.Field(sent, "count"));
				Assert.Equal(1, Harness.Field(sent, "discountType"));
			}
		}

		/// <summary>
		/// The Ticket tab: the main, ticket and ticket confirmation panels as the scene holds them; the tab lists
		/// the tickets GetScoutTicketInfo gave, a ticket's button leads to the confirmation, using one sends PlayTicketScout,
		/// the answer's cards go to the ticket animation and the tickets are asked again, so the panel shows one fewer.
		/// </summary>
		[Fact]
		public void TheTicketTabListsTheTicketsAndUsingOneDrawsWithIt()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec>());
				Setup.Master("scoutTicketSpecDic", new Dictionary<int, ScoutTicketSpec> { { 5, new ScoutTicketSpec { ItemId = 5, Name = "star7" } }, { 6, new ScoutTicketSpec { ItemId = 6, Name = "legend" } } });
				game.Server.SetAnswer("GetScoutInfo", new GetScoutInfo.Response { normal = new List<ScoutInfo>(), bonusTime = "00:00" });
				// the scout centre's details are not this job's: with no centre level the worker takes level 1 and the detail panel is left alone
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 1 });
				game.Server.SetAnswer("GetScoutTicketInfo", new GetScoutTicketInfo.Response { tickets = new List<TicketInfo> { new TicketInfo { ticketId = 5, count = 3 }, new TicketInfo { ticketId = 6, count = 12 } } });
				TopJob.TopBar();
				SceneManager.AddScene(ScenePattern.Scout_New);
				var assets = new GameObject("Assets");
				assets.SetActive(false);
				var ticket = Prefab.Add<ScoutTicketValue>(assets, "Ticket");
				Serialized.Widgets(ticket);
				ScoutMainPanel main = null;
				ScoutTicketPanel tickets = null;
				ScoutTicketConfirmPanel confirm = null;
				Harness.Worker<ScoutSceneWorker>(w =>
				{
					w.Root = Harness.Root();
					w.timer = new GameObject("Timer").AddComponent<CountDownTimer>();
					PanelParts.Panel<ScoutDetailPanel>(w.Root, "Scout_Detail");
					PanelParts.Panel<SpecialScoutConfirmationPanel>(w.Root, "Special_Confirm");
					main = PanelParts.Panel<ScoutMainPanel>(w.Root, "Normal_Scout_New", p => p.scoutAnimationManager = new GameObject("ScoutAnimation").AddComponent<ScoutAnimationManager>());
					tickets = PanelParts.Panel<ScoutTicketPanel>(w.Root, "Ticket_Scout", p => p.ticketPrefab = ticket.gameObject);
					confirm = PanelParts.Panel<ScoutTicketConfirmPanel>(w.Root, "Ticket_Confirm");
				});
				main.Widget.Wrap.AddComponent<WrapContentCenterOn>();
				main.Widget.Wrap.AddComponent<UICenterOnChild>();
				main.Widget.Wrap.AddComponent<UIWrapContent>();
				Func<string> shown = () => string.Join(",", Array.ConvertAll(tickets.Widget.Grid.GetComponentsInChildren<ScoutTicketValue>(), v => v.Ticket.Name.text + ":" + v.Ticket.Count.text));
				var watch = Harness.Listen<ScoutCue>(Cue.Stream.Scout);
				Assert.True(game.Run(() => watch.First((int)ScoutCue.Id.MainPanelOpen) != null));

				main.Buttons.Ticket.SendMessage("OnClick");
				Assert.True(game.Run(() => shown() == "star7:3,legend:12"));
				tickets.Widget.Grid.GetComponentsInChildren<ScoutTicketValue>()[0].Ticket.Button.SendMessage("OnClick");
				Assert.True(game.Run(() => confirm.Widget.Name.text == "star7"));
				game.Server.SetAnswer("PlayTicketScout", new PlayTicketScout.Response { hitPlayers = new List<HitPlayerInfo> { new HitPlayerInfo { player = new PlayerInfo { playerId = 77, cardId = 900 } } }, hitManagers = new List<HitManagerInfo>() });
				game.Server.SetAnswer("GetScoutTicketInfo", new GetScoutTicketInfo.Response { tickets = new List<TicketInfo> { new TicketInfo { ticketId = 5, count = 2 }, new TicketInfo { ticketId = 6, count = 12 } } });
				confirm.Widget.OnePack.SendMessage("OnClick");

				Assert.True(game.Run(() => shown() == "star7:2,legend:12"));
				var sent = game.Server.Received("PlayTicketScout")[0];
				Assert.Equal(5, Harness.Field(sent, "ticketId"));
				Assert.Equal(1, Harness.Field(sent, "count"));
				Assert.Equal(0, Harness.Field(sent, "position"));
				Assert.True(game.Run(() => main.scoutAnimationManager.sceneType == ScoutAnimationManager.SceneType.ScoutTicket));
				var cards = (List<object>)typeof(ScoutAnimationManager).GetField("hitInfoObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(main.scoutAnimationManager);
				Assert.Equal(77, ((HitPlayerInfo)Assert.Single(cards)).player.playerId);
				// the animation stops here (no pack images in the master data): its result never asks again, so one ticket is used once
				Assert.False(game.Run(() => game.Server.Received("PlayTicketScout").Count > 1, 0.5));
			}
		}

		/// <summary>
		/// An error status for the bonus status: its server error is shown and the scout screen still opens.
		/// </summary>
		[Fact]
		public void AnErrorForTheBonusStatusStillOpensTheScoutScreen()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				Prefab.DialogRoot();
				game.Server.SetAnswer("GetScoutInfo", new GetScoutInfo.Response { normal = new List<ScoutInfo>(), bonusTime = "00:00" });
				game.Server.SetAnswer("GetBonusStatusId", new GetBonusStatusId.Response { status = 1505 });
				var watch = Harness.Listen<ScoutCue>(Cue.Stream.Scout);

				SceneManager.AddScene(ScenePattern.Scout_New);
				Harness.Worker<ScoutSceneWorker>(w =>
				{
					w.Root = Harness.Root("Normal_Scout_New");
					w.timer = new GameObject("Timer").AddComponent<CountDownTimer>();
				});

				Assert.True(game.Run(() => watch.First((int)ScoutCue.Id.MainPanelOpen) != null));
				Assert.NotNull(Prefab.OpenDialog());
			}
		}
	}

	public class ShopJob
	{
		static MedalPrize Prize(int id, int sortOrder)
		{
			return new MedalPrize { prizeId = id, name = "prize" + id, sortOrder = sortOrder, requiredMedalNum = 10, exchangeableNum = 5, stockResetAt = DateTime.Now.AddDays(3).ToString("yyyy/MM/dd HH:mm:ss") };
		}

		[Fact]
		public void MedalExchangeListsPrizesInSortOrderAndExchangesASpecialPrize()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("GetMedalPrizeInfo", new GetMedalPrizeInfo.Response
				{
					medalNum = 40,
					normalMedalPrizes = new List<MedalPrize> { Prize(1, 3), Prize(2, 1), Prize(3, 2) },
					specialMedalPrizes = new List<MedalPrize> { Prize(9, 1) },
				});
				var watch = Harness.Listen<MedalCue>(Cue.Stream.Medal);
				var worker = Harness.Worker<MedalExchangeWorker>(w => w.countDownTimer = new GameObject("Timer").AddComponent<CountDownTimer>());
				game.Run(() => false, 0.1);

				MonoBehaviourSingleton<CueManager>.Instance.Post(new MedalCue(Cue.Category.UI, MedalCue.Id.FirstUpdate));

				Assert.True(game.Run(() => watch.First((int)MedalCue.Id.ExchangeOpen) != null));
				Assert.Equal(new[] { 2, 3, 1 }, worker.Medal.normalMedalPrizes.ConvertAll(p => p.prizeId).ToArray());
				Assert.Equal(40, worker.Medal.medalNum);

				game.Server.SetAnswer("ExchangeMedalPrize", new ExchangeMedalPrize.Response { medalNum = 30, exchangeableNum = 4, possessionNum = 1 });
				MonoBehaviourSingleton<CueManager>.Instance.Post(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeStart).With(
					new MedalCue.ExchangeConfirmParam { specialItem = true, prizeId = 9, exchangeNum = 2, medalNum = 10 }));

				Assert.True(game.Run(() => watch.First((int)MedalCue.Id.ExchangeResult) != null));
				var sent = game.Server.Received("ExchangeMedalPrize")[0];
				Assert.Equal(1, Harness.Field(sent, "prizeType"));
				Assert.Equal(9, Harness.Field(sent, "prizeId"));
				Assert.Equal(2, Harness.Field(sent, "exchangeNum"));
				// the lists were fetched again after the exchange
				Assert.Equal(2, game.Server.Received("GetMedalPrizeInfo").Count);
			}
		}

		/// <summary>
		/// A player prize (prizeType 1, as MedalExchangeInfo reads it) in the medal list: its row, filled as the main
		/// panel's list fills it, shows the player's mini card in place of the icon and the rarity owned in place of the
		/// count; tapped and exchanged, the worker has the main panel show the player's big card.
		/// </summary>
		[Fact]
		public void AMedalPlayerPrizeShowsItsMiniCardAndAfterTheExchangeItsBigCard()
		{
			using (new Rules.FirstTexts(TextId.EXCITE_MEDAL_POSSESSION_CARD_WC, "own %%" + (int)TextWildCard.COMMON_VALUE_2 + "%%", TextId.COMM_RARITY_A, "A"))
			using (var game = new Game())
			{
				Harness.Login(game);
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec> { { 1001, new PlayerSpec { CardId = 1001 } } });
				var player = Prize(4, 1);
				player.prizeType = 1;
				player.prizeMasterId = 1001;
				player.possessionNum = 3;
				player.parameters = new List<int>();
				game.Server.SetAnswer("GetMedalPrizeInfo", new GetMedalPrizeInfo.Response { medalNum = 40, normalMedalPrizes = new List<MedalPrize> { player }, specialMedalPrizes = new List<MedalPrize>() });
				var watch = Harness.Listen<MedalCue>(Cue.Stream.Medal);
				var worker = Harness.Worker<MedalExchangeWorker>(w => w.countDownTimer = new GameObject("Timer").AddComponent<CountDownTimer>());
				game.Run(() => false, 0.1);
				MonoBehaviourSingleton<CueManager>.Instance.Post(new MedalCue(Cue.Category.UI, MedalCue.Id.FirstUpdate));
				Assert.True(game.Run(() => watch.First((int)MedalCue.Id.ExchangeOpen) != null));

				// The list's row and the mini card, as their prefabs hold them.
				var row = Prefab.Add<MedalPrizeListValue>(new GameObject("Scroll View"), "Row");
				Prefab.Widgets(row, "prize");
				var card = new GameObject(MiniCardUtility.MiniCardPrefabName).AddComponent<MiniCardDrawer>();
				Prefab.Widgets(card, "Widgets");
				row.ItemSetting(false, worker.Medal.normalMedalPrizes[0], card.gameObject);
				var mini = row.GetComponentInChildren<MiniCardDrawer>();
				Assert.NotNull(mini);
				Assert.Equal(1001, mini.Spec.CardId);
				Assert.False(row.prize.itemIcon.gameObject.activeSelf);
				Assert.Equal("own A", row.prize.possessionsNum.text);

				game.Server.SetAnswer("ExchangeMedalPrize", new ExchangeMedalPrize.Response { medalNum = 30, exchangeableNum = 4, possessionNum = 4 });
				row.prize.confirmButton.SendMessage("OnClick");
				Assert.True(game.Run(() => watch.First((int)MedalCue.Id.ExchangeConfirm) != null));
				// The confirmation's OK passes the row's exchange on.
				MonoBehaviourSingleton<CueManager>.Instance.Post(new MedalCue(Cue.Category.Data, MedalCue.Id.ExchangeStart).With(watch.First((int)MedalCue.Id.ExchangeConfirm).parameter));

				Assert.True(game.Run(() => watch.First((int)MedalCue.Id.ExchangePlayerCard) != null));
				Assert.Equal(4, Harness.Field(game.Server.Received("ExchangeMedalPrize")[0], "prizeId"));
			}
		}

		/// <summary>
		/// A paid-currency offer bought on a phone from its row in the shop list: the row as its prefab holds it, filled
		/// as the shop panel fills it for an adult (no birth date asked), is tapped. IAPHelper, which ApplicationCore adds
		/// on a phone, first delivers what is pending, sending the receipt an earlier purchase stored to GooglePlayVerify,
		/// then buys the offer's product. No store pays here: the receipt is refused and stays stored for the next retry,
		/// the store refuses the purchase, so no receipt of it is sent, no success is shown and the shop takes input
		/// again. Once the store pays and the server credits (the test's own answers), both receipts are delivered and
		/// dropped and the success is shown.
		/// </summary>
		[Fact]
		public void APaidCurrencyPurchaseIsDeliveredOnlyWhenTheStorePaysAndTheServerCredits()
		{
			using (var game = new Game())
			{
				Application.isMobilePlatform = true;
				try
				{
					Harness.Login(game, 500);
					Prefab.DialogRoot();
					const string stored = "userId,{\"productId\":\"tsukutama_100\"},sig1";
					PlayerPrefs.SetString("receipt", stored);
					var shop = new GameObject("ShopTsukutamaHelper").AddComponent<ShopTsukutamaHelper>();
					var buttons = new UIButtonCustom[2];
					var item = PanelParts.Panel<ShopTsukutamaListItem>(shop, "listitem_tsukutama", row =>
					{
						var roots = new GameObject[2];
						var infos = new ShopTsukutamaListItem.TukutamaInfo[2];
						for (int i = 0; i < 2; i++)
						{
							roots[i] = new GameObject("Item" + (i + 1));
							roots[i].transform.parent = row.transform;
							buttons[i] = Prefab.Add<UIButtonCustom>(roots[i], "Button_Price");
							buttons[i].onClick.Add(new EventDelegate(row, "OnClick" + (i + 1)));
							infos[i] = Serialized.Group(row, new ShopTsukutamaListItem.TukutamaInfo { button = buttons[i] });
						}
						Prefab.Field(row, "tukutamaInfo", infos);
						Prefab.Field(row, "itemRoot", roots);
						Prefab.Field(row, "bgColor", new[] { Color.white, Color.yellow, Color.red });
						row.Panels = new ShopTsukutamaListItem.PanelGroup { Confirm = Prefab.Add<UIElement>(row.gameObject, "Confirm"), Birth = Prefab.Add<UIElement>(row.gameObject, "Birth"), PurchaseLimit = Prefab.Add<UIElement>(row.gameObject, "PurchaseLimit") };
					});
					item.UpdateWidgets(new ScItem { productId = "tsukutama_500", price = 480, type = 1 }, null, 2);
					game.Run(() => false, 0.1);

					buttons[0].SendMessage("OnClick");

					Assert.True(game.Run(() => !IAPHelper.isBusy));
					var sent = Assert.Single(game.Server.Received("GooglePlayVerify"));
					Assert.Equal("{\"productId\":\"tsukutama_100\"}", sent["signeddata"]);
					Assert.Equal("sig1", sent["signature"]);
					Assert.Equal("tsukutama_100", sent["productid"]);
					Assert.Equal(stored, PlayerPrefs.GetString("receipt", ""));
					Assert.False(game.Run(() => Prefab.OpenDialog() != null, 0.5));

					Binding.Instance.paidReceipt = "{\"productId\":\"tsukutama_500\"},sig2";
					game.Server.SetAnswer("GooglePlayVerify", new GooglePlayVerify.Response());
					buttons[0].SendMessage("OnClick");

					Assert.True(game.Run(() => !IAPHelper.isBusy && Prefab.OpenDialog() != null));
					var bought = game.Server.Received("GooglePlayVerify")[2];
					Assert.Equal("tsukutama_500", bought["productid"]);
					Assert.Equal("sig2", bought["signature"]);
					Assert.Equal("", PlayerPrefs.GetString("receipt", ""));
				}
				finally
				{
					Application.isMobilePlatform = false;
					Binding.Instance.paidReceipt = null;
				}
			}
		}

		/// <summary>
		/// A currency gacha drawn from its row in the shop list: after the confirmation the row asks PlayGacha for that
		/// gacha and button, and the result scene plays the draw from the answer; with no card in it, the bonus panel
		/// comes next and shows the answer's bonus points with thousands separators.
		/// </summary>
		[Fact]
		public void AGachaDrawnFromTheShopShowsTheBonusPointsOfTheAnswer()
		{
			using (var game = new Game())
			{
				Menu.LogIn(game);
				Prefab.DialogRoot();
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm = 500;
				game.Server.SetAnswer("PlayGacha", new PlayGacha.Response { giftYP = 1234567, resultList = new List<GachaResult>(), pointInfo = new PointInfo { vm = 200 } });
				var shop = new GameObject("Shop").transform;
				var item = PanelParts.Panel<ShopGachaListItem>(shop, "Item", w =>
				{
					Prefab.Add<UISprite>(w.gameObject, "Icon_New");
					Prefab.Add<UILabel>(w.gameObject, "Label_Text_Time");
				});
				var play = new GachaPlayInfo { buttonId = 2, gachaType = 1, price = 300, playCount = 5, selectBonusInfo = new List<GachaSelectBonusInfo>() };
				var list = new GameObject("ShopGachaPanel");
				list.SetActive(false);
				item.UpdateWidgets(new GachaInfo { gachaId = 40, playInfo = new List<GachaPlayInfo> { play } }, list.AddComponent<ShopGachaPanel>());
				game.Run(() => false, 0.1);

				item.Buttons.BuyOne.SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				game.Run(() => false, 0.3);
				Prefab.OpenDialog().Buttons.TwoRed.SendMessage("OnClick");
				// the answer counts the play off the row, then the row adds the result scene
				Assert.True(game.Run(() => play.playCount == 4));
				var sent = game.Server.Received("PlayGacha")[0];
				Assert.Equal(40, Harness.Field(sent, "gachaId"));
				Assert.Equal(2, Harness.Field(sent, "buttonId"));
				game.Run(() => false, 0.2);

				// the ShopGacha scene's worker and panels; a touch starts the draw, which then runs on the clock
				var worker = Harness.Worker<ShopGachaSceneWorker>(w =>
				{
					w.panelEvent = PanelParts.Panel<ShopGachaEventPanel>(w, "Event");
					w.panelResult = PanelParts.Panel<ShopGachaResultPanel>(w, "Result");
					w.panelYPBonus = PanelParts.Panel<ShopGachaYPBonusPanel>(w, "Bonus");
					Serialized.Widgets(w);
				});
				worker.panelEvent.effect1.buttonTouch.gameObject.AddComponent<BoxCollider>();
				worker.panelYPBonus.widgets.buttonTouch.gameObject.AddComponent<BoxCollider>();
				game.Run(() => false, 0.2);
				worker.panelEvent.effect1.buttonTouch.SendMessage("OnClick");

				Assert.True(game.Run(() => worker.panelYPBonus.widgets.labelYP.text != "", 10));
				Assert.Equal("1,234,567", worker.panelYPBonus.widgets.labelYP.text);
			}
		}
	}

	public class SupportCentreJob
	{
		[Fact]
		public void RevivalListShowsEveryRevivalPlayerAtTheLegendRarity()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("GetRevivalMainInfo", new GetRevivalMainInfo.Response
				{
					revivalPlayerInfos = new List<RevivalPlayerInfo>
					{
						new RevivalPlayerInfo { revivalPlayer = new ScoutPlayerInfo { playerId = 51, rare = 2 }, yp = 5000 },
						new RevivalPlayerInfo { revivalPlayer = new ScoutPlayerInfo { playerId = 52, rare = 4 }, yp = 9000 },
					},
				});
				SceneManager.AddScene(ScenePattern.SupportCenter_New);
				var worker = Harness.Worker<SupportSceneWorker>(w =>
				{
					w.Root = Harness.Root();
					w.OpenWindowObject = new GameObject("OpenWindow");
					w.RevivalPlayerPanel = new GameObject("RevivalPlayerPanel");
					w.RevivalPlayerPanel.AddComponent<SupportRevivalPlayerPanel>();
				});

				// the revival tab asks for the list again
				worker.StartCoroutine(worker.RefleshRevivalPlayerList());

				Assert.True(game.Run(() => worker.GetRevivalList() != null));
				Assert.Equal(new[] { 51L, 52L }, worker.GetRevivalList().ConvertAll(r => r.revivalPlayer.playerId).ToArray());
				Assert.All(worker.GetRevivalList(), r => Assert.Equal((int)Zentenix.Define.CommonDefine.Rarity.RS, r.revivalPlayer.rare));
				Assert.Equal((long)Zentenix.Define.RevivalPlayerInfo.Type.Normal, Harness.Field(game.Server.Received("GetRevivalMainInfo")[0], "type"));
			}
		}

		/// <summary>
		/// The side panel with its order button set in the scene (not found by name): the shortcut menu scene, which
		/// that button opens, is loaded with the panel.
		/// </summary>
		[Fact]
		public void AnOrderButtonSetInTheSceneLoadsTheShortcutMenu()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				var watch = SceneManager.FindWorker<SceneWorker>().gameObject.AddComponent<SceneLoadWatch>();
				Harness.Worker<SupportSidePanel>(p =>
				{
					p.ActivePlayerButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Active_Player");
					p.RevivalPlayerButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Revival_Player");
					p.SupportCenterButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Support_Center");
					p.GoToMainButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Back");
					p.SupportOrderButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Order");
				});

				Assert.True(game.Run(() => watch.Loaded.Contains(ScenePattern.ShortCutMenu)));
			}
		}

		/// <summary>
		/// An SP card whose level (5) is above its soul rebirth limit (3), opened for the first time in the rarity panel:
		/// no level choices are asked of the server, and the player info shows the card as it is, with Decide off.
		/// </summary>
		[Fact]
		public void AnSpCardPastItsSoulLimitShowsItselfWithoutAskingForLevels()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec> { { 88, new PlayerSpec { CardId = 88 } } });
				Setup.Master("skillRaritySlotNumSpecDic", new Dictionary<int, SkillRaritySlotNumSpec> { { 7, new SkillRaritySlotNumSpec { Rarity = 7, OpenNum = 4 } } });
				var player = Rules.LineupPlayers.Fielder(88, 50, Zentenix.Define.Player.MainPositionType.CATCHER);
				player.rare = (int)Zentenix.Define.GachaProbability.RareType.SP;
				player.orverlapCount = 5;
				player.rebirthSpSoulMax = 3;
				player.rebirthMax = 9;
				player.studyInfoList = new List<StudyInfo>();
				player.skillList = new List<int>();
				player.extendSkillList = new List<SkillSlot>();
				// The ApplicationModel's rank tables as the core scene holds them (set in the scene, not loaded).
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				model.GetPlayerParamBasicRankSpecSelector().Add(0, new PlayerParamBasicRankSpec { Rank = 3 });
				model.GetPlayerParamBasicRankSpecSelector().Add(1000, new PlayerParamBasicRankSpec { Rank = 4 });
				model.GetPlayerParamBattingAptitudeRankSelector().Add(0, Zentenix.Define.Player.Rank.E);
				model.GetPlayerParamBattingAptitudeRankSelector().Add(1000, Zentenix.Define.Player.Rank.D);
				var panel = Harness.Worker<SupportRarityPanel>(p =>
				{
					// The prefab's rarity and rebirth areas, which Awake finds by path.
					foreach (string path in new[] { "Panel_Select/Rarity", "Panel_Select/Rebirth/Label_Soul_SP", "Panel_Select/Rebirth/Label_YP", "Panel_Select/Rebirth/Rebirth_Select/Button_Minus", "Panel_Select/Rebirth/Rebirth_Select/Button_Plus", "Panel_Select/Rebirth/Big_Card_Base" })
					{
						Setup.Ui(p.gameObject, path);
					}
					Setup.Ui(p.gameObject, "Panel_Select/Rebirth/Rebirth_Select/Number").AddComponent<UISprite>();
					var info = p.PlayerInfoPanel = Prefab.Add<SkillPlayerInfoPanel>(p.gameObject, "Panel_PlayerInfo");
					Serialized.Widgets(p);
					info.BatterParams = new List<SkillPlayerInfoPanel.ParameterPanel>();
					info.EquipSkills = new List<SkillPlayerInfoPanel.SkillPanel>();
					// Six fielding senses and three batting order aptitudes.
					info.BatterAbilityRanks = new List<UISprite>();
					for (int i = 0; i < 9; i++) info.BatterAbilityRanks.Add(Prefab.Add<UISprite>(p.gameObject, "Rank" + i));
					for (int i = 0; i < 8; i++)
					{
						info.BatterParams.Add(Serialized.Group(info, new SkillPlayerInfoPanel.ParameterPanel()));
						info.EquipSkills.Add(Serialized.Group(info, new SkillPlayerInfoPanel.SkillPanel()));
					}
					Serialized.Widgets(info);
					info.MiniCard = new GameObject(MiniCardUtility.MiniCardPrefabName);
					Prefab.Widgets(info.MiniCard.AddComponent<MiniCardDrawer>(), "Widgets");
					info.MiniCard.AddComponent<BoxCollider>();
					// The card the active panel chose, with its eight empty skill slots (SupportActivePlayerPanel's SetParameter).
					info.playerInfo = player;
					var slots = new List<Zentenix.Define.Skill.SkillDataProperty>();
					for (int i = 0; i < 8; i++) slots.Add(new Zentenix.Define.Skill.SkillDataProperty());
					Prefab.Field(info, "equipSkills", slots);
				});

				panel.StartCoroutine(panel.SetPlayerParameter(player));

				// The figures shown are the card's own (50), with no change beside them; the big card then stops at the
				// card frame spec, master data not in the tree.
				var contact = panel.PlayerInfoPanel.BatterParams[0];
				Assert.True(game.Run(() => contact.ParamValue.text == "50", 2));
				Assert.Equal(string.Empty, contact.DiffValue.text);
				Assert.Equal("UIparts_SP_level_5", panel.spritePlusNum.spriteName);
				Assert.Empty(game.Server.Received("GetRebirthSPPlayerSelect"));
				Assert.False(panel.DecideButton.isEnabled);
			}
		}
	}

	public class StudyAbroadJob
	{
		[Fact]
		public void SendingAPlayerAbroadAsksTheServerForThatPlaceAndTerm()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("StudyAbroadAssign", new StudyAbroadAssign.Response { status = 0, pointInfo = new PointInfo { ap = 1200 } });
				SceneManager.AddScene(ScenePattern.StudyAbroad_New);
				Harness.Worker<StudyAbroadSceneWorker>(w => w.Root = Harness.Root("Panel_Abroad_Immediate_Completion"));
				game.Run(() => false, 0.2);

				var player = new PlayerInfo { playerId = 77, type = Zentenix.Define.OriginalPlayer.PlayerType.BATTER };
				MonoBehaviourSingleton<CueManager>.Instance.Post(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.StudyAbroadStart).With(
					new StudyAbroadCue.StudyAbroadParam { placeId = 4, player = player, days = 15 }));

				Assert.True(game.Run(() => game.Server.Received("StudyAbroadAssign").Count > 0));
				var sent = game.Server.Received("StudyAbroadAssign")[0];
				Assert.Equal(4, Harness.Field(sent, "placeId"));
				Assert.Equal(77, Harness.Field(sent, "playerId"));
				Assert.Equal(15, Harness.Field(sent, "days"));
				// a batter sent abroad: the fielder list is fetched again
				Assert.True(game.Run(() => game.Server.Received("GetMiniFieldPlayersList").Count > 0));
			}
		}
	}

	public class ContractExtensionJob
	{
		[Fact]
		public void ShowsTheTicketsLeftAndExtendsTheChosenContracts()
		{
			using (new Rules.FirstTexts(TextId.ERROR_SERVER_WITH_CODE, "Server error %%3%%"))
			using (var game = new Game())
			{
				Harness.Login(game);
				game.Server.SetAnswer("GetContractTicket", new GetContractTicket.Response { fielder = 3, pitcher = 2, common = 7 });
				SceneManager.AddScene(ScenePattern.Contract_New);
				var panel = new GameObject("ExtendContractMainPanel");
				panel.SetActive(false);
				var worker = Harness.Worker<ContractSceneWorker>(w => w.MainPanel = panel.AddComponent<ExtendContractMainPanel>());

				Assert.True(game.Run(() => worker.TicketCount.Common == 7));
				Assert.Equal(3, worker.TicketCount.Fielder);
				Assert.Equal(2, worker.TicketCount.Pitcher);

				// a refusal from the server shows the error dialog with its status and still reaches the caller
				Prefab.DialogRoot();
				game.Server.SetAnswer("ExtensionContract", new ExtensionContract.Response { status = 601 });
				ExtensionContract.Response answer = null;
				worker.RequestExtensionContract(new List<long> { 21, 22 }, new List<long> { 5 }, r => answer = r);

				Assert.True(game.Run(() => answer != null && Prefab.OpenDialog() != null));
				Assert.Equal("Server error 601", Prefab.OpenDialog().Explanation);
				var sent = game.Server.Received("ExtensionContract")[0];
				Assert.Equal(new List<object> { 21L, 22L }, ((System.Collections.IEnumerable)sent["playerId"]).ToLongs());
			}
		}
	}

	static class LongLists
	{
		public static List<object> ToLongs(this System.Collections.IEnumerable items)
		{
			var list = new List<object>();
			foreach (var item in items) list.Add(Convert.ToInt64(item));
			return list;
		}
	}
}
