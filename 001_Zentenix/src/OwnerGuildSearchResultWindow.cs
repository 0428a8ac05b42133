using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// ギルド検索結果ウィンドウ.
	/// Opened by the search window with its SearchGuild response. Lists the guilds found; each
	/// row's join button opens the entry request window. Closing reports a CloseStatus that the
	/// search window passes on.
	/// </summary>
	public class OwnerGuildSearchResultWindow : AppUIWindow
	{
		public enum CloseStatus
		{
			/// <summary>Back to the search conditions.</summary>
			Normal,
			/// <summary>The team joined a guild: show its information.</summary>
			OpenInformation,
			GoToMain,
		}

		private AppUIButton m_returnButton;
		private AppUIButton m_notFoundReturnButton;
		private AppUILabel m_hitCountLabel;
		private GameObject m_foundGameObject;
		private GameObject m_notFoundGameObject;
		private AppUIScrollViewController m_guildListScrollView;

		private SearchGuild.Response m_searchGuildResponse;
		private List<OwnerGuildSceneManager.UIGuildInfo> m_uiGuildInfo = new List<OwnerGuildSceneManager.UIGuildInfo>();
		private AppUIWindow m_entryRequestWindow;

		public OwnerGuildSearchResultWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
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

		public void InitializeUI()
		{
			m_foundGameObject = GetGameObjectFromPath("Panel_Guild_Search_Result/Result");
			m_notFoundGameObject = GetGameObjectFromPath("Panel_Guild_Search_Result/Result_Not_Search");

			// 「条件を変更」
			m_returnButton = GetButton("Panel_Guild_Search_Result/Result/Button_Return");
			if (m_returnButton != null)
			{
				m_returnButton.onClick += new AppUIEventHandler(OnClickReturn);
			}
			// 「検索結果一致０」
			m_notFoundReturnButton = GetButton("Panel_Guild_Search_Result/Result_Not_Search/Button_Return");
			if (m_notFoundReturnButton != null)
			{
				m_notFoundReturnButton.onClick += new AppUIEventHandler(OnClickReturn);
			}

			m_hitCountLabel = GetLabel("Panel_Guild_Search_Result/Result/Label_Count");

			GameObject scrollView = GetGameObjectFromPath("Panel_Guild_Search_Result/Result/Scroll View");
			GameObject scrollBar = GetGameObjectFromPath("Panel_Guild_Search_Result/Result/Scroll Bar");
			m_guildListScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

			onOpen += new AppUIEventHandler(OnOpen);
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		public override void Open(object args)
		{
			m_searchGuildResponse = (SearchGuild.Response)args;
			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if (sceneManager != null)
			{
				m_entryRequestWindow = sceneManager.GetWindow(OwnerGuildSceneManager.WindowType.EntryRequest);
			}

			bool found = m_searchGuildResponse.guilds != null && m_searchGuildResponse.guilds.Count > 0;
			m_foundGameObject.SetActive(found);
			m_notFoundGameObject.SetActive(!found);
			m_guildListScrollView.RemoveAll();
			if (found && m_hitCountLabel != null)
			{
				// Number of guilds found and the most the server returns, e.g. "3" and "50".
				Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.NowHitCount, m_searchGuildResponse.guilds.Count.ToString() },
					{TextWildCard.MaxHitCount, m_searchGuildResponse.maxDispNum.ToString() },
				};
				m_hitCountLabel.Text = GetText(TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dic, false);
			}
			base.Open();
		}

		/// <summary>
		/// The rows are built once the window is open, as in the owner search result.
		/// </summary>
		private void OnOpen(object sender, object args)
		{
			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if (sceneManager == null || m_searchGuildResponse.guilds == null)
			{
				return;
			}
			GameObject prefab = sceneManager.GetPrefabFromName("guildlist");
			if (prefab == null)
			{
				return;
			}

			m_uiGuildInfo = new List<OwnerGuildSceneManager.UIGuildInfo>();
			foreach (GuildInfo guildInfo in m_searchGuildResponse.guilds)
			{
				GameObject item = m_guildListScrollView.AddItem(prefab, false);
				if (item == null)
				{
					continue;
				}
				OwnerGuildSceneManager.UIGuildInfo uiGuildInfo = new OwnerGuildSceneManager.UIGuildInfo();
				uiGuildInfo.m_guildInfo = guildInfo;
				sceneManager.SetupGuildInformation(item, guildInfo, guildInfo.profile);

				// 「加入申請」ボタン
				GameObject button = item.FindChildPath("Button_Apply");
				if (button != null)
				{
					button.SetActive(true);
					AppUIButton controller = new AppUIButton(button, AppUIButton.Type.None);
					controller.onClick += OnClickApply;
					uiGuildInfo.m_btn1 = controller;
				}
				m_uiGuildInfo.Add(uiGuildInfo);
			}
			m_guildListScrollView.Open(true);
		}

		private void OnClickReturn(object sender, object args)
		{
			Close(CloseStatus.Normal);
		}

		private void OnClickApply(object sender, object args)
		{
			var uiGuildInfo = m_uiGuildInfo.Find(info => info.m_btn1 == sender);
			if (uiGuildInfo == null || m_entryRequestWindow == null)
			{
				return;
			}
			object[] openWindowArgs = new object[] { uiGuildInfo.m_guildInfo, (int)OwnerGuildEntryRequestWindow.OpenStatus.FromSearchResult };
			m_entryRequestWindow.onClose += OnCloseEntryRequest;
			m_entryRequestWindow.Open(openWindowArgs);
			SeHandler.Play(SystemSeID.Click);
		}

		private void OnCloseEntryRequest(object sender, object args)
		{
			m_entryRequestWindow.onClose -= OnCloseEntryRequest;

			// Sending the request ("continue") or cancelling keeps the result list open.
			var status = (OwnerGuildEntryRequestWindow.CloseStatus)args;
			switch (status)
			{
				case OwnerGuildEntryRequestWindow.CloseStatus.OpenInformation:
					Close(CloseStatus.OpenInformation);
					break;
				case OwnerGuildEntryRequestWindow.CloseStatus.GoToMain:
					Close(CloseStatus.GoToMain);
					break;
				case OwnerGuildEntryRequestWindow.CloseStatus.GoToTop:
					Close(CloseStatus.Normal);
					break;
			}
		}
	}
}
