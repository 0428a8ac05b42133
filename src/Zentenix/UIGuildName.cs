using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Shows a guild name as a link, like UITeamName does for teams: tapping it opens that guild's
	/// information in the guild screen.
	/// </summary>
	public class UIGuildName : MonoBehaviour
	{
		/// <summary>Guild name label; a label on this object is used when none is assigned.</summary>
		public UILabel labelGuildName;

		/// <summary>Zero means no guild; a tap then does nothing.</summary>
		private long guild_id;

		public void Set(string name, long _guild_id, bool _is_eneble_own_default_color = false)
		{
			guild_id = _guild_id;

			if (null == labelGuildName)
			{
				labelGuildName = gameObject.GetComponent<UILabel>();
			}
			// The name is wrapped in NGUI underline tags so it reads as a link.
			labelGuildName.text = "[u]" + name + "[/u]";

			UIButtonCustom uiBtnCustom = GetComponent<UIButtonCustom>();
			if (null == uiBtnCustom)
			{
				uiBtnCustom = gameObject.AddComponent<UIButtonCustom>();
			}
			uiBtnCustom.tweenTarget = labelGuildName.gameObject;
			// The cooldown keeps repeated taps from opening the guild screen several times.
			uiBtnCustom.CooldownDuration = 1.0f;
			uiBtnCustom.hover = UITeamName.colorHOver;
			uiBtnCustom.pressed = UITeamName.colorPressed;
			uiBtnCustom.disabledColor = UITeamName.colorDisabled;
			if (_is_eneble_own_default_color && _guild_id == MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildId)
			{
				uiBtnCustom.defaultColor = UITeamName.colorOwnDefault;
			}

			BoxCollider boxCollider = GetComponent<BoxCollider>();
			if (null == boxCollider)
			{
				boxCollider = gameObject.AddComponent<BoxCollider>();
			}
			boxCollider.enabled = true;
			// The collider covers the label's rectangle: corners[0] is bottom-left, corners[2]
			// top-right.
			var corners = labelGuildName.localCorners;
			boxCollider.center = Vector3.Lerp(corners[0], corners[2], 0.5f);
			boxCollider.size = corners[2] - corners[0];
		}

		void OnClick()
		{
			if (guild_id == 0)
			{
				return;
			}
			SeHandler.Play(SystemSeID.Click);

			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (appUISystem == null)
			{
				return;
			}
			// With the guild screen already open, the information window is opened in it.
			OwnerGuildSceneManager opened = appUISystem.GetUIScene<OwnerGuildSceneManager>();
			if (opened != null)
			{
				opened.OpenInformation(guild_id, false);
				return;
			}

			WindowManager.InputGuard(true);
			long id = guild_id;
			OwnerGuildSceneManager newScene = OwnerGuildSceneManager.CreateSceneManager(null);
			appUISystem.AddUIScene(newScene);
			newScene.onInitialized += delegate(object sender, object args)
			{
				WindowManager.InputGuard(false);
				newScene.Start(id, false);
			};
		}
	}
}
