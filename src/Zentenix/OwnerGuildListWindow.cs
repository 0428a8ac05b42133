using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// What the guild search result and the request status windows share: a found and a not-found
	/// part, the count of the guilds shown and the list of guild rows.
	/// </summary>
	public abstract class OwnerGuildListWindow : AppUIWindow
	{
		protected AppUILabel m_hitCountLabel;
		protected GameObject m_foundGameObject;
		protected GameObject m_notFoundGameObject;
		protected AppUIScrollViewController m_guildListScrollView;

		protected OwnerGuildListWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
		}

		public override void Dispose()
		{
			if (m_guildListScrollView != null)
			{
				m_guildListScrollView.Dispose();
				m_guildListScrollView = null;
			}
			base.Dispose();
		}

		/// <summary>panel: the window's panel; its Result and Result_Not_Search parts hold the list.</summary>
		protected void InitializeList(string panel)
		{
			m_foundGameObject = GetGameObjectFromPath(panel + "/Result");
			m_notFoundGameObject = GetGameObjectFromPath(panel + "/Result_Not_Search");

			m_hitCountLabel = GetLabel(panel + "/Result/Label_Count");

			GameObject scrollView = GetGameObjectFromPath(panel + "/Result/Scroll View");
			GameObject scrollBar = GetGameObjectFromPath(panel + "/Result/Scroll Bar");
			m_guildListScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);
		}

		/// <summary>
		/// Shows the found or the not-found part, empties the list and opens the window. The rows
		/// are built once the window is open (AddGuildRows).
		/// </summary>
		protected void OpenList(List<GuildInfo> guilds, int maxDispNum)
		{
			bool found = guilds != null && guilds.Count > 0;
			m_foundGameObject.SetActive(found);
			m_notFoundGameObject.SetActive(!found);
			m_guildListScrollView.RemoveAll();
			if (found && m_hitCountLabel != null)
			{
				// Number of guilds found and the most the server returns, e.g. "3" and "50".
				Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.NowHitCount, guilds.Count.ToString() },
					{TextWildCard.MaxHitCount, maxDispNum.ToString() },
				};
				m_hitCountLabel.Text = GetText(TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dic, false);
			}
			base.Open();
		}

		/// <summary>Adds a "guildlist" row for each guild; setupRow finishes the row (its Button_Apply).</summary>
		protected void AddGuildRows(List<GuildInfo> guilds, System.Action<GameObject, GuildInfo> setupRow)
		{
			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if (sceneManager == null || guilds == null)
			{
				return;
			}
			GameObject prefab = sceneManager.GetPrefabFromName("guildlist");
			if (prefab == null)
			{
				return;
			}
			foreach (GuildInfo guildInfo in guilds)
			{
				GameObject item = m_guildListScrollView.AddItem(prefab, false);
				if (item == null)
				{
					continue;
				}
				sceneManager.SetupGuildInformation(item, guildInfo, guildInfo.profile);
				setupRow(item, guildInfo);
			}
			m_guildListScrollView.Open(true);
		}
	}
}
