// Job tests (issue 14) for jobs 23, 27-31, 35 and 37: owner guild, the Gekito Japan, training camp, dream scout and
// all stars events, the beginners league, club/owner information and the card viewer, each through its own scene
// manager or worker, service and handler. The scenes' prefabs are not in the tree, so each test makes the root with
// the panels and widgets the path touches, as the prefab would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	static class Jobs5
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
			Jobs5.Master("guildSpec", new List<GuildSpec> { new GuildSpec { MaxMember = 20 } });
			Jobs5.Master("guildActiveTimeTextSpec", new List<GuildActiveTimeTextSpec> { new GuildActiveTimeTextSpec { Activetime = 0, Activetimetext = "" } });
			// Top's update (GetGuildSummaryInfo) holds the owner's guild: none.
			MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = new GetGuildSummaryInfo.Response { guildId = 0 };
			var scene = new OwnerGuildSceneManager(root);
			Jobs5.UISystem.AddUIScene(scene);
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
				game.Core();
				var root = new GameObject("ui_root_ownerguild");
				var count = Jobs5.Ui(root, Top + "Confirmation/Button_Confirmation/Count");
				Jobs5.Ui(root, Top + "Confirmation/Button_Confirmation/Count/Label_Count").GetComponent<UILabel>().text = "-";
				var toggle = Jobs5.Ui(root, Top + "Solicitation/Toggle").AddComponent<UIToggle>();
				Jobs5.Ui(root, Top + "Banner").AddComponent<UITexture>();
				new GameObject("BannerManager").AddComponent<BannerManager>();
				var banner = new BannerInfo { path = game.Server.BaseUrl + "banner/guild.png" };
				game.Server.SetAnswer("GetCommonGuildInfo", new GetCommonGuildInfo.Response { status = 0, maxMember = 20, guildIntroBanner = banner });
				game.Server.SetAnswer("GetUnassignedGuildInfo", new GetUnassignedGuildInfo.Response { status = 0, guildNoticeNum = notices, needOffer = needOffer, comment = "" });
				var scene = Open(root);

				Assert.True(game.Run(() => game.Server.Received("GetUnassignedGuildInfo").Count == 1 && scene.GetWindow(OwnerGuildSceneManager.WindowType.Top).Visible));
				Assert.Equal(20, scene.GetCommonGuildInfoResponse().maxMember);
				Assert.Equal(notices > 0, count.activeSelf);
				Assert.Equal(notices > 0 ? "3" : "-", Jobs5.Text(root, Top + "Confirmation/Button_Confirmation/Count/Label_Count"));
				Assert.Equal(needOffer == 0, toggle.value);
			}
		}
	}
}
