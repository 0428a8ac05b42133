// Tests of the tutorial through its own scene worker, resumed at its name entry step: the owner
// and team names the user enters sent by RegisterBasicInfo, applied to the user, and the tutorial carried on to its end;
// then the name checks that step rests on (a blank name the panel refuses, a name the server refuses).
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;

namespace Zentenix.Tests.Jobs
{
	public class TutorialJob
	{
		// A secretary line set of the serif table (one line).
		const int SerifId = 110001;

		/// <summary>
		/// The "Secretary" prefab and its atlas, as the secretary bundle holds them (SecretaryPanel.CoCreate loads both).
		/// </summary>
		internal static void ServeSecretary(Game game, GameObject assets)
		{
			var prefab = new GameObject("Secretary");
			prefab.transform.parent = assets.transform;
			var panel = prefab.AddComponent<SecretaryPanel>();
			panel.Buttons = new SecretaryPanel.ButtonGroup { NextText = Prefab.Add<UIButton>(prefab, "Button_Next"), NextAll = Prefab.Add<UIButton>(prefab, "Button_NextAll") };
			panel.MessageLabel = Prefab.Add<UILabel>(prefab, "Label_Message");
			// The message box holds three rows of 26 full-width characters.
			panel.MessageLabel.width = 26 * 16;
			panel.MessageLabel.height = 3 * 16;
			panel.SecretarySprite = Prefab.Add<UISprite>(prefab, "Secretary");
			panel.SecretarySpriteChangeAfter = Prefab.Add<UISprite>(prefab, "Secretary_After");
			panel.Panel = prefab.AddComponent<UIPanel>();
			panel.CatcherPanel = Prefab.Add<UIPanel>(prefab, "Catcher");
			panel.Catcher = panel.CatcherPanel.gameObject.AddComponent<NGUIFallThroughCatcher>();
			Prefab.Field(panel, "secretaryAtlasName", new[] { "secretary_0", "secretary_1", "secretary_2", "secretary_3", "secretary_4" });
			var atlas = new GameObject("UIAtlas_Secretary_1");
			atlas.transform.parent = assets.transform;
			atlas.AddComponent<UIAtlas>();
			game.Server.SetAsset("operation/secretary/secretary", AssetBundle.Build(prefab));
			game.Server.SetAsset("operation/secretary/uiatlas_secretary_1", AssetBundle.Build(atlas));
		}

		/// <summary>The scene's team logo drawer with its material holder; the logo specs are master data (none here).</summary>
		internal static void Logos()
		{
			var logos = new GameObject("TeamLogoManager").AddComponent<TeamLogoManager>();
			logos.MaterialHolder = new GameObject("MaterialHolder");
			logos.MaterialHolder.AddComponent<MeshRenderer>();
			Setup.Master("teamLogoSpecDic", new Dictionary<int, TeamLogoSpec>());
		}

		/// <summary>
		/// Top adds the Tutorial scene while the user IsTutorial; the test makes its root with the worker, the main panel,
		/// the input guard and the name entry panel prefab. The scenario (master data) resumes at check point 7, the name
		/// entry (image 7) with a secretary line, followed by step 8. The fan club chosen at the step before is Nippon-Ham
		/// (as RegisterFanBallClub stored it: its team number), whose hometown is Hokkaido.
		/// </summary>
		static TutorialSceneWorker Open(Game game)
		{
			// Prefabs and bundle assets are held under an inactive object, as assets are not in the scene.
			var assets = new GameObject("Assets");
			assets.SetActive(false);
			ServeSecretary(game, assets);
			Logos();
			Setup.Master("tutorialScenario", new List<TutorialScenarioSpec>
			{
				new TutorialScenarioSpec { ScenarioId = 1, PointId = 7, Image = 7, SecretarySerifId = SerifId },
				new TutorialScenarioSpec { ScenarioId = 2, PointId = 8 },
			});
			Setup.Master("ownerNameSpec", new List<OwnerNameSpec> { new OwnerNameSpec { Name = "Owner A" }, new OwnerNameSpec { Name = "Owner B" } });
			Setup.Master("teamNameSpec", new List<TeamNameSpec> { new TeamNameSpec { Name = "Team A" }, new TeamNameSpec { Name = "Team B" } });
			Setup.Master("hometownInfoSpecDic", new Dictionary<int, HometownInfoSpec>
			{
				{ (int)Zentenix.Define.CommonDefine.HometownType.HometownHokkaido, new HometownInfoSpec { NameTextId = "HOMETOWN_TEST_HOKKAIDO" } },
			});
			var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			model.tutorialInfo.checkPoint = 7;
			model.teamInfo.fanTeamId = (int)TeamNo.Nipponhamu;

			var go = new GameObject("TutorialSceneWorker");
			go.SetActive(false);
			var worker = go.AddComponent<TutorialSceneWorker>();
			worker.Root = new GameObject("UI Root : Tutorial").AddComponent<UIRoot>();
			var main = Prefab.Add<UIPanel>(worker.Root.gameObject, "Panel_Main");
			main.gameObject.AddComponent<UILayeredWindow>();
			worker.Widgets = new TutorialSceneWorker.WidgetsGroup { MainPanel = main, InputGuard = Prefab.Add<UIWidget>(main.gameObject, "InputGuard") };
			worker.Events = new TutorialSceneWorker.EventPanels { InputName = NameEntryPrefab(assets) };
			go.SetActive(true);
			return worker;
		}

