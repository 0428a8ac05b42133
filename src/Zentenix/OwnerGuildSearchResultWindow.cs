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
	public class OwnerGuildSearchResultWindow : OwnerGuildListWindow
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

		private SearchGuild.Response m_searchGuildResponse;
		private List<OwnerGuildSceneManager.UIGuildInfo> m_uiGuildInfo = new List<OwnerGuildSceneManager.UIGuildInfo>();
		private AppUIWindow m_entryRequestWindow;

		public OwnerGuildSearchResultWindow(AppUIControl parent, GameObject go)
			: base(parent, go)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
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

			InitializeList("Panel_Guild_Search_Result");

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
			OpenList(m_searchGuildResponse.guilds, m_searchGuildResponse.maxDispNum);
		}

		/// <summary>
		/// The rows are built once the window is open, as in the owner search result.
		/// </summary>
		private void OnOpen(object sender, object args)
		{
			m_uiGuildInfo = new List<OwnerGuildSceneManager.UIGuildInfo>();
			AddGuildRows(m_searchGuildResponse.guilds, (item, guildInfo) =>
			{
				OwnerGuildSceneManager.UIGuildInfo uiGuildInfo = new OwnerGuildSceneManager.UIGuildInfo();
				uiGuildInfo.m_guildInfo = guildInfo;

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
			});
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
