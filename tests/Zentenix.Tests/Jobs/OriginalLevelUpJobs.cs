// Tests of original players (the scene's first load, with the recovery dialog prefabs
// served from the OriginalPlayer bundles) and facility level-up preparation, each through its own scene worker,
// service and handler.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	static class PanelParts
	{
		/// <summary>A panel of the scene as its prefab holds it: made inactive, its widgets set, then woken.</summary>
		public static T Panel<T>(Component parent, string name, Action<T> fields = null) where T : Component
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.transform.parent = parent.transform;
			var panel = go.AddComponent<T>();
			if (fields != null) fields(panel);
			Serialized.Widgets(panel);
			go.SetActive(true);
			return panel;
		}

		/// <summary>A scroll view as the prefab holds it: its panel, grid and scroll bar.</summary>
		public static UIScrollView Scroll(Component parent, string name)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.AddComponent<UIPanel>();
			go.AddComponent<UIGrid>();
			var view = go.AddComponent<UIScrollView>();
			var bar = new GameObject("ScrollBar");
			bar.transform.parent = parent.transform;
			view.verticalScrollBar = bar.AddComponent<UIScrollBar>();
			return view;
		}
	}

	public class OriginalPlayersJob
	{
		static OriginalTopPanel top;
		static OriginalTrainingListPanel training;
		static OriginalSidePanel side;

		/// <summary>
		/// The original-player scene (Top's button adds OriginalPlayer_New): its UI root, the side, top, training,
		/// candidate and record panels with the widgets their first fill touches, two training slots.
		/// </summary>
		static void Scene(OriginalSceneWorker worker)
		{
			worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
			worker.OpenWindowObject = new GameObject("Panel_Original_Open");
			side = PanelParts.Panel<OriginalSidePanel>(worker.Root, "Panel_Original_Side", p =>
			{
				p.CandidateScrollView = PanelParts.Scroll(p, "ScrollView_Candidate");
				p.RecordScrollView = PanelParts.Scroll(p, "ScrollView_Record");
			});
			worker.SidePanel = side.gameObject;
			top = PanelParts.Panel<OriginalTopPanel>(worker.Root, "Panel_Original_Top", p =>
			{
				p.HomeTown = new OriginalTopPanel.HomeTownInfo { detailButton = Prefab.Add<UIButtonCustom>(p.gameObject, "Button_Detail") };
				Prefab.Widgets(p, "HomeTown");
				p.StaminaGauges = new List<OriginalTopPanel.StaminaGauge>();
				for (int i = 0; i < 2; i++)
				{
					var g = new OriginalTopPanel.StaminaGauge { gaugeSprite = new List<UISprite>() };
					for (int c = 0; c < 3; c++) g.gaugeSprite.Add(Prefab.Add<UISprite>(p.gameObject, "Gauge" + i + c));
					g.overflowGauge = Prefab.Add<UILabel>(p.gameObject, "Label_Overflow" + i);
					g.recoveryTime = Prefab.Add<UILabel>(p.gameObject, "Label_Recovery" + i);
					g.miniCardRoot = Prefab.Add<Transform>(p.gameObject, "MiniCardRoot" + i).gameObject;
					g.platinaLock = Prefab.Add<Transform>(p.gameObject, "PlatinaLock" + i).gameObject;
					g.platinaLock.SetActive(false);
					p.StaminaGauges.Add(g);
				}
			});
			worker.TopPanel = top.gameObject;
			training = PanelParts.Panel<OriginalTrainingListPanel>(worker.Root, "Panel_Original_Training", p =>
			{
				p.TrainingPlayerList = new List<OriginalTrainingListItem>();
				for (int i = 0; i < 2; i++)
				{
					p.TrainingPlayerList.Add(PanelParts.Panel<OriginalTrainingListItem>(p, "Item_Training" + i));
				}
			});
			worker.TrainingPlayerListPanel = training.gameObject;
			worker.CandidatesPanel = PanelParts.Panel<OriginalPlayerListPanel>(worker.Root, "Panel_Original_Candidate", p => p.ScrollView = PanelParts.Scroll(p, "ScrollView")).gameObject;
			worker.RecordPanel = PanelParts.Panel<OriginalDebutPlayerListPanel>(worker.Root, "Panel_Original_Record", p => p.ScrollView = PanelParts.Scroll(p, "ScrollView")).gameObject;
		}

		/// <summary>The two recovery dialogs of the OriginalPlayer bundles, as their prefabs hold them (made after the boot's scene changes).</summary>
		static void Bundles(Game game)
		{
			var stamina = new GameObject("Panel_Common_Original_Player_Stamina");
			stamina.AddComponent<UIPanel>();
			stamina.AddComponent<OriginalStaminaTicketDialog>();
			Prefab.Add<Transform>(stamina, "Open");
			game.Server.SetAsset("operation/originalplayer/panel_common_original_player_stamina", AssetBundle.Build(stamina));
			var training = new GameObject("Panel_Common_Original_Player_Training");
			training.AddComponent<UIPanel>();
			training.AddComponent<OriginalTrainingTicketDialog>();
			Prefab.Add<Transform>(training, "Open");
			game.Server.SetAsset("operation/originalplayer/panel_common_original_player_training", AssetBundle.Build(training));
		}

		[Fact]
		public void LoadsTheDevelopmentStateInTheOrderThePanelsNeedIt()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 3, conditions = new List<PreparationCondition>() });
				game.Server.SetAnswer("GetHomeTownInfo", new GetHomeTownInfo.Response { status = 0, population = 12345, life = 40, traffic = 7, economy = 1500, amusement = 0 });
				game.Server.SetAnswer("GetOriginalPlayerDevelopmentInfo", new GetOriginalPlayerDevelopmentInfo.Response
				{
					status = 0, recruitmentTargetPosition = 4, recoverStaminaTicketNum = 1, recoverTrainingCountTicketNum = 2,
					isUpdateDevelopmentInfo = 0, isUpdateCadetInfo = 1, isUpdateRetireInfo = 0,
					developments = new List<OriginalPlayerDevelopmentInfo>
					{
						new OriginalPlayerDevelopmentInfo { developmentId = 31, playerInfo = new OriginalPlayerInfo(), chanceTimeRemaining = 600, recoverStaminaTime = "00:16:40" },
						new OriginalPlayerDevelopmentInfo { developmentId = 32, playerInfo = new OriginalPlayerInfo(), recoverStaminaTime = "00:00:00" },
					},
				});
				game.Server.SetAnswer("GetOriginalPlayerCadets", new GetOriginalPlayerCadets.Response { status = 0, cadets = new List<OriginalPlayerInfo>() });
				game.Server.SetAnswer("GetActiveOriginalPlayers", new GetActiveOriginalPlayers.Response { status = 0, players = new List<DebutedOriginalPlayerInfo>() });
				game.Server.SetAnswer("GetRetireOriginalPlayers", new GetRetireOriginalPlayers.Response { status = 0, players = new List<DebutedOriginalPlayerInfo>() });
				var worker = Session.Open<OriginalSceneWorker>(game, ScenePattern.OriginalPlayer_New, w =>
				{
					// Master data of the asset step: the support centre's level 3 and the misc parameters.
					Setup.Master("supportCenterLevelSpecDic", new Dictionary<int, SupportCenterLevelSpec> { { 3, new SupportCenterLevelSpec { Level = 3, OriginalPlayerTrainingCount = 2 } } });
					var misc = new Dictionary<int, OriginalPlayerMiscParameterSpec>();
					foreach (var m in new[] { new[] { 1, 5 }, new[] { 2, 1 }, new[] { 4, 3 }, new[] { 5, 300 }, new[] { 6, 1 }, new[] { 16, 3 }, new[] { 17, 10 }, new[] { 18, 4 } })
					{
						misc[m[0]] = new OriginalPlayerMiscParameterSpec { Type = m[0], Value = m[1] };
					}
					Setup.Master("originalPlayerMiscParameterSpecDic", misc);
					Bundles(game);
					Scene(w);
				});

				Assert.True(game.Run(() => top.HomeTown.population.text == "12,345", 30));
				var order = game.Server.ReceivedNames().FindAll(n => n != "GetGameDateTime");
				Assert.Equal(new[] { "GetPreparationTeamfacility", "GetHomeTownInfo", "GetOriginalPlayerDevelopmentInfo", "GetOriginalPlayerCadets", "GetActiveOriginalPlayers", "GetRetireOriginalPlayers" }, order.GetRange(order.IndexOf("GetPreparationTeamfacility"), 6));
				Assert.Equal(2L, Convert.ToInt64(game.Server.Received("GetPreparationTeamfacility")[0]["type"]));
				// The recovery dialogs are the bundle's prefabs cloned under the scene's root, hidden.
				Assert.Equal(worker.Root.transform, worker.StaminaRecoverDialog.transform.parent);
				Assert.NotNull(worker.StaminaRecoverDialog.GetComponent<OriginalStaminaTicketDialog>());
				Assert.Equal(0f, worker.TrainigRecoverDialog.GetComponent<UIPanel>().alpha);
				// Training count: misc parameter 1 plus the support centre bonus of the facility's level.
				Assert.Equal(7, Zentenix.Define.Original.OriginalDefines.TrainingDefaultMax);
				// The next single stamina point of slot 1: 1000 s to full recovery modulo 300 s a point.
				double one = worker.GetCountDownTimeSpan(OriginalSceneWorker.TimerType.StaminaOneRecovery_1).TotalSeconds;
				Assert.InRange(one, 90, 100);
				Assert.InRange(worker.GetCountDownTimeSpan(OriginalSceneWorker.TimerType.ChanceTime_1).TotalSeconds, 590, 600);
				Assert.Equal("1,500", top.HomeTown.economy.text);
				Assert.True(side.CandidateUpdateIcon.activeSelf);
				Assert.False(side.TrainingUpdateIcon.activeSelf);
				// Both slots are empty: the master slot waits for a player, the scout slot is locked without platinum.
				Assert.True(training.TrainingPlayerList[0].DispSelect.activeSelf);
				Assert.True(training.TrainingPlayerList[1].DispPlatinum.activeSelf);
				Assert.True(top.StaminaGauges[1].platinaLock.activeSelf);
			}
		}

		/// <summary>
		/// The debut confirmation's decide sends DebutOriginalPlayer; an error answer shows the error dialog and leaves the
		/// confirmation open, without handing the player to the pack-open panel as debuted.
		/// </summary>
		[Fact]
		public void AnErrorAnswerToTheDebutLeavesTheConfirmationOpen()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("DebutOriginalPlayer", new DebutOriginalPlayer.Response { status = 9001 });
				Menu.LogIn(game);
				Setup.Master("originalPlayerMiscParameterSpecDic", new Dictionary<int, OriginalPlayerMiscParameterSpec> { { 37, new OriginalPlayerMiscParameterSpec { Type = 37, Value = 10 } } });
				Prefab.DialogRoot();
				var dialog = PanelParts.Panel<OriginalDebutConfirmationDialog>(new GameObject("UI Root").AddComponent<UIRoot>(), "Panel_Debut_Confirm", d =>
				{
					d.PackOpenPanel = new GameObject("Panel_PackOpen");
					d.PackOpenPanel.SetActive(false);
				});
				// What SetParameter keeps of the debut panel's choice.
				Prefab.Field(dialog, "playerInfo", new OriginalPlayerDevelopmentInfo { playerInfo = new OriginalPlayerInfo { originalPlayerId = 77 } });
				Prefab.Field(dialog, "addParameterList", new List<int> { 1, 2, 3, 4, 5, 6 });
				Prefab.Field(dialog, "addAbilityList", new List<int> { 0, 0, 0, 0 });
				game.Run(() => false, 0.1);

				dialog.DecideButton.SendMessage("OnClick");

				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				game.Run(() => false, 0.3);
				Assert.False(dialog.PackOpenPanel.activeSelf);
				Assert.True(dialog.gameObject.activeSelf);
				Assert.Equal(77L, Convert.ToInt64(game.Server.Received("DebutOriginalPlayer")[0]["originalPlayerId"]));
			}
		}

		/// <summary>
		/// The log panel loads GetRetireOriginalPlayers when the scene starts it: each retired player the server sends
		/// gets a row (the list row prefab with its mini card), and the first one's name and record are shown.
		/// </summary>
		[Fact]
		public void TheLogListsTheRetiredPlayersTheServerSends()
		{
			using (var game = new Game())
			{
				game.Core();
				ApplicationModel.Instance.teamInfo = new TeamInfo { fanTeamId = 1 };
				ApplicationModel.Instance.userInfo = new UserInfo();
				// Master data of the asset step the mini card reads: no image and no comments for the player.
				Setup.Master("originalPlayerImageSpecDic", new Dictionary<int, OriginalPlayerImageSpec>());
				Setup.Master("originalPlayerGrowthTypeCommentSpecDic", new Dictionary<int, GrowthTypeCommentSpec>());
				Setup.Master("originalPlayerGiftCommentSpecDic", new Dictionary<int, GiftCommentSpec>());
				TutorialJob.Logos();
				var retired = new OriginalPlayerInfo { familyName = "Sato", firstName = "Ken", mainPosition = 4, pitchesVarieties = new List<int>(new int[10]) };
				game.Server.SetAnswer("GetRetireOriginalPlayers", new GetRetireOriginalPlayers.Response
				{
					status = 0,
					players = new List<DebutedOriginalPlayerInfo> { new DebutedOriginalPlayerInfo { playerInfo = retired, record = new OriginalPlayerRecord { game = 120, homerun = 31 } } },
				});
				// The list row as its prefab holds it: the drawer, its mini card and the three opening tweens.
				var row = new GameObject("OldPlayerList");
				var drawer = row.AddComponent<OldPlayerListDrawer>();
				drawer.ui = new OldPlayerListDrawer.UIElements { minicard = Prefab.Add<MiniCardDrawer>(row, "MiniCard") };
				Prefab.Widgets(drawer.ui.minicard, "Widgets");
				Serialized.Group(drawer, drawer.ui);
				for (int i = 0; i < 3; i++) row.AddComponent<TweenPosition>();
				var log = PanelParts.Panel<PanelOriginalPlayerLog>(new GameObject("UI Root").AddComponent<UIRoot>(), "Panel_Original_Player_Log", p =>
				{
					p.listHolder = PanelParts.Scroll(p, "ScrollView").gameObject;
					p.playerListPrefab = row;
					p.itemHolder = new GameObject("ItemHolder").AddComponent<OriginalPlayerItemHolder>();
				});

				log.StartCoroutine(log.Initialize());

				Assert.True(game.Run(() => log.ui.labelName.text == "Sato Ken"));
				Assert.Equal(1, log.listHolder.transform.childCount);
				Assert.Equal("31", log.uiFielder.labelHR.text);
			}
		}
	}

	public class FacilityLevelUpJob
	{
		static int levelUps, cancels;
		static CueWatch<LevelUpCue> log;

		/// <summary>
		/// A facility of the town tapped in HomeTown_UI: LevelUp_New is added with the facility's building id and the
		/// cancel and level-up actions, and the scene's worker starts. The building specs are master data.
		/// </summary>
		static LevelUpSceneWorker Open(Game game)
		{
			levelUps = cancels = 0;
			return Session.Open<LevelUpSceneWorker>(game, ScenePattern.LevelUp_New, w =>
			{
				var support3 = new BaseballBuildingSpec { BuildingId = 203, Type = 2, Level = 3, BuildTime = 3600 };
				var support4 = new BaseballBuildingSpec { BuildingId = 204, Type = 2, Level = 4, BuildTime = 5400 };
				Setup.Master("baseballBuildingSpecDictionary", new Dictionary<int, BaseballBuildingSpec> { { 203, support3 }, { 204, support4 } });
				var table = new MultipleDictionary<int, int, BaseballBuildingSpec>();
				table[2, 3] = support3;
				table[2, 4] = support4;
				Setup.Master("baseballBuildingSpecLevelTable", table);
				log = Harness.Listen<LevelUpCue>(Cue.Stream.LevelUp);
			}, null, 203, (Action)(() => cancels++), (Action)(() => levelUps++));
		}

		[Fact]
		public void LoadsTheConditionsOfTheNextLevelAndRunsTheLevelUpOnTheEnd()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 3, conditions = new List<PreparationCondition>
				{
					new PreparationCondition { conditionId = "mp_500", isComplete = 1 },
					new PreparationCondition { conditionId = "population_2000", isComplete = 0 },
				} });
				var worker = Open(game);

				Assert.True(game.Run(() => log.First((int)LevelUpCue.Id.FirstUpdate) != null));
				Assert.Equal(2L, Convert.ToInt64(game.Server.Received("GetPreparationTeamfacility")[0]["type"]));
				var info = (LevelUpInfo)log.First((int)LevelUpCue.Id.FirstUpdate).parameter;
				Assert.Equal(203, info.param.facilityId);
				Assert.Equal(3, info.param.level);
				// The time shown is the build time of the next level (4), not of the current one.
				Assert.Equal(5400, info.param.time);
				Assert.Equal(new[] { "mp_500", "population_2000" }, info.conditions.ConvertAll(c => c.conditionId));

				// The main panel's "level up" ends the scene with true: the caller's level-up action runs, not the cancel.
				MonoBehaviourSingleton<CueManager>.Instance.Post(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.LevelUpEnd).With(true));
				Assert.True(game.Run(() => levelUps == 1 && worker == null));
				Assert.Equal(0, cancels);
				Assert.True(game.Run(() => game.Server.Received("UpdateUserStatus").Count > 0));
			}
		}

		/// <summary>
		/// Finishing a condition (FinishPreparationTeamfacility): the item panel closes either way; only an answer
		/// without an error status moves the top bar's MP from the owner's amount to the server's.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData((int)Zentenix.Define.ErrorCode.StatusCode.EBuildMpLack)]
		public void FinishingAConditionUpdatesTheMpOnlyWhenTheServerAcceptsIt(int status)
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 3, conditions = new List<PreparationCondition>
				{
					new PreparationCondition { conditionId = "mp_500", isComplete = 0 },
				} });
				Open(game);
				Prefab.DialogRoot();
				var town = Harness.Listen<HomeTownUICue>(Cue.Stream.HomeTownUI);
				var bar = Harness.Listen<TopBarCue>(Cue.Stream.TopBar);
				Assert.True(game.Run(() => log.First((int)LevelUpCue.Id.FirstUpdate) != null));
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp = 1000;
				game.Server.SetAnswer("FinishPreparationTeamfacility", status == 0
					? new FinishPreparationTeamfacility.Response { status = 0, pointInfo = new PointInfo { mp = 500 } }
					: new FinishPreparationTeamfacility.Response { status = status });

				MonoBehaviourSingleton<CueManager>.Instance.Post(new LevelUpCue(Cue.Category.UI, LevelUpCue.Id.LevelUpItemStart).With("mp_500"));

				Assert.True(game.Run(() => log.First((int)LevelUpCue.Id.LevelUpItemPanelClose) != null));
				var sent = game.Server.Received("FinishPreparationTeamfacility")[0];
				Assert.Equal("mp_500", sent["condition"]);
				Assert.Equal(0L, Convert.ToInt64(sent["type"]));
				if (status == 0)
				{
					var send = (HomeTownUITopBarPanel.SendUpdatePoint)town.First((int)HomeTownUICue.Id.FixUITopBarPoint).parameter;
					Assert.Equal(new[] { 1000, 500 }, new[] { send.pointStart, send.pointEnd });
					Assert.Equal(500, ((PointInfo)bar.First((int)TopBarCue.Id.UpdatePoint).parameter).mp);
				}
				else
				{
					Assert.True(game.Run(() => Prefab.OpenDialog() != null));
					Assert.Null(town.First((int)HomeTownUICue.Id.FixUITopBarPoint));
					Assert.Null(bar.First((int)TopBarCue.Id.UpdatePoint));
				}
			}
		}
	}
}
