// Tests of the owner guild, a pennant spot facility's choice event, the Gekito Japan, training camp, dream scout and all stars
// events and the beginners league, each through its own scene manager, service and handler. The scenes' prefabs are not in the tree, so each test makes the root with
// the panels and widgets the path touches, as the prefab would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Rules;

namespace Zentenix.Tests.Jobs
{
	static class Setup
	{
		/// <summary>
		/// The object at the slash path under parent, made as needed; a last part named Label* gets a UILabel,
		/// Button*/Toggle* a UIButton, as the prefab's widgets have.
		/// </summary>
		public static GameObject Ui(GameObject parent, string path)
		{
			GameObject go = parent;
			foreach (string name in path.Split('/'))
			{
				GameObject child = null;
				foreach (Transform t in go.transform)
				{
					if (t.name == name) { child = t.gameObject; break; }
				}
				if (child == null)
				{
					child = new GameObject(name);
					child.transform.parent = go.transform;
				}
				go = child;
			}
			if (go.name.StartsWith("Label") && go.GetComponent<UILabel>() == null) go.AddComponent<UILabel>();
			if ((go.name.StartsWith("Button") || go.name.StartsWith("Toggle")) && go.GetComponent<UIButton>() == null) go.AddComponent<UIButton>();
			return go;
		}

		public static string Text(GameObject parent, string path)
		{
			return Ui(parent, path).GetComponent<UILabel>().text;
		}

		/// <summary>A master-data list of ApplicationModel that the asset step loads from the spec bundles (not in the tree).</summary>
		public static void Master(string field, object list)
		{
			typeof(ApplicationModel).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.SetValue(MonoBehaviourSingleton<ApplicationModel>.Instance, list);
		}

		public static AppUISystem UISystem
		{
			get { return MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem(); }
		}
	}

	public class OwnerGuildJob
	{
		const string Top = "Panel_Set_OwnerGuild_Top/Panel_OwnerGuild_Top/";

		/// <summary>
		/// Top's "OwnerGuild" button: the scene added to the AppUISystem, its UI made once its root is there, then
		/// Start(guildId) from onInitialized. The guild settings are master data the asset step would load.
		/// </summary>
		static OwnerGuildSceneManager Open(GameObject root)
		{
			Setup.Master("guildSpec", new List<GuildSpec> { new GuildSpec { MaxMember = 20 } });
			Setup.Master("guildActiveTimeTextSpec", new List<GuildActiveTimeTextSpec> { new GuildActiveTimeTextSpec { Activetime = 0, Activetimetext = "" } });
			// Top's update (GetGuildSummaryInfo) holds the owner's guild: none.
			MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = new GetGuildSummaryInfo.Response { guildId = 0 };
			var scene = new OwnerGuildSceneManager(root);
			Setup.UISystem.AddUIScene(scene);
			scene.onInitialized += (s, a) => scene.Start(MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId, false);
			scene.InitializeUI();
			return scene;
		}

		[Theory]
		[InlineData(3, 0)]
		[InlineData(0, 1)]
		public void AGuildlessOwnerSeesTheGuildTopWithItsNotices(int notices, int needOffer)
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var root = new GameObject("ui_root_ownerguild");
				var count = Setup.Ui(root, Top + "Confirmation/Button_Confirmation/Count");
				Setup.Ui(root, Top + "Confirmation/Button_Confirmation/Count/Label_Count").GetComponent<UILabel>().text = "-";
				var toggle = Setup.Ui(root, Top + "Solicitation/Toggle").AddComponent<UIToggle>();
				Setup.Ui(root, Top + "Banner").AddComponent<UITexture>();
				new GameObject("BannerManager").AddComponent<BannerManager>();
				var banner = new BannerInfo { path = game.Server.BaseUrl + "banner/guild.png" };
				game.Server.SetAnswer("GetCommonGuildInfo", new GetCommonGuildInfo.Response { status = 0, maxMember = 20, guildIntroBanner = banner });
				game.Server.SetAnswer("GetUnassignedGuildInfo", new GetUnassignedGuildInfo.Response { status = 0, guildNoticeNum = notices, needOffer = needOffer, comment = "" });
				var scene = Open(root);

