// Tests of another owner's team profile and the big card viewer's leader appointment,
// each through its own panel or scene worker, service and handler. The scenes' prefabs are not in the tree, so each test
// makes the objects the path touches, as the prefab would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	static class Prefab
	{
		/// <summary>Sets a field of the object (a prefab's serialized private one, say) and gives the value back.</summary>
		public static T Field<T>(object target, string name, T value)
		{
			target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
			return value;
		}

		public static T Add<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}

		/// <summary>
		/// The dialog UI root (layer 9 at the origin) and the error dialog prefab SystemDialogManager clones there,
		/// with the labels and buttons of its one/two/three button areas.
		/// </summary>
		public static void DialogRoot()
		{
			var root = new GameObject("UI Root : Dialog");
			root.layer = WindowManager.UILayer;
			root.AddComponent<UIRoot>();
			var prefab = new GameObject("Dialog_Error");
			var dialog = prefab.AddComponent<SystemErrorDialog>();
			var w = new SystemErrorDialog.WidgetsGroup();
			w.Title = Add<UILabel>(prefab, "Label_Title");
			w.Explanation = Add<UILabel>(prefab, "Label_Explanation");
			w.OneButtonArea = new GameObject("One"); w.OneButtonArea.transform.parent = prefab.transform;
			w.TwoButtonArea = new GameObject("Two"); w.TwoButtonArea.transform.parent = prefab.transform;
			w.ThreeButtonArea = new GameObject("Three"); w.ThreeButtonArea.transform.parent = prefab.transform;
			w.OneButtonRed = Add<UILabel>(w.OneButtonArea, "Label_Red");
			w.TwoButtonRed = Add<UILabel>(w.TwoButtonArea, "Label_Red");
			w.TwoButtonBlue = Add<UILabel>(w.TwoButtonArea, "Label_Blue");
			w.ThreeButtonLeft = Add<UILabel>(w.ThreeButtonArea, "Label_Left");
			w.ThreeButtonCenter = Add<UILabel>(w.ThreeButtonArea, "Label_Center");
			w.ThreeButtonRight = Add<UILabel>(w.ThreeButtonArea, "Label_Right");
			dialog.Widgets = w;
			var b = new SystemErrorDialog.ButtonGroup();
			b.OneRed = Add<UIButton>(w.OneButtonArea, "Button_Red");
			b.TwoRed = Add<UIButton>(w.TwoButtonArea, "Button_Red");
			b.TwoBlue = Add<UIButton>(w.TwoButtonArea, "Button_Blue");
			b.ThreeLeft = Add<UIButton>(w.ThreeButtonArea, "Button_Left");
			b.ThreeCenter = Add<UIButton>(w.ThreeButtonArea, "Button_Center");
			b.ThreeRight = Add<UIButton>(w.ThreeButtonArea, "Button_Right");
			dialog.Buttons = b;
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ErrorDialog = prefab;
		}

		/// <summary>
		/// The prefab's serialized widgets of a panel's field groups: every unset label, button, sprite, texture, game
		/// object, camera, light or play tween field (engine and NGUI kinds only) gets a plain object of that kind under the panel.
		/// </summary>
		public static void Widgets(Component panel, params string[] groups)
		{
			foreach (var name in groups)
			{
				var f = panel.GetType().GetField(name);
				var group = f.GetValue(panel) ?? Activator.CreateInstance(f.FieldType);
				f.SetValue(panel, group);
				foreach (var w in f.FieldType.GetFields())
				{
					if (w.GetValue(group) != null) continue;
					var go = new GameObject(name + "." + w.Name);
					go.transform.parent = panel.transform;
					if (w.FieldType == typeof(GameObject)) w.SetValue(group, go);
					else if (typeof(Component).IsAssignableFrom(w.FieldType) && w.FieldType.Assembly != typeof(ApplicationModel).Assembly) w.SetValue(group, go.AddComponent(w.FieldType));
				}
			}
		}

		/// <summary>The open dialog (the clone under the dialog root, not the prefab), or null.</summary>
		public static SystemErrorDialog OpenDialog()
		{
			foreach (var d in UnityEngine.Object.FindObjectsOfType<SystemErrorDialog>())
			{
				if (d.gameObject.activeInHierarchy && d.transform.parent != null) return d;
			}
			return null;
		}
	}

	public class OwnerInformationJob
	{
		/// <summary>
		/// Master data of the asset step: the hometowns and the twelve teams' order (none here); Top's update holds the
		/// owner's guild (GetGuildSummaryInfo): none. The fan team's name comes from the NPC team specs (keyed by team
		/// number + 1).
		/// </summary>
		static void Masters()
		{
			Setup.Master("hometownInfoSpec", new List<HometownInfoSpec>());
			Setup.Master("hometownInfoSpecDic", new Dictionary<int, HometownInfoSpec>());
			MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = new GetGuildSummaryInfo.Response { guildId = 0 };
			Setup.Master("exciteMatchNpcTeamSpecDic", new Dictionary<int, ExciteMatchNpcTeamSpec> { { 3, new ExciteMatchNpcTeamSpec { TeamName = "Mountain Hawks" } } });
			Setup.Master("NPBSortingOrder", new List<Zentenix.Define.Player.TeamNo>());
		}

		/// <summary>The profile panel as its prefab holds it, on the given object.</summary>
		static OwnerInformationOwnerPanel_Profile ProfilePanel(GameObject profileGo)
		{
			var profile = profileGo.AddComponent<OwnerInformationOwnerPanel_Profile>();
			foreach (var path in new[] { "Profile_1/Input_Owner_Name", "Profile_1/Input_Team_Name", "Profile_2/Comment/Input_Comment" })
			{
				Setup.Ui(profileGo, path).AddComponent<UIInput>();
			}
			Setup.Ui(profileGo, "Owner_Grade");
			Setup.Ui(profileGo, "Profile_1/Owner_Guild/Labe_Guild_Name").AddComponent<UILabel>();
			Setup.Ui(profileGo, "Profile_1/Owner_Guild/Team_Logo").AddComponent<UITexture>();
			Prefab.Widgets(profile, "widgets", "disps", "sidePanel", "cautionWindow", "cancelWindow");
			profile.disps.cameraModel.gameObject.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
			return profile;
		}

		/// <summary>
		/// Another team's page (OwnerInformationTeamOther, the team id as scene parameter): the side panel asks
		/// GetBaseBallTeamProfile (with the guild summary) for that team, and the profile panel shows the answer; the
		/// team id is shown zero-padded to ten digits.
		/// </summary>
		[Fact]
		public void AnotherTeamsProfileIsShown()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Masters();
				SceneManager.AddScene(ScenePattern.OwnerInformationTeamOther, new object[] { 42L });
				game.Run(() => false, 0.2);
				game.Server.SetAnswer("GetBaseBallTeamProfile", new GetBaseBallTeamProfile.Response
				{
					status = 0, ownerName = "Rival", teamName = "Harbour Gulls", ownerLevel = 17, teamInfoID = 4242, fanTeamID = 2, leagueRank = 1,
					uniform = new List<UniformInfo> { new UniformInfo(), new UniformInfo() }, facilityInfoList = new List<FacilityInfo>(),
				});
				game.Server.SetAnswer("GetGuildSummaryInfo", new GetGuildSummaryInfo.Response { status = 0, guildId = 0 });
				var go = new GameObject("OwnerInformationTeamOtherSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<OwnerInformationTeamOtherSceneWorker>();
				var sideGo = new GameObject("Panel_Side");
				sideGo.transform.parent = go.transform;
				var side = sideGo.AddComponent<OwnerInformationTeamOtherSidePanel>();
				foreach (var f in typeof(OwnerInformationTeamOtherSidePanel).GetFields())
				{
					if (f.FieldType == typeof(UIButton) || f.FieldType == typeof(UIPlayTween))
					{
						var b = new GameObject(f.Name);
						b.transform.parent = sideGo.transform;
						f.SetValue(side, b.AddComponent(f.FieldType));
					}
				}
				var profileGo = new GameObject("Panel_Profile");
				profileGo.transform.parent = sideGo.transform;
				var profile = ProfilePanel(profileGo);
				side.ProfilePanel = profile;
				side.tweenProfile.tweenTarget = profileGo;
				go.SetActive(true);

				Assert.True(game.Run(() => game.Server.Received("GetBaseBallTeamProfile").Count == 1 && profile.parameter != null && profile.parameter.teamName == "Harbour Gulls"));
				Assert.Equal(42L, Convert.ToInt64(game.Server.Received("GetBaseBallTeamProfile")[0]["teamID"]));
				Assert.False(profile.parameter.is_own);
				Assert.EndsWith("0000004242", profile.disps.labelTeamInfoID.text);
				Assert.Equal("Mountain Hawks", profile.widgets.labelFanTeam.text);
				// With the profile shown, the side panel goes on to the team's titles.
				Assert.True(game.Run(() => game.Server.Received("GetBaseBallTeamTitle").Count == 1));
				Assert.Equal(42L, Convert.ToInt64(game.Server.Received("GetBaseBallTeamTitle")[0]["teamID"]));
			}
		}

		/// <summary>
		/// Following the shown team (FollowSetInfo, set_flag 0): a good answer with the follow status swaps the
		/// buttons, the follow button goes and the unfollow button comes, usable.
		/// </summary>
		[Fact]
		public void FollowingTheTeamOffersTheUnfollowButton()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Masters();
				var profileGo = new GameObject("Panel_Profile");
				profileGo.SetActive(false);
				var profile = ProfilePanel(profileGo);
				profileGo.SetActive(true);
				game.Run(() => false, 0.2);
				// The side panel hands the panel another team's profile (GetBaseBallTeamProfile): not followed.
				profile.Setup(new GetBaseBallTeamProfile.Response { status = 0, ownerName = "Rival", teamName = "Harbour Gulls", fanTeamID = 2, uniform = new List<UniformInfo> { new UniformInfo(), new UniformInfo() }, facilityInfoList = new List<FacilityInfo>() },
					42L, new GetGuildSummaryInfo.Response { status = 0, guildId = 0 });
				Assert.True(profile.widgets.buttonFollow.gameObject.activeSelf);
				Assert.False(profile.widgets.buttonOutFollow.gameObject.activeSelf);

				game.Server.SetAnswer("FollowSetInfo", new FollowSetInfo.Response { status = 0, follow_num = 1, follow_status = (int)Zentenix.Define.CommonDefine.FollowStatus.Follow });
				profile.widgets.buttonFollow.SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("FollowSetInfo").Count == 1 && profile.disps.goFollow.activeSelf));
				Assert.Equal(0L, Convert.ToInt64(game.Server.Received("FollowSetInfo")[0]["set_flag"]));
				Assert.False(profile.widgets.buttonFollow.gameObject.activeSelf);
				Assert.True(profile.widgets.buttonOutFollow.gameObject.activeSelf);
				Assert.True(profile.widgets.buttonOutFollow.isEnabled);
			}
		}
	}

	public class CardViewerJob
	{
		/// <summary>
		/// The team screen opens the big card of one of its players (BigCardParam, display Other, may appoint): the
		/// leader button asks to confirm, and once the dialog's OK is taken AppointLeader goes out with the player's id;
		/// a good answer leaves the button disabled and shows the leader icon in place of the remaining count.
		/// </summary>
		[Fact]
		public void TakingOkOnTheLeaderDialogAppointsThePlayer()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				Prefab.DialogRoot();
				var player = new PlayerInfo { playerId = 4711, cardId = 1001, remaining = 5, isLeader = 0 };
				// Master data of the asset step: the card's spec.
				Setup.Master("playerSpecDictionary", new Dictionary<int, PlayerSpec> { { 1001, new PlayerSpec { CardId = 1001 } } });
				SceneManager.AddScene(ScenePattern.BigCard, new object[] { new BigCardParam(player, Zentenix.Define.BigCard.BigCardDispType.Other, 0, false, true) });
				game.Run(() => false, 0.2);
				var go = new GameObject("BigCardSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<BigCardSceneWorker>();
				var values = go.AddComponent<BigCardSceneValues>();
				values.capabilityValues = new BigCardSceneValues.CapabilityValues { SpEffect = new BigCardSceneValues.CapabilityValues.SpEffectGroup { InfoButton = Prefab.Add<UIButton>(go, "Button_Info") } };
				var root = new GameObject("UI Root : BigCard").AddComponent<UIRoot>();
				worker.Root = root;
				new GameObject("Button_Shortcut").transform.parent = root.transform;
				var button = Prefab.Add<UIButton>(root.gameObject, "Button_Leader2");
				Prefab.Add<UILabel>(button.gameObject, "Label");
				// Its [SerializeField] total power label.
				Prefab.Field(values, "totalPowerLabel", Prefab.Add<UILabel>(go, "Label_TotalPower"));
				worker.cardAnimationObj = new GameObject("Big_Card_Animation");
				// The card the loader builds from the asset bundle (not served here): its remaining label and leader icon.
				var cardObject = new GameObject("BigCard");
				cardObject.SetActive(false);
				var card = cardObject.AddComponent<BigCardValues>();
				var remainingArea = new GameObject("Remaining");
				remainingArea.transform.parent = card.transform;
				var remaining = Prefab.Add<UILabel>(remainingArea, "Label_Remaining");
				Prefab.Add<UILabel>(remainingArea, "Label_Caption");
				var leaderIcon = Prefab.Add<UISprite>(remainingArea, "Icon_Leader").gameObject;
				leaderIcon.SetActive(false);
				card.frontData = new BigCardValues.FrontData { remaining = remaining };
				game.Server.SetAnswer("AppointLeader", new AppointLeader.Response { status = 0, remain_day = 30 });
				go.SetActive(true);
				game.Run(() => false, 0.2);
				Assert.True(button.gameObject.activeSelf);

				// CoOpenPlayerScene takes cardValues from the card once its assets load (they stop here at the card frame
				// spec, master data not in the tree), so the test hands the worker the card as that step would.
				Prefab.Field(worker, "cardValues", card);
				Assert.True(button.isEnabled);
				button.SendMessage("OnClick");
				Assert.True(game.Run(() => Prefab.OpenDialog() != null));
				Assert.Empty(game.Server.Received("AppointLeader"));
				var dialog = Prefab.OpenDialog();
				game.Run(() => false, 0.3);
				dialog.Buttons.TwoRed.SendMessage("OnClick");

				Assert.True(game.Run(() => game.Server.Received("AppointLeader").Count == 1 && leaderIcon.activeSelf), string.Join(",", game.Server.ReceivedNames()));
				Assert.Equal(4711L, Convert.ToInt64(game.Server.Received("AppointLeader")[0]["player_id"]));
				Assert.False(button.isEnabled);
				Assert.False(remaining.gameObject.activeSelf);
			}
		}
	}
}