		/// <summary>The name entry panel: the two name fields, the logo holder, its buttons, the confirm and error dialogs.</summary>
		static GameObject NameEntryPrefab(GameObject parent)
		{
			var go = new GameObject("EV_InputName");
			go.transform.parent = parent.transform;
			var panel = go.AddComponent<TutorialProfileEventPanel>();
			panel.Widgets = new TutorialProfileEventPanel.WidgetsGroup
			{
				OwnerName = Prefab.Add<UIInput>(go, "Input_OwnerName").gameObject,
				TeamName = Prefab.Add<UIInput>(go, "Input_TeamName").gameObject,
				LogoHolder = Prefab.Add<UIWidget>(go, "LogoHolder"),
			};
			panel.Buttons = new TutorialProfileEventPanel.ButtonGroup
			{
				RandomOwner = Prefab.Add<UIButton>(go, "Button_RandomOwner"), RandomTeam = Prefab.Add<UIButton>(go, "Button_RandomTeam"),
				RandomLogo = Prefab.Add<UIButton>(go, "Button_RandomLogo"), Decide = Prefab.Add<UIButton>(go, "Button_Decide"),
			};
			panel.ConfirmDialog = Dialog<TutorialConfirmDialog>(go, "Dialog_Confirm");
			panel.ConfirmDialog.OwnerName = Prefab.Add<UILabel>(panel.ConfirmDialog.gameObject, "Label_OwnerName");
			panel.ConfirmDialog.TeamName = Prefab.Add<UILabel>(panel.ConfirmDialog.gameObject, "Label_TeamName");
			panel.ConfirmDialog.LogoHolder = Prefab.Add<UIWidget>(panel.ConfirmDialog.gameObject, "LogoHolder");
			panel.ErrorDialog = Dialog<UIAlertDialogElementHelper>(go, "Dialog_Error");
			return go;
		}

		static T Dialog<T>(GameObject parent, string name) where T : UIAlertDialogElementHelper
		{
			var dialog = Prefab.Add<T>(parent, name);
			dialog.BasicUI = new UIAlertDialogElementHelper.BasicUIGroup
			{
				OKButton = Prefab.Add<UIButton>(dialog.gameObject, "Button_OK"), NGButton = Prefab.Add<UIButton>(dialog.gameObject, "Button_NG"),
				CancelButton = Prefab.Add<UIButton>(dialog.gameObject, "Button_Cancel"), ExtraButton = Prefab.Add<UIButton>(dialog.gameObject, "Button_Extra"),
				Title = Prefab.Add<UILabel>(dialog.gameObject, "Label_Title"), Message = Prefab.Add<UILabel>(dialog.gameObject, "Label_Message"),
			};
			return dialog;
		}

		/// <summary>The user's names typed into the panel's fields, then Decide and the confirm dialog's OK.</summary>
		static void Enter(Game game, TutorialProfileEventPanel panel, string owner, string team)
		{
			panel.Widgets.OwnerName.GetComponent<UIInput>().value = owner;
			panel.Widgets.TeamName.GetComponent<UIInput>().value = team;
			panel.Buttons.Decide.SendMessage("OnClick");
			if (owner.Trim().Length > 0 && team.Trim().Length > 0)
			{
				Assert.True(game.Run(() => panel.ConfirmDialog.AllowInput));
				Assert.Equal(team, panel.ConfirmDialog.TeamName.text);
				panel.ConfirmDialog.BasicUI.OKButton.SendMessage("OnClick");
			}
		}

		/// <summary>The name entry panel once it shows its suggested names and the secretary's line is up.</summary>
		static TutorialProfileEventPanel NameEntry(Game game, TutorialSceneWorker worker)
		{
			TutorialProfileEventPanel panel = null;
			Assert.True(game.Run(() => (panel = worker.Widgets.MainPanel.GetComponentInChildren<TutorialProfileEventPanel>()) != null
				&& panel.Widgets.TeamName.GetComponent<UIInput>().value.Length > 0
				&& worker.Widgets.MainPanel.GetComponentInChildren<SecretaryPanel>() != null));
			return panel;
		}

		static List<long> PassedPoints(Game game)
		{
			return game.Server.Received("PassedTutorialPoint").ConvertAll(r => Convert.ToInt64(r["id"]));
		}