				Assert.True(game.Run(() => game.Server.Received("GetUnassignedGuildInfo").Count == 1 && scene.GetWindow(OwnerGuildSceneManager.WindowType.Top).Visible));
				Assert.Equal(20, scene.GetCommonGuildInfoResponse().maxMember);
				Assert.Equal(notices > 0, count.activeSelf);
				Assert.Equal(notices > 0 ? "3" : "-", Setup.Text(root, Top + "Confirmation/Button_Confirmation/Count/Label_Count"));
				Assert.Equal(needOffer == 0, toggle.value);
			}
		}

		/// <summary>
		/// The invite menu's reject of a join request opens the decide window on the applicant's team info: its owner
		/// cell shows the owner's name in the owner slot and the team's name in the team slot.
		/// </summary>
		[Fact]
		public void TheDecideWindowShowsTheApplicantsOwnerAndTeamInTheirSlots()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var root = new GameObject("ui_root_ownerguild");
				const string Cell = "Panel_Set_Guild_Invitation_Decide/Panel_Guild_Invitation_Decide/Reject/OwnerList/";
				Setup.Ui(root, Cell + "Label_Owner_Name");
				Setup.Ui(root, Cell + "Label_Team_Name");
				Setup.Ui(root, Cell + "Icon_Class").AddComponent<UISprite>();
				game.Server.SetAnswer("GetCommonGuildInfo", new GetCommonGuildInfo.Response { status = 0, maxMember = 20 });
				game.Server.SetAnswer("GetUnassignedGuildInfo", new GetUnassignedGuildInfo.Response { status = 0, comment = "" });
				var scene = Open(root);
				var applicant = new GuildTeamInfo
				{
					teamId = 31, name = "Harbor Gulls", ownerName = "Mika", leagueRank = (int)Zentenix.Define.CommonDefine.League.D, followStatus = (int)Zentenix.Define.CommonDefine.FollowStatus.None, comment = "",
					playStyle = new PlayStyle { activeTimes = new List<int> { 0, 0 } },
				};
				scene.GetWindow(OwnerGuildSceneManager.WindowType.AdmitEntryRequest).Open(new object[] { OwnerGuildAdmitEntryRequestWindow.OpenStatus.Reject, applicant, new GetGuildInfo.Response() });

				Assert.Equal("[u]Mika[/u]", Setup.Text(scene.SceneRoot, Cell + "Label_Owner_Name"));
				Assert.Equal("Harbor Gulls", Setup.Text(scene.SceneRoot, Cell + "Label_Team_Name"));
			}
		}
	}

	public class FacilityChoiceEventJob
	{
		/// <summary>The dummy picture and the choice panel (EV_SELECT_PLAYING) with its two-button container, as their prefabs hold them.</summary>
		static Component[] Panels()
		{
			var dummy = new GameObject("EventPanel_dummy").AddComponent<EventPanel>();
			Serialized.Widgets(dummy);
			var choices = new GameObject("EV_SELECT_PLAYING").AddComponent<EventChoicePanel>();
			Serialized.Widgets(choices);
			// The prefab holds no buttons in its list: ShowChoice adds the ones it sets up.
			choices.selectButtonList.Clear();
			var two = Setup.Ui(choices.gameObject, "Select_2");
			foreach (string button in new[] { "Button_1", "Button_2" })
			{
				Setup.Ui(two, button);
				Setup.Ui(two, button + "/Label");
			}
			choices.ButtonContainer = new[] { two };
			return new Component[] { dummy, choices };
		}

		/// <summary>Makes the event a pennant spot facility's (type 3) with a two-text choice; the server answers its pick with status 0.</summary>
		static void Choice(Game game, EventInfo facility)
		{
			facility.type = 3;
			facility.effectSet = new EventEffectSet { detail = new List<EventEffectDetail>() };
			facility.choice = new EventChoice
			{
				id = 5, type = (int)Zentenix.Define.EventChoice.Type.NormalOrder,
				item = new List<EventChoiceItem> { new EventChoiceItem { type = (int)Zentenix.Define.EventChoice.Choice.Text }, new EventChoiceItem { type = (int)Zentenix.Define.EventChoice.Choice.Text } },
			};
			// The facility has no building spec here, so its advertising and title stay empty.
			Setup.Master("capitalizedBuildingSpecDictionary", new Dictionary<int, TownInstitutionSpec>());
			Setup.Master("eventChoiceSpecDic", new Dictionary<int, EventChoiceSpec>
			{
				{ 5, new EventChoiceSpec { Id = 5, Choices = new List<EventChoiceSpec.Choice> { new EventChoiceSpec.Choice { No = 1, Text = "Yes", SerifId = 110002 }, new EventChoiceSpec.Choice { No = 2, Text = "No", SerifId = 110002 } } } },
			});
			game.Server.SetAnswer("SelectEventChoice", new SelectEventChoice.Response { status = 0 });
		}

		/// <summary>Waits for the choice panel to offer its texts and taps the first.</summary>
		static void PickFirst(Game game, EventPlayerSceneWorker worker)
		{
			EventChoicePanel shown = null;
			Assert.True(EventSceneJob.Reaches(game, worker, () => (shown = worker.MainPanel.GetComponentInChildren<EventChoicePanel>()) != null && shown.selectButtonList.Count > 0), string.Join(",", game.Server.ReceivedNames()));
			Assert.Equal("Yes", shown.selectButtonList[0].GetComponentInChildren<UILabel>().text);
			shown.selectButtonList[0].SendMessage("OnClick");
			Assert.True(game.Run(() => game.Server.Received("SelectEventChoice").Count == 1));
		}

		/// <summary>
		/// A pennant spot facility's event (type 3) with a choice in the event player: its line is tapped through, the
		/// choice panel (EV_SELECT_PLAYING) offers the spec's texts, a pick is sent (SelectEventChoice) and, answered with
		/// status 0, the secretary tells the chosen option's reply line and stays until it is tapped through.
		/// </summary>
		[Fact]
		public void APickedOptionsReplyIsToldBeforeTheSecretaryCloses()
		{
			using (new FirstTexts(TextId.Secretary_DreamScout_Finish_2_1, "A fine pick"))
			using (var game = new Game())
			{
				var worker = EventSceneJob.Player(game, 0, Panels());
				Choice(game, MonoBehaviourSingleton<ApplicationModel>.Instance.eventGroupInfo[0].eventInfoList[0]);

				PickFirst(game, worker);
				game.Run(() => false, 0.5);
				var secretary = worker.MainPanel.GetComponentInChildren<SecretaryPanel>();
				Assert.NotNull(secretary);
				Assert.Equal(SecretaryPanel.PanelState.Playing, secretary.State);
				Assert.Equal("A fine pick", secretary.MessageLabel.text);
				Assert.Equal(1L, game.Server.Received("SelectEventChoice")[0]["choice"]);
				// Tapped through, the reply closes and the player ends.
				Assert.True(EventSceneJob.Reaches(game, worker, () => worker == null));
			}
		}

		/// <summary>
		/// The same event of a facility in a followed user's town, played as the town's icon starts it (the event, the
		/// followed team's name and possession 0): once the reply is tapped through, the secretary tells that the
		/// facility is not in the user's possession and stays until that line is tapped through too.
		/// </summary>
		[Fact]
		public void AFollowedTownsFacilityNotInPossessionIsToldAfterTheReply()
		{
			using (new FirstTexts(TextId.Secretary_DreamScout_Finish_2_1, "A fine pick", TextId.Secretary_Follow_Town_UnPossession, "Not in possession"))
			using (var game = new Game())
			{
				var facility = new EventInfo { eventId = 1, userEventId = 42, serifs1 = 110001, serifs2 = 110001 };
				var worker = Menu.Open<EventPlayerSceneWorker>(game, ScenePattern.EventPlayer, new List<EventInfo> { facility }, "Harbor Gulls", 0);
				Choice(game, facility);
				worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
				worker.MainPanel = Prefab.Add<UIPanel>(worker.Root.gameObject, "Panel_Main");
				worker.SecretaryOpenAnimeDelay = 0f;
				var assets = new GameObject("Assets");
				assets.SetActive(false);
				TutorialJob.ServeSecretary(game, assets);
				foreach (var panel in Panels())
				{
					panel.transform.parent = assets.transform;
					game.Server.SetAsset("operation/eventpanel/" + panel.name.ToLowerInvariant(), AssetBundle.Build(panel.gameObject));
				}

				PickFirst(game, worker);
				Func<string, SecretaryPanel> telling = text => Array.Find(worker.MainPanel.GetComponentsInChildren<SecretaryPanel>(), s => s.State == SecretaryPanel.PanelState.Playing && s.MessageLabel.text == text);
				Assert.True(game.Run(() => telling("A fine pick") != null));
				telling("A fine pick").Buttons.NextText.SendMessage("OnClick");
				Assert.True(game.Run(() => telling("Not in possession") != null, 5));
				Assert.True(EventSceneJob.Reaches(game, worker, () => worker == null));
			}
		}
	}

	public class DreamScoutJob
	{
		const string Top = "Panel_Set_DreamScout_Top/Panel_DreamScout_Top/";

		/// <summary>
		/// The dream scout scene (EventDreamScoutSceneWorker makes its manager on the scene root and calls Start): the top
		/// window asks GetDreamScoutInfo and shows the owner's AP, points and ranking. AP above the maximum is shown
		/// in the "over" colour; a rank past the ranking limit counts as not ranked.
		/// </summary>
		[Theory]
		[InlineData(7, 10, 5, true)]
		[InlineData(12, 10, 101, false)]
		public void TheTopShowsTheOwnersApAndRank(int ap, int maxAp, int rank, bool ranked)
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var root = new GameObject("Root : EventDreamScout");
				var numerator = Setup.Ui(root, Top + "Header/AP/Label_AP_Numerator").GetComponent<UILabel>();
				Setup.Ui(root, Top + "Header/AP/Label_AP_Denominator");
				Setup.Ui(root, Top + "Event_Point/Ranking/Ranking/Label_Ranking");
				var noRanking = Setup.Ui(root, Top + "Event_Point/Ranking/No_Ranking");
				foreach (string path in new[] { "Button/Toggle_Max", "Button_Quest", "Footer/Button_Decice", "Header/AP/Button_Plus", "Event_End", "Default", "Panel_Bonus_Count" })
				{
					Setup.Ui(root, Top + path);
				}
				foreach (string path in new[] { "Event_Point/Banner", "Button_Shop/Banner_Shop", "Button_Quest/Banner_Quest" })
				{
					Setup.Ui(root, Top + path).AddComponent<UITexture>();
				}
				new GameObject("BannerManager").AddComponent<BannerManager>();
				// Master data of the asset step: the twelve teams' order (one here) and their specs (none).
				Setup.Master("NPBSortingOrder", new List<Zentenix.Define.Player.TeamNo> { (Zentenix.Define.Player.TeamNo)1 });
				Setup.Master("baseballTeamSpecDic", new Dictionary<int, BaseballTeamSpec>());
				game.Server.SetAnswer("GetDreamScoutInfo", new GetDreamScoutInfo.Response
				{
					status = 0, startAt = "2031/04/01 10:00:00", endAt = "2031/04/08 10:00:00", lastUpdateAt = "2031/04/03 12:00:00",
					summary = new DreamScoutSummary { ap = ap, maxAp = maxAp }, npbResults = new List<DreamScoutNpbResult>(),
					rankingLimit = 100, currentRank = rank, specialEffectTotalValue = "0", apRecovarySec = 60,
					rewardBannerImageURL = game.Server.BaseUrl + "banner/reward.png", shopBannerImageURL = game.Server.BaseUrl + "banner/shop.png",
					questBannerImageURL = game.Server.BaseUrl + "banner/quest.png",
				});
				var scene = new DreamScoutSceneManager(root);
				Setup.UISystem.AddUIScene(scene);
				scene.Start();

				Assert.True(game.Run(() => scene.m_getDreamScoutInfoResponse != null && scene.GetWindow(DreamScoutSceneManager.WindowType.Top).Visible));
				Assert.Equal(ap.ToString(), numerator.text);
				Assert.Equal(maxAp.ToString(), Setup.Text(root, Top + "Header/AP/Label_AP_Denominator"));
				Assert.Equal((Color)(ap > maxAp ? DreamScoutSceneManager.m_colorApOver : DreamScoutSceneManager.m_colorApDefault), numerator.color);
				Assert.Equal(ranked, Setup.Ui(root, Top + "Event_Point/Ranking/Ranking").activeSelf);
				Assert.Equal(!ranked, noRanking.activeSelf);
				if (ranked) Assert.Equal(rank.ToString(), Setup.Text(root, Top + "Event_Point/Ranking/Ranking/Label_Ranking"));
			}
		}
	}

	public class BeginnersLeagueJob
	{
		/// <summary>
		/// MainMenuPanel's beginners league: the scene made by CreateSceneManager loads its bundle, and once initialized
		/// its top window asks GetBeginnersLeagueProgress and shows the league's progress: the quest number, and the
		/// steps up to it lit, the current one marked, the rest off.
		/// </summary>
		[Fact]
		public void TheTopShowsTheQuestStepsOfTheProgress()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				var prefab = new GameObject(BeginnersLeagueSceneManager.m_uiRootBeginnersLeaguePrefabName);
				const string Top = "Panel_Set_BeginnersLeague/Panel_BeginnersLeague/";
				Setup.Ui(prefab, Top + "Scroll View").AddComponent<UIScrollView>();
				Setup.Ui(prefab, Top + "Ranking_Pennant/Scroll View").AddComponent<UIScrollView>();
				Setup.Ui(prefab, Top + "Window/Header/Text_Quest/Text_Quest_Number").AddComponent<UISprite>();
				for (int step = 1; step <= 5; step++)
				{
					foreach (string state in new[] { "Off", "On", "Now_Position" })
					{
						Setup.Ui(prefab, Top + "Window/Quest/Quest_" + step + "/" + state);
					}
				}
				foreach (var bundle in new[] { prefab, new GameObject(BeginnersLeagueSceneManager.m_listRankingPrefabName), new GameObject(BeginnersLeagueSceneManager.m_listPennantPrefabName) })
				{
					game.Server.SetAsset("operation/beginnersleague/" + bundle.name, AssetBundle.Build(bundle));
				}
				game.Server.SetAnswer("GetBeginnersLeagueProgress", new GetBeginnersLeagueProgress.Response
				{
					status = 0, progress = 3, questInfo = new BeginnersLeagueQuest(), rankings = new List<PennantRanking>(), matchSets = new List<BeginnersLeagueMatchSet>(),
				});
				var scene = BeginnersLeagueSceneManager.CreateSceneManager(null);
				Setup.UISystem.AddUIScene(scene);
				scene.onInitialized += (s, a) => scene.Start();

				Assert.True(game.Run(() => scene.GetWindow(BeginnersLeagueSceneManager.WindowType.Top) != null && scene.GetWindow(BeginnersLeagueSceneManager.WindowType.Top).Visible));
				Assert.Equal("UIParts_text_quest_number_3", Setup.Ui(scene.SceneRoot, Top + "Window/Header/Text_Quest/Text_Quest_Number").GetComponent<UISprite>().spriteName);
				var steps = new List<string>();
				for (int step = 1; step <= 5; step++)
				{
					foreach (string state in new[] { "Off", "On", "Now_Position" })
					{
						if (Setup.Ui(scene.SceneRoot, Top + "Window/Quest/Quest_" + step + "/" + state).activeSelf) steps.Add(step + state);
					}
				}
				Assert.Equal(new[] { "1On", "2On", "3On", "3Now_Position", "4Off", "5Off" }, steps);
			}
		}
	}

	public class GekitoJapanJob
	{
		/// <summary>
		/// The excite match adds the Gekito Japan scene (its EventGekitoJapanSceneWorker loads the scene's bundle and makes
		/// the manager) and opens its top: the top window asks GetExciteMatchEventInfo through the manager and fills its
		/// header from the answer: the team power as plain digits, the ticket count in its text, and the victory road's
		/// own header colour. While the event runs (status 2) the opponent shows with the power of its High difficulty;
		/// once it is over (3) the opponent panel is off and the order button too.
		/// </summary>
		[Theory]
		[InlineData(0, 78, 59, 175, 2)]
		[InlineData(1, 210, 0, 25, 3)]
		public void TheTopFillsItsHeaderAndOpponentFromTheEventInfo(int victoryRoad, byte red, byte green, byte blue, int status)
		{
			using (new FirstTexts(TextId.EVENT_FIGHTING_TOP_TICKECT_NUM, "x%%" + (int)TextWildCard.CarriedTicket + "%%"))
			using (var game = new Game())
			{
				game.BootToTop();
				var prefab = new GameObject("ui_root_eventgekitojapan");
				prefab.AddComponent<UIRoot>();
				const string Top = "Panel_Set_EventGekitoJapan_Top/Panel_EventGekitoJapan_Top/";
				Setup.Ui(prefab, Top + "Header/Team_Power/Label_Power");
				Setup.Ui(prefab, Top + "Header/Icon_Ticket/Label_Count");
				// The header's sprites and the qualification slots: the window looks paths up with FindChildPath, which
				// answers a missing path with its nearest parent.
				foreach (string sprite in new[] { "Header", "Header/Qualification", "Header/Qualification/Text" })
				{
					Setup.Ui(prefab, Top + "EventGekitoJapan_Top/" + sprite).AddComponent<UISprite>();
				}
				Setup.Ui(prefab, Top + "EventGekitoJapan_Top/Panel_Bonus_Count/Panel");
				foreach (string path in new[] { "Enemy_Team/Enemy_On/Label_Power", "Enemy_Team/Enemy_Off", "VictoryRoad", "Header/Button_Order" })
				{
					Setup.Ui(prefab, Top + "EventGekitoJapan_Top/" + path);
				}
				Setup.Ui(prefab, Top + "EventGekitoJapan_Top/Enemy_Team/Enemy_On/Team_Logo").AddComponent<UITexture>();
				// The opponent's (team 4) logo, which the top loads before it opens.
				var logo = new Texture2D(1, 1) { name = "12TeamLogo_Buffaloes" };
				game.Server.SetAsset("operation/12teamlogo/12teamlogo_buffaloes", AssetBundle.Build(logo));
				foreach (string level in new[] { "Beginner", "Medium", "High" })
				{
					Setup.Ui(prefab, Top + "EventGekitoJapan_Top/Qualification/" + level);
				}
				foreach (var bundle in new[] { prefab, new GameObject("label_item_name"), new GameObject("ranking_list") })
				{
					game.Server.SetAsset("operation/eventgekitojapan/" + bundle.name, AssetBundle.Build(bundle));
				}
				game.Server.SetAnswer("GetExciteMatchEventInfo", new GetExciteMatchEventInfo.Response
				{
					status = 0, teamPower = 43210, eventNpbTeamId = 4, isVictoryRoad = victoryRoad,
					// No banners.
					eventInfo = new ExciteMatchEventInfo { eventId = 31, status = status, achievedRewardBannerUrl = "", rankingBannerUrl = "", questBannerUrl = "", shopBannerUrl = "" },
					ticketInfo = new SimpleItemInfo { itemNum = 8 }, conditions = new List<ExciteMatchCondition>(), clearNpbTeamIds = new List<int>(),
					difficulties = new List<ExciteMatchEventDifficulty> { new ExciteMatchEventDifficulty { teamPower = 100 }, new ExciteMatchEventDifficulty { teamPower = 200 }, new ExciteMatchEventDifficulty { teamPower = 300 } },
					rankInfo = new ExciteMatchEventRankInfo(), middleRankInfo = new ExciteMatchEventRankInfo(),
				});
				var worker = new GameObject("EventGekitoJapanSceneWorker").AddComponent<EventGekitoJapanSceneWorker>();
				Assert.True(game.Run(() => worker.IsReady));
				worker.OpenTop();

				var root = worker.GetSceneManager().SceneRoot;
				Assert.True(game.Run(() => worker.GetSceneManager().GetWindow(GekitoJapanSceneManager.WindowType.Top).Visible));
				Assert.Equal("43210", Setup.Text(root, Top + "Header/Team_Power/Label_Power"));
				Assert.Equal("x8", Setup.Text(root, Top + "Header/Icon_Ticket/Label_Count"));
				Assert.Equal(new Color32(red, green, blue, 255), (Color32)Setup.Ui(root, Top + "EventGekitoJapan_Top/Header").GetComponent<UISprite>().color);
				Assert.Equal(status == 2, Setup.Ui(root, Top + "EventGekitoJapan_Top/Enemy_Team/Enemy_On").activeSelf);
				Assert.Equal(status != 2, Setup.Ui(root, Top + "EventGekitoJapan_Top/Enemy_Team/Enemy_Off").activeSelf);
				if (status == 2) Assert.Equal("300", Setup.Text(root, Top + "EventGekitoJapan_Top/Enemy_Team/Enemy_On/Label_Power"));
				if (status == 2) Assert.Equal(logo.name, Setup.Ui(root, Top + "EventGekitoJapan_Top/Enemy_Team/Enemy_On/Team_Logo").GetComponent<UITexture>().mainTexture.name);
				Assert.Equal(status == 2, Setup.Ui(root, Top + "EventGekitoJapan_Top/Header/Button_Order").GetComponent<UIButton>().isEnabled);
			}
		}
	}

	public class EventAllStarsJob
	{
		/// <summary>
		/// Top/OwnerGuild's all stars: the scene made by CreateSceneManager loads its bundles and Starts once initialized;
		/// the top window asks the event and the owner's guild (GetGvgEventInfo, GetGuildInfo of ApplicationModel.guildInfo),
		/// then the details of that event, and opens on them. An event not yet begun (status 1) shows its start date, leaves
		/// out the game details and opens the team organisation.
		/// </summary>
		[Fact]
		public void TheTopOfAnEventNotYetBegunShowsItsStartDate()
		{
			using (new FirstTexts(TextId.EVENT_GVG_TRAILER_DIALOG, "From %%" + (int)TextWildCard.EVENT_GVG_EVENT_DATE + "%%"))
			using (var game = new Game())
			{
				game.BootToTop();
				MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = new GetGuildSummaryInfo.Response { guildId = 77 };
				var prefab = new GameObject(EventAllStarsSceneManager.m_uiRootEventAllStarsPrefabName);
				const string Battle = "Panel_Set_Battle/Panel_Battle/Panel_Battle_";
				// The buttons the top window wires up without a check.
				foreach (string path in "Top/Header/Button_EventDetail,Top/Battle_On/Button_Battle,Select/Footer/Button_Back,Top/Footer/Button_Back,Top/Banner/Button_Shop,Select/Aurora_Vision/Button_BBS,Select/Aurora_Vision/Button_Log,Top/Order/Button_Order,Top/Ranking/Button_Ranking,Top/Ranking/Button_Reward,Top/Banner/Button_Quest,Select/Footer/Button_Boost,Select/Footer/Button_Yell,Select/Footer/Button_Organization,Score/Footer/Button_Back,Score/Footer/Button_Score,Score/Footer/Button_View,Select/Button_Reload,Top/Header/GP/Button_Plus,Select/GP/Button_Plus".Split(','))
				{
					Setup.Ui(prefab, Battle + path);
				}
				// The debug tween buttons, hidden in the prefab.
				Setup.Ui(prefab, "Panel_Set_Battle/Control/Button_Top_Open");
				Setup.Ui(prefab, "Panel_Set_Battle/Control").SetActive(false);
				Setup.Ui(prefab, Battle + "Select/Toggle_Auto_Update").AddComponent<UIToggle>();
				// The labels and objects the top's setup fills or switches.
				foreach (string path in ("Event/Combo/Label_Combo_Count,Event/Combo/Label_Effect,Event/Combo/Label_Effect_Max,Top/Header/Label_Term,Top/Battle_On,Top/Battle_Off/End/Label,"
					+ "Top/Battle_Off/Cost_Over,Top/Battle_Off/Totaling,Top/Header/GP/Label_GP_Numerator,Top/Header/GP/Label_GP_Denominator,Top/Header/GP/Label_Time,Select/GP/Label_GP_Numerator,"
					+ "Select/GP/Label_GP_Denominator,Select/GP/Label_Time,Top/Footer/Boost_Time,Top/Footer/Bonus_Time,Select/Footer/Boost_Time,Select/Footer/Bonus_Time,"
					+ "Event/Guild_Own_Infromation/Label_Guild_Name,Event/Guild_Own_Infromation/Label_Team_Count,Top/Order/Label_Team_Name,Top/Order/Label_Strength_Value,"
					+ "Top/Order/Label_Effect_Ability,Top/Order/Label_Effect_Point,Top/Ranking/Label_Time,Top/Ranking/Label_Ranking_Personal,Top/Ranking/Label_Point_Personal,"
					+ "Top/Ranking/Label_Ranking_Guild,Top/Ranking/Label_Point_Guild,BG/Header/Label_Point_Individual,BG/Header/Label_Point_Guild,Top/Banner/Banner_Reward").Split(','))
				{
					Setup.Ui(prefab, Battle + path);
				}
				foreach (string path in new[] { "Top/Order/Team_Logo", "Top/Banner/Button_Shop/Banner_Shop", "Top/Banner/Button_Quest/Banner_Quest" })
				{
					Setup.Ui(prefab, Battle + path).AddComponent<UITexture>();
				}
				new GameObject("BannerManager").AddComponent<BannerManager>();
				TutorialJob.Logos();
				foreach (string list in new[] { "Own", "Enemy" })
				{
					Setup.Ui(prefab, Battle + "Select/Team_List_" + list + "_Guild/Scroll View").AddComponent<UIScrollView>();
				}
				game.Server.SetAsset("operation/eventallstars/" + prefab.name, AssetBundle.Build(prefab));
				foreach (string name in new[] { EventAllStarsSceneManager.m_ownGuildTeamListPrefabName, EventAllStarsSceneManager.m_enemyGuildTeamListPrefabName, EventAllStarsSceneManager.m_logListPrefabName,
					EventAllStarsSceneManager.m_rankingtListPrefabName, EventAllStarsSceneManager.m_rewardListPrefabName, EventAllStarsSceneManager.m_labelPrefabName, EventAllStarsSceneManager.m_dragAreaPrefabName,
					EventAllStarsSceneManager.m_labelTimeNamePrefabName, EventAllStarsSceneManager.m_teamOrderPrefabName })
				{
					game.Server.SetAsset("operation/eventallstars/" + name, AssetBundle.Build(new GameObject(name)));
				}
				game.Server.SetAnswer("GetGvgEventInfo", new GetGvgEventInfo.Response
				{
					status = 0, eventId = 41, eventStatus = 1, startAt = "2031/04/01 10:00:00", endAt = "2031/04/08 10:00:00", shopBannerUrl = game.Server.BaseUrl + "banner/shop.png",
				});
				// The guild score's tally time, which the ranking splits without a check.
				game.Server.SetAnswer("GetGvgGuildScore", new GetGvgGuildScore.Response { status = 0, rank = 3, point = 1200, lastUpdateAt = "2031/04/01 12:34:56" });
				var scene = EventAllStarsSceneManager.CreateSceneManager(null);
				Setup.UISystem.AddUIScene(scene);
				scene.onInitialized += (s, a) => scene.Start();

				Assert.True(game.Run(() => scene.GetWindow(EventAllStarsSceneManager.WindowType.Top) != null && scene.GetWindow(EventAllStarsSceneManager.WindowType.Top).Visible), string.Join(",", game.Server.ReceivedNames()));
				Assert.Equal(41L, game.Server.Received("GetGvgOwnGuildInfo")[0]["eventId"]);
				Assert.Empty(game.Server.Received("GetGvgGameResult"));
				Assert.Equal("From 2031/04/01 10:00:00", Setup.Text(scene.SceneRoot, Battle + "Top/Battle_Off/End/Label"));
				Assert.False(Setup.Ui(scene.SceneRoot, Battle + "Top/Battle_On").activeSelf);
				Assert.True(Setup.Ui(scene.SceneRoot, Battle + "Top/Order/Button_Order").GetComponent<UIButton>().isEnabled);
			}
		}
	}

	public class TrainingCampJob
	{
		/// <summary>The training camp scene made on root, with the buttons its top window wires up added to it.</summary>
		static TrainingCampSceneManager Scene(GameObject root)
		{
			const string Top = "Panel_Set_EventTrainingCamp/Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/";
			foreach (string path in ("Footer/Button_Main,Footer/Button_Close,Header/Button_Stamp,Reward/Button_Reward,Button_Quest,Coach_Area/Coach_Off/Button_Invitation,"
				+ "Footer/Invitation/Button_Invitation,Coach_Area/Coach_Off/Button_Search,Coach_Area/Coach_On/Button_Start,Strengthening_Point/Button_Strengthening,"
				+ "Button_Gacha,Header/Button_EventDetail,Coach_Area/Coach_On/Button_Start_Fielder,Coach_Area/Coach_On/Button_Start_Pitcher,"
				+ "Coach_Area/Coach_Off/Button_Start_Fielder,Coach_Area/Coach_Off/Button_Start_Pitcher,Coach_Area/Coach_On/Set_Check_Bundle/Button_Check,"
				+ "Coach_Area/Coach_Off/Set_Check_Bundle/Button_Check").Split(','))
			{
				Setup.Ui(root, Top + path);
			}
			var scene = new TrainingCampSceneManager(root);
			Setup.UISystem.AddUIScene(scene);
			return scene;
		}

		/// <summary>
		/// The training camp scene's Start opens its top window, which asks GetTrainingCampInfo and hands the camp's
		/// times to ApplicationModel (hometown camp info, camp end time and whether the camp runs).
		/// </summary>
		[Fact]
		public void TheTopHandsTheCampTimesToTheModel()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				// Top's update holds the hometown (GetHomeTownInfo).
				MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo = new GetHomeTownInfo.Response();
				game.Server.SetAnswer("GetTrainingCampInfo", new GetTrainingCampInfo.Response
				{
					status = 0, eventId = 8, startAt = "2031/04/01 10:00:00", endAt = "2031/04/08 10:00:00", invitationTicketNum = 2, needInvitationTicketNum = 1,
					campEventInfo = new CampEventInfo { trainingCampEndTime = 3600, trainerNum = 3, maxTrainerNum = 5, trainerInterval = 10 },
					fielderExpList = new List<int>(), pitcherExpList = new List<int>(),
				});
				Scene(new GameObject("Root : EventTrainingCamp")).Start();

				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.True(game.Run(() => model.hometownInfo.campEventInfo != null));
				Assert.Equal(3, model.hometownInfo.campEventInfo.trainerNum);
				Assert.Equal(3600, model.trainingCampEndTime);
				Assert.True(model.trainingCamp);
			}
		}

		/// <summary>
		/// The EXP allocation, opened on a player as the player select opens it, asks GetTrainingCampParameterUpInfo; its
		/// answer 3302 (the event is over) opens the top's end-of-event dialog, which leads to the main screen.
		/// </summary>
		[Fact]
		public void AnEventClosedAnswerToTheExpAllocationOpensTheEventEndDialog()
		{
			using (new FirstTexts(TextId.EVENT_TRAINING_EVENT_END, "The camp is over"))
			using (var game = new Game())
			{
				game.BootToTop();
				Prefab.DialogRoot();
				var root = new GameObject("Root : EventTrainingCamp");
				const string Exp = "Panel_Set_Exp_Allocation/Panel_Exp_Allocation/";
				foreach (string path in new[] { "Button_Cancel", "Button_Decide", "Big_Card_Containa", "Parameter_Up/Caption_Fielder", "Parameter_Up/Caption_Pitcher" })
				{
					Setup.Ui(root, Exp + path);
				}
				// The six ability rows, which the window wires up without a check.
				for (int i = 1; i <= 6; i++)
				{
					var row = Setup.Ui(root, Exp + "Parameter_Up/Parameter_" + i);
					foreach (string sprite in new[] { "Rank", "Parameter_Gauge/Gauge_Norml", "Parameter_Gauge/Gauge_Training" })
					{
						Setup.Ui(row, sprite).AddComponent<UISprite>();
					}
					Prefab.Add<UIButtonRepeat>(row, "Button_Up");
					Prefab.Add<UIButtonRepeat>(row, "Button_Down");
					Setup.Ui(root, Exp + "Parameter_Up_Effect/Effect_" + i);
				}
				var scene = Scene(root);
				game.Server.SetAnswer("GetTrainingCampParameterUpInfo", new GetTrainingCampParameterUpInfo.Response { status = 3302 });
				scene.GetWindow(TrainingCampSceneManager.WindowType.ExpAllocation).Open(new TrainingCampExpAllocationWindow.ExpAllocationParam { selectPlayer = new PlayerInfo { playerId = 7 } });

				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Assert.Equal(7L, game.Server.Received("GetTrainingCampParameterUpInfo")[0]["playerId"]);
				Assert.Equal("The camp is over", Prefab.OpenDialog().Explanation);
			}
		}
	}
}
