// Tests of skills (creating a skill, and the slot rule the equip path rests on) and
// the advice chart opened from a score board, each through its own worker, panels or window, service and handler. The
// scenes' prefabs are not in the tree, so each test makes the objects the path touches, as the prefab would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	static class Serialized
	{
		/// <summary>
		/// The prefab's serialized widgets of a panel: every unset field of an engine/NGUI kind (UIButtonCustom, the
		/// project's NGUI button, included), directly or in a [Serializable] group, gets a plain object of that kind under
		/// the panel; a list of them gets eight.
		/// </summary>
		public static void Widgets(Component panel)
		{
			Fill(panel, panel, panel.GetType());
		}

		static void Fill(Component panel, object owner, Type type)
		{
			const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			for (; type != null && type.Assembly == typeof(ApplicationModel).Assembly; type = type.BaseType)
			{
				foreach (var f in type.GetFields(Fields | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.GetValue(owner) != null && !(f.GetValue(owner) is System.Collections.IList && ((System.Collections.IList)f.GetValue(owner)).Count == 0)) continue;
					if (Widget(f.FieldType))
					{
						f.SetValue(owner, Make(panel, f.Name, f.FieldType));
					}
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && Widget(f.FieldType.GetGenericArguments()[0]))
					{
						var list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
						for (int i = 0; i < 8; i++) list.Add(Make(panel, f.Name + i, f.FieldType.GetGenericArguments()[0]));
						f.SetValue(owner, list);
					}
					else if (f.FieldType.IsClass && f.FieldType.IsSerializable && f.FieldType.Assembly == typeof(ApplicationModel).Assembly
						&& f.FieldType.GetConstructor(Type.EmptyTypes) != null && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
					{
						var group = Activator.CreateInstance(f.FieldType);
						f.SetValue(owner, group);
						Fill(panel, group, f.FieldType);
					}
				}
			}
		}

		/// <summary>A [Serializable] group of widgets held in a list of the panel, filled as Widgets fills the panel's own.</summary>
		public static T Group<T>(Component panel, T group)
		{
			Fill(panel, group, typeof(T));
			return group;
		}

		static bool Widget(Type t)
		{
			return t == typeof(GameObject) || t == typeof(UIButtonCustom) || t == typeof(UIScrollViewCustom)
				|| (typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(ApplicationModel).Assembly && !t.IsAbstract);
		}

		static object Make(Component panel, string name, Type t)
		{
			var go = new GameObject(name);
			go.transform.parent = panel.transform;
			return t == typeof(GameObject) ? (object)go : go.AddComponent(t);
		}
	}

	public class SkillJob
	{
		const int Skill = 501, Material = 601, OtherSkill = 502, OtherMaterial = 602;

		/// <summary>Master data of the asset step: the skill, its recipe (three of material 601, one of the second item, skill 502 unless said, 1500 YP), the centre's level 2 (35 % off) and the items.</summary>
		static void Master(int second = OtherSkill)
		{
			var skills = new List<SkillInfoSpec>
			{
				new SkillInfoSpec { SkillId = Skill, Name = "Power hitter", Category = 1, Level = 2 },
				new SkillInfoSpec { SkillId = OtherSkill, Name = "Contact", Category = 1, Level = 1 },
			};
			Setup.Master("skillInfoSpec", skills);
			Setup.Master("skillInfoSpecDic", new Dictionary<int, SkillInfoSpec> { { Skill, skills[0] }, { OtherSkill, skills[1] } });
			var recipe = new SkillSyntheticFormulaSpec { FormulaId = 77, ItemId = Skill, Material1Id = Material, Material1Num = 3, Material2Id = second, Material2Num = 1, Yp = 1500 };
			Setup.Master("skillSyntheticFormulaSpec", new List<SkillSyntheticFormulaSpec> { recipe });
			Setup.Master("skillSyntheticFormulaSpecDic", new Dictionary<int, SkillSyntheticFormulaSpec> { { Skill, recipe } });
			var centre = new SkillInstitutionSpec { Level = 2, CreatableSkillLevel = 3, DiscountRate = 35 };
			Setup.Master("skillInstitutionSpec", new List<SkillInstitutionSpec> { centre });
			Setup.Master("skillInstitutionSpecDic", new Dictionary<int, SkillInstitutionSpec> { { 2, centre } });
			var material = new SkillMaterialLevelSpec { SkillMaterialId = Material, Category = 1, Level = 1 };
			var otherMaterial = new SkillMaterialLevelSpec { SkillMaterialId = OtherMaterial, Category = 1, Level = 1 };
			Setup.Master("skillMaterialLevelSpec", new List<SkillMaterialLevelSpec> { material, otherMaterial });
			Setup.Master("skillMaterialLevelSpecDic", new Dictionary<int, SkillMaterialLevelSpec> { { Material, material }, { OtherMaterial, otherMaterial } });
			var items = new Dictionary<int, ItemSpec>();
			foreach (int id in new[] { Skill, OtherSkill, Material, OtherMaterial }) items[id] = new ItemSpec { Id = id, Name = "item" + id, ImageName = "icon" + id };
			Setup.Master("itemSpecDic", items);
			Setup.Master("skillLevelIconNameSpecDic", new Dictionary<int, SkillLevelIconNameSpec> { { 1, new SkillLevelIconNameSpec { Level = 1, IconName = "lv1" } }, { 2, new SkillLevelIconNameSpec { Level = 2, IconName = "lv2" } } });
			Setup.Master("firstSecretaryDescriptionSpecDic", new Dictionary<int, FirstSecretaryDescriptionSpec>());
		}

		/// <summary>
		/// The Skill scene's root as its prefab holds it: the worker with its side (and centre), setting, recipe list
		/// and recipe detail panels (a material row with its exchange button), and the UI root with the material exchange
		/// window and its effect; the hometown under it holds the facility images.
		/// </summary>
		static SkillSceneWorker Scene(out SkillSynthesisDetailPanel detail)
		{
			var go = new GameObject("SkillSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<SkillSceneWorker>();
			worker.Root = Prefab.Add<UIRoot>(go, "UI Root : Skill");
			Menu.Window(worker.Root.gameObject, "Panel_Set_CahngeMaterial", "Panel_ChangeMaterial");
			for (int i = 1; i <= 5; i++)
			{
				foreach (string widget in new[] { "Button_Minus", "Button_Plus", "Label_Num_NumChangeMaterials", "Set_Materials/Label_NumMaterials1", "Set_Materials/Label_NumMaterials2", "Set_OwnMaterial/Label_OwnMaterials", "Set_YP/Label_NumYP" })
				{
					Setup.Ui(worker.Root.gameObject, "Panel_Set_CahngeMaterial/Panel_ChangeMaterial/Set_Material" + i + "/" + widget);
				}
			}
			foreach (string widget in new[] { "Panel_Set_CahngeMaterial/Panel_ChangeMaterial/Set_Button/Button_OK", "Panel_Set_Event_Material_Get/Control/Button_Effect", "Panel_Set_Event_Material_Get/Control/Button_Get" })
			{
				Setup.Ui(worker.Root.gameObject, widget);
			}
			var side = Prefab.Add<SkillSidePanel>(go, "Panel_Side");
			side.CenterPanel = Prefab.Add<SkillCenterDetailPanel>(go, "Panel_Center");
			side.CenterPanel.ScrollView = Prefab.Add<UIScrollView>(side.CenterPanel.gameObject, "Scroll View");
			side.CenterPanel.ScrollView.gameObject.AddComponent<UIGrid>();
			Prefab.Field(worker, "sidePanel", side);
			var setting = worker.settingPanel = Prefab.Add<SkillSettingPanel>(go, "Panel_Setting");
			setting.PlayerListPanel = Prefab.Add<SelectPlayerListPanel>(setting.gameObject, "PlayerList");
			setting.SkillListPanel = Prefab.Add<SkillSelectListPanel>(setting.gameObject, "SkillList");
			var list = worker.synthesisPanel = Prefab.Add<SkillSynthesisListPanel>(go, "Skill_Synthesis");
			Setup.Ui(list.gameObject, "Tab_Lv/Tab_Lv6").AddComponent<UIButtonCustom>();
			detail = Prefab.Add<SkillSynthesisDetailPanel>(go, "Panel_Detail");
			detail.SynthesisListPanel = list;
			detail.SettingPanel = setting;
			detail.MaterialList = new List<SkillSynthesisDetailPanel.MaterialParamGroup>();
			for (int i = 0; i < 4; i++) detail.MaterialList.Add(Serialized.Group(detail, new SkillSynthesisDetailPanel.MaterialParamGroup()));
			Setup.Ui(detail.MaterialList[0].parentObj, "Button_Change");
			foreach (Component panel in new Component[] { worker, side, side.CenterPanel, setting, setting.SkillListPanel, list, detail })
			{
				Serialized.Widgets(panel);
			}
			foreach (var slot in setting.SkillListPanel.SlotButtons) slot.AddComponent<UIButtonCustom>();
			foreach (var tab in setting.SkillListPanel.TabButtons) tab.AddComponent<UIButtonCustom>();
			var facilities = new GameObject("FacilityPrefabManager");
			facilities.SetActive(false);
			var prefabs = facilities.AddComponent<FacilityPrefabManager>();
			prefabs.Prefabs = new List<GameObject>();
			prefabs.Specs = new List<FacilityPrefabManager.Spec>();
			facilities.SetActive(true);
			go.SetActive(true);
			return worker;
		}

		/// <summary>
		/// The Skill scene opened as the user has it (5000 YP): the server answers the centre's level, the owned skills and
		/// materials and the exchange list, and the worker has built the recipes.
		/// </summary>
		static SkillSceneWorker Open(Game game, List<SkillExchangeInfo> exchanges, out SkillSynthesisDetailPanel detail, params ItemInfo[] owned)
		{
			// The owner's YP, as the login's pointInfo holds it.
			MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap = 5000;
			game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 2, conditions = new List<PreparationCondition>() });
			// One answer serves both lists (skills: type 1, materials: type 2): the worker tells them apart by the specs.
			game.Server.SetAnswer("GetItemInfo", new GetItemInfo.Response { status = 0, syntheticSkillList = new List<int> { Skill }, itemInfoList = new List<ItemInfo>(owned) });
			game.Server.SetAnswer("GetSkillExchangeInfoList", new GetSkillExchangeInfoList.Response { status = 0, exchangeInfoList = exchanges });
			game.Server.SetAnswer("GetMiniFieldPlayersList", new GetMiniFieldPlayersList.Response { status = 0, fieldPlayers = new List<MiniPlayerInfo>() });
			game.Server.SetAnswer("GetMiniPitchersList", new GetMiniPitchersList.Response { status = 0, pitchers = new List<MiniPlayerInfo>() });
			SceneManager.AddScene(ScenePattern.Skill);
			game.Run(() => false, 0.2);
			var worker = Scene(out detail);
			Assert.True(game.Run(() => worker.GetSkilSynthesisDataList() != null && worker.GetBatterList() != null));
			return worker;
		}

		/// <summary>
		/// The Skill scene: SkillSceneWorker asks the skill centre's level (GetPreparationTeamfacility), the owned skills and
		/// materials (GetItemInfo) and the exchange list, and builds the creatable skills' recipes from the master data,
		/// the cost less the centre's discount (1500 YP at 35 % is 975, the exact product truncated). The recipe's detail panel then creates the skill
		/// (CreateSkill with the recipe's formula): on a good answer the owned count goes up by one and the materials used
		/// are taken off, in the recipe, the panel and the worker's skill list.
		/// </summary>
		[Fact]
		public void CreatingASkillSpendsTheRecipesMaterialsAtTheCentresDiscount()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Master();
				game.Server.SetAnswer("CreateSkill", new CreateSkill.Response { status = 0, pointInfo = new PointInfo { ap = 4025 } });
				SkillSynthesisDetailPanel detail;
				var worker = Open(game, new List<SkillExchangeInfo>(), out detail, new ItemInfo { mid = Skill, num = 1 }, new ItemInfo { mid = OtherSkill, num = 2 }, new ItemInfo { mid = Material, num = 7 });
				var created = worker.GetSkilSynthesisDataList().Find(r => r.skillData.id == Skill);
				Assert.Equal(975, created.costYp);
				Assert.Equal(new[] { 7, 2 }, created.materials.ConvertAll(m => m.count).ToArray());
				Assert.False(created.isLessCost);

				// A tap on the recipe in the list shows it in the detail panel; its decide button creates the skill.
				detail.SetSynthesisParameter(created);
				Assert.StartsWith("975", detail.NeedYp.text);
				detail.DecideButton.SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("CreateSkill").Count == 1 && created.skillData.count == 2 && detail.DecideButton.isEnabled));
				Assert.Equal(77, Convert.ToInt32(game.Server.Received("CreateSkill")[0]["formulaId"]));
				Assert.Equal(new[] { 4, 1 }, created.materials.ConvertAll(m => m.count).ToArray());
				Assert.Equal("4", detail.MaterialList[0].beforeNum.text);
				Assert.Equal(2, worker.GetBatterSkillList().Find(s => s.id == Skill).count);
				Assert.Equal(1, worker.GetBatterSkillList().Find(s => s.id == OtherSkill).count);
			}
		}

		/// <summary>
		/// A batter recipe short of a fielder material (one of three 601) shows its exchange button; the exchange window
		/// it opens lists the server's fielder exchange (two 602 for one 601, 100 YP), and the plus and OK buttons send
		/// ExchangeSkillMaterial with that exchange; the answer adds the 601 and takes the 602 off in the recipe.
		/// </summary>
		[Fact]
		public void ABatterRecipesExchangeWindowListsTheFielderMaterialsAndExchangesThem()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Master(OtherMaterial);
				game.Server.SetAnswer("ExchangeSkillMaterial", new ExchangeSkillMaterial.Response { status = 0, pointInfo = new PointInfo { ap = 4900 } });
				var exchange = new SkillExchangeInfo { exchangeId = 9, category = 1, itemId = Material, materialId = OtherMaterial, materialNum = 2, itemNum = 1, yp = 100 };
				SkillSynthesisDetailPanel detail;
				var worker = Open(game, new List<SkillExchangeInfo> { exchange }, out detail, new ItemInfo { mid = Material, num = 1 }, new ItemInfo { mid = OtherMaterial, num = 5 });
				var recipe = worker.GetSkilSynthesisDataList().Find(r => r.skillData.id == Skill);
				detail.SetSynthesisParameter(recipe);

				Assert.True(detail.MaterialList[0].exchangeButton.gameObject.activeSelf);
				detail.MaterialList[0].exchangeButton.SendMessage("OnClick");
				game.Run(() => false, 0.3);
				const string Row = "Panel_Set_CahngeMaterial/Panel_ChangeMaterial/Set_Material1";
				Assert.True(Setup.Ui(worker.Root.gameObject, Row).activeSelf);
				Assert.False(Setup.Ui(worker.Root.gameObject, Row.Replace('1', '2')).activeSelf);
				Setup.Ui(worker.Root.gameObject, Row + "/Button_Plus").SendMessage("OnClick");
				Setup.Ui(worker.Root.gameObject, "Panel_Set_CahngeMaterial/Panel_ChangeMaterial/Set_Button/Button_OK").SendMessage("OnClick");

				Assert.True(game.Run(() => recipe.materials[0].count == 2));
				var sent = (System.Collections.IDictionary)((System.Collections.IList)game.Server.Received("ExchangeSkillMaterial")[0]["exchangeInfoList"])[0];
				Assert.Equal(9, Harness.Field(sent, "exchangeId"));
				Assert.Equal(1, Harness.Field(sent, "itemNum"));
				Assert.Equal(3, recipe.materials[1].count);
			}
		}

		/// <summary>
		/// The owned skills are answered but the owned materials (the second GetItemInfo) get an error status: the error
		/// is shown and the recipes are still built, the materials counted as none owned, and the scene goes on.
		/// </summary>
		[Fact]
		public void AnErrorForTheMaterialListStillBuildsTheRecipes()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Master();
				Prefab.DialogRoot();
				MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap = 5000;
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 2, conditions = new List<PreparationCondition>() });
				game.Server.SetAnswer("GetItemInfo", new GetItemInfo.Response { status = 0, syntheticSkillList = new List<int> { Skill }, itemInfoList = new List<ItemInfo> { new ItemInfo { mid = OtherSkill, num = 2 } } });
				game.Server.SetAnswer("GetSkillExchangeInfoList", new GetSkillExchangeInfoList.Response { status = 0, exchangeInfoList = new List<SkillExchangeInfo>() });
				game.Server.SetAnswer("GetMiniFieldPlayersList", new GetMiniFieldPlayersList.Response { status = 0, fieldPlayers = new List<MiniPlayerInfo>() });
				game.Server.SetAnswer("GetMiniPitchersList", new GetMiniPitchersList.Response { status = 0, pitchers = new List<MiniPlayerInfo>() });
				SceneManager.AddScene(ScenePattern.Skill);
				game.Run(() => false, 0.2);
				SkillSynthesisDetailPanel detail;
				var worker = Scene(out detail);
				// The skill list (type 1) is asked first; once its answer is in, the material list (type 2) is answered with an error.
				Assert.True(game.Run(() => typeof(SkillSceneWorker).GetField("dicSkillInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(worker) != null));
				game.Server.SetAnswer("GetItemInfo", new GetItemInfo.Response { status = 1505 });

				Assert.True(game.Run(() => worker.GetSkilSynthesisDataList() != null && worker.GetBatterList() != null));
				Assert.Equal(2L, Harness.Field(game.Server.Received("GetItemInfo")[1], "type"));
				Assert.NotNull(Prefab.OpenDialog());
				var recipe = worker.GetSkilSynthesisDataList().Find(r => r.skillData.id == Skill);
				Assert.Equal(new[] { 0, 2 }, recipe.materials.ConvertAll(m => m.count).ToArray());
				Assert.True(recipe.isLessCost);
			}
		}
	}

	public class SkillSlotRule
	{
		static SkillSlotUtility.SkillItem Slot(int i)
		{
			var slot = new GameObject("Setting_" + (i + 1));
			return new SkillSlotUtility.SkillItem
			{
				LockObj = Prefab.Add<UISprite>(slot, "Lock").gameObject,
				EmptyObj = Prefab.Add<UISprite>(slot, "Empty").gameObject,
				SkillIcon = Prefab.Add<UISprite>(slot, "Icon"),
				LevelIcon = Prefab.Add<UISprite>(slot, "Level"),
			};
		}

		/// <summary>
		/// The slots of a player's skills (SkillSlotUtility, as the big card and the skill lists show them): the rarity
		/// opens that many of the four normal slots, the rest are locked; each extension slot follows the server's
		/// entry (a NORMAL one is hidden, an open one is empty, a closed one locked); the player's skills fill the slots
		/// by position, an unknown id leaving its slot as it is.
		/// </summary>
		[Fact]
		public void RarityAndExtensionEntriesOpenTheSlotsAndSkillsFillThemByPosition()
		{
			using (var game = new Game())
			{
				game.Core();
				Setup.Master("skillRaritySlotNumSpecDic", new Dictionary<int, SkillRaritySlotNumSpec> { { 4, new SkillRaritySlotNumSpec { Rarity = 4, OpenNum = 2 } } });
				var skill = new SkillInfoSpec { SkillId = 501, Category = 1, Level = 2 };
				var other = new SkillInfoSpec { SkillId = 502, Category = 1, Level = 1 };
				Setup.Master("skillInfoSpecDic", new Dictionary<int, SkillInfoSpec> { { 501, skill }, { 502, other } });
				Setup.Master("itemSpecDic", new Dictionary<int, ItemSpec> { { 501, new ItemSpec { Id = 501, ImageName = "icon501" } }, { 502, new ItemSpec { Id = 502, ImageName = "icon502" } } });
				Setup.Master("skillLevelIconNameSpecDic", new Dictionary<int, SkillLevelIconNameSpec> { { 1, new SkillLevelIconNameSpec { Level = 1, IconName = "lv1" } }, { 2, new SkillLevelIconNameSpec { Level = 2, IconName = "lv2" } } });
				var player = new PlayerInfo
				{
					rare = 4, skillList = new List<int> { 501, 0, 999, 0, 0, 0, 0, 502 },
					extendSkillList = new List<SkillSlot>
					{
						new SkillSlot { slotNo = 5, condition = (int)Zentenix.Define.SkillSlotType.Type.NORMAL },
						new SkillSlot { slotNo = 6, condition = (int)Zentenix.Define.SkillSlotType.Type.TICKET, openSlot = 1 },
						new SkillSlot { slotNo = 7, condition = (int)Zentenix.Define.SkillSlotType.Type.STUDY_ABROAD, openSlot = 0 },
						new SkillSlot { slotNo = 8, condition = (int)Zentenix.Define.SkillSlotType.Type.TICKET, openSlot = 1 },
					},
				};
				var slots = new List<SkillSlotUtility.SkillItem>();
				for (int i = 0; i < 8; i++) slots.Add(Slot(i));

				var skills = SkillSlotUtility.GetSkillDataProperty(new PlayerInfoExtends(player));
				SkillSlotUtility.SetSkillSlotInfo(player, skills, slots);

				Assert.Equal(8, skills.Count);
				// shown by slot: 0 skill 501, 1 open, 2 unknown id in a closed slot, 3 closed, 4 NORMAL (hidden), 5 open, 6 closed, 7 skill 502
				Assert.Equal(new[] { false, true, false, false, false, true, false, false }, slots.ConvertAll(s => s.EmptyObj.activeInHierarchy).ToArray());
				Assert.Equal(new[] { false, false, true, true, false, false, true, false }, slots.ConvertAll(s => s.LockObj.activeInHierarchy).ToArray());
				Assert.Equal(new[] { true, false, false, false, false, false, false, true }, slots.ConvertAll(s => s.SkillIcon.gameObject.activeInHierarchy).ToArray());
				Assert.False(slots[4].LockObj.transform.parent.gameObject.activeSelf);
				Assert.True(slots[5].LockObj.transform.parent.gameObject.activeSelf);
				Assert.Equal("icon501", slots[0].SkillIcon.spriteName);
				Assert.Equal("lv2", slots[0].LevelIcon.spriteName);
				Assert.Equal("icon502", slots[7].SkillIcon.spriteName);
				Assert.Equal("lv1", slots[7].LevelIcon.spriteName);
			}
		}
	}

	public class AdviceJob
	{
		static AnalysisInfo Points(int own, int opponent)
		{
			return new AnalysisInfo { ownTeamPoint = own, opponentTeamPoint = opponent };
		}

		/// <summary>
		/// The score board's advice button adds the Advice scene; its worker clones "ui_root_advice" from the advice
		/// bundle, asks GetTeamPotentialCompareAnalysis for the board's game and opens the window, whose two radar
		/// charts draw each own-team point normalised between the graph bounds of its category (clamped to 0.05..1).
		/// </summary>
		[Fact]
		public void TheAdviceButtonDrawsTheTeamsPointsOnTheCharts()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				// Master data of the asset step: graph bounds by category (SecretaryAdviceGraphMinmax.Type, fielder even,
				// pitcher odd): min 100, range 100 * (type + 1); and the overall advice lines.
				var bounds = new List<SecretaryAdviceGraphMinmaxSpec>();
				for (int type = 0; type < 12; type++)
				{
					bounds.Add(new SecretaryAdviceGraphMinmaxSpec { Type = type, MinValue = 100, MaxValue = 100 + 100 * (type + 1) });
				}
				Setup.Master("secretaryAdviceGraphMinmaxSpec", bounds);
				Setup.Master("secretaryAdviceTotalSpec", new List<SecretaryAdviceTotalSpec> { new SecretaryAdviceTotalSpec { Result = 0, DiffLowerLimit = 0, SerifId = 1 } });

				// The advice bundle's scene prefab: the window with its close button and the two charts.
				var prefab = new GameObject("ui_root_advice");
				prefab.SetActive(false);
				prefab.AddComponent<UIRoot>();
				const string Panel = "Panel_Set_Advice/Panel_Advice/";
				Setup.Ui(prefab, Panel + "BG/Button_Close");
				var material = new Material((Shader)null) { color = new Color(1f, 1f, 1f, 0f) };
				foreach (string chart in new[] { "Graph_Fielder", "Graph_Pitcher" })
				{
					var graph = Setup.Ui(prefab, Panel + "Analysis /" + chart);
					graph.AddComponent<MeshFilter>();
					graph.AddComponent<MeshRenderer>().sharedMaterial = material;
					Setup.Ui(graph, "Graph_BG").AddComponent<UISprite>();
					for (int i = 1; i <= 6; i++) Setup.Ui(graph, "Button_" + i);
				}
				game.Server.SetAsset("operation/advice/ui_root_advice", AssetBundle.Build(prefab));
				game.Server.SetAnswer("GetTeamPotentialCompareAnalysis", new GetTeamPotentialCompareAnalysis.Response
				{
					status = 0, ownTeamScore = 5, opponentTeamScore = 3,
					fielderTotal = Points(120, 150), fielderTeamColor = Points(380, 100), battingLinkage = Points(280, 100),
					fielderCondition = Points(820, 100), fielderGrowth = Points(650, 100), fielderSkill = Points(700, 100),
					pitcherTotal = Points(150, 150), pitcherTeamColor = Points(500, 100), batteryFit = Points(400, 100),
					pitcherCondition = Points(90, 100), pitcherGrowth = Points(700, 100), pitcherSkill = Points(160, 100),
				});

				// A score board of game 9001 (SetScoreBoard keeps the game opened last) with its advice button.
				ScoreBoardWorker.OpenGameId = 9001;
				var board = new GameObject("ScoreBoard");
				board.SetActive(false);
				board.AddComponent<ScoreBoardWorker>();
				var values = Setup.Ui(board, "ScoreBoardValues").AddComponent<ScoreBoardValues>();
				var adviceButton = Setup.Ui(values.gameObject, "Button_Advice").GetComponent<UIButton>();
				board.SetActive(true);
				adviceButton.SendMessage("OnClick");
				game.Run(() => false, 0.2);
				var worker = new GameObject("AdviceSceneWorker").AddComponent<AdviceSceneWorker>();

				Assert.True(game.Run(() => material.color.a >= 1f && GameObject.Find("Graph_Pitcher") != null));
				Assert.Equal(9001L, Convert.ToInt64(game.Server.Received("GetTeamPotentialCompareAnalysis")[0]["gameId"]));
				// Fielder: total, team colour, batting linkage, condition, growth, skill; pitcher: total, team colour,
				// battery fit, condition, growth, skill.
				AssertChart(GameObject.Find("Graph_Fielder"), 0.2f, 0.4f, 0.6f, 0.8f, 0.5f, 1f);
				AssertChart(GameObject.Find("Graph_Pitcher"), 0.25f, 0.5f, 0.75f, 0.05f, 0.5f, 0.1f);
			}
		}

		/// <summary>The own team's polygon: a centre and one vertex an axis at the normalised point times the chart size (75).</summary>
		static void AssertChart(GameObject graph, params float[] points)
		{
			Vector3[] vertices = graph.GetComponent<MeshFilter>().sharedMesh.vertices;
			Assert.Equal(6 * 4 + 7, vertices.Length);
			Vector3 centre = vertices[24];
			for (int i = 0; i < points.Length; i++)
			{
				Vector3 axis = vertices[25 + i] - centre;
				Assert.True(Math.Abs(axis.magnitude - points[i] * 75f) < 0.01f, "axis " + i + ": " + axis.magnitude + " for " + points[i] * 75f);
			}
		}
	}
}