		/// <summary>
		/// At the name entry the user replaces the suggested names and confirms them: RegisterBasicInfo carries them, its
		/// good answer has them applied to the user and the team, and the tutorial reports its next step, then its end.
		/// </summary>
		[Fact]
		public void TheTeamNameTheUserEntersIsRegisteredAndTheTutorialGoesOn()
		{
			using (var game = new Game())
			{
				// The hometown names are texts of the boot's asset step (TEXT_HOMETOWN).
				game.Server.SetAsset("operation/text/text_hometown", AssetBundle.Build(new TextAsset("KEY\tjapanese\nHOMETOWN_TEST_HOKKAIDO\tHokkaido\n") { name = "TEXT_HOMETOWN" }));
				game.BootToTop();
				game.Server.SetAnswer("RegisterBasicInfo", new RegisterBasicInfo.Response { status = 0 });
				var worker = Open(game);
				var panel = NameEntry(game, worker);
				Assert.Equal(new List<long> { 7 }, PassedPoints(game));
				// The panel suggests a name from the master lists: the fan team's hometown before a team name.
				Assert.Contains(panel.Widgets.TeamName.GetComponent<UIInput>().value, new[] { "HokkaidoTeam A", "HokkaidoTeam B" });
				Assert.Contains(panel.Widgets.OwnerName.GetComponent<UIInput>().value, new[] { "Owner A", "Owner B" });

				Enter(game, panel, "Rin Aoki", "Harbor Gulls");

				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.True(game.Run(() => !model.IsTutorial));
				var sent = game.Server.Received("RegisterBasicInfo");
				Assert.Single(sent);
				Assert.Equal("Rin Aoki", sent[0]["ownerName"]);
				Assert.Equal("Harbor Gulls", sent[0]["teamName"]);
				Assert.Equal("Harbor Gulls", model.userInfo.teamName);
				Assert.Equal("Harbor Gulls", model.teamInfo.teamName);
				Assert.Equal("Rin Aoki", model.userInfo.ownerName);
				// After the names, step 8 is reported, then the tutorial's end (point 0).
				Assert.Equal(new List<long> { 7, 8, 0 }, PassedPoints(game));
			}
		}

		/// <summary>
		/// The checks the name entry rests on: a blank team name is refused by the panel with the error table's text
		/// (E2414) and nothing is sent; a name the server refuses with a status the error table marks "return to name
		/// entry" (ETeamNameNgWord) shows that status's text and asks for the names again, keeping the user's old name;
		/// the next name the server accepts is the one applied.
		/// </summary>
		[Fact]
		public void ANameTheChecksRefuseIsAskedForAgain()
		{
			using (var game = new Game())
			{
				// The boot's asset step loads the error table (spec "errorcode") and the error texts (TEXT_ERROR).
				const string Table = "ステータスID\tテキストID\tダイアログ種別\t専用操作\n";
				game.Server.SetAsset("operation/spec/errorcode", AssetBundle.Build(new TextAsset(Table
					+ (int)Zentenix.Define.ErrorCode.StatusCode.E2414 + "\tERROR_TEST_TEAM_NAME_BLANK\t2\t0\n"
					+ (int)Zentenix.Define.ErrorCode.StatusCode.ETeamNameNgWord + "\tERROR_TEST_TEAM_NAME_NG\t2\t" + (int)Zentenix.Define.ErrorCode.SpecificOperation.ReturnToNameEntry + "\n") { name = "errorcode" }));
				game.Server.SetAsset("operation/text/text_error", AssetBundle.Build(new TextAsset(
					"KEY\tjapanese\nERROR_TEST_TEAM_NAME_BLANK\tEnter a team name.\nERROR_TEST_TEAM_NAME_NG\tThat team name cannot be used.\n") { name = "TEXT_ERROR" }));
				game.BootToTop();
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				string before = model.userInfo.teamName;
				var panel = NameEntry(game, Open(game));
				var error = panel.ErrorDialog.BasicUI.Message;

				Enter(game, panel, "Rin Aoki", "  ");
				Assert.True(game.Run(() => error.text == "Enter a team name."));
				game.Run(() => false, 0.3);
				Assert.Empty(game.Server.Received("RegisterBasicInfo"));

				game.Server.SetAnswer("RegisterBasicInfo", new RegisterBasicInfo.Response { status = (int)Zentenix.Define.ErrorCode.StatusCode.ETeamNameNgWord });
				Enter(game, panel, "Rin Aoki", "Bad Gulls");
				Assert.True(game.Run(() => error.text == "That team name cannot be used."));
				Assert.Equal("Bad Gulls", game.Server.Received("RegisterBasicInfo")[0]["teamName"]);
				Assert.Equal(before, model.userInfo.teamName);
				Assert.Equal(7, model.tutorialInfo.checkPoint);

				game.Server.SetAnswer("RegisterBasicInfo", new RegisterBasicInfo.Response { status = 0 });
				Enter(game, panel, "Rin Aoki", "Harbor Gulls");
				Assert.True(game.Run(() => model.teamInfo.teamName == "Harbor Gulls"));
				Assert.Equal(2, game.Server.Received("RegisterBasicInfo").Count);
				Assert.Equal("Harbor Gulls", model.userInfo.teamName);
			}
		}
	}
}
