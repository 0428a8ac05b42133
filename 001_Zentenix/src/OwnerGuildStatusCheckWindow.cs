using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// ギルド入団申請状況確認ウィンドウ.
	/// Opened from the top window of a team with no guild. Fetches the guilds the team has applied
	/// to (GetGuildOffers) and lists them. If the team turns out to be in a guild already, it closes
	/// with OpenInformation so the top window shows that guild.
	/// </summary>
	public class OwnerGuildStatusCheckWindow : AppUIWindow
	{
		public enum CloseStatus
		{
			Normal,
			OpenInformation,
			GoToMain,
		}

		private AppUIButton m_returnButton;
		private AppUILabel m_hitCountLabel;
		private GameObject m_foundGameObject;
		private GameObject m_notFoundGameObject;
		private AppUIScrollViewController m_guildListScrollView;

		private GetGuildOffers.Response m_getGuildOffersResponse;

		public OwnerGuildStatusCheckWindow(AppUIControl parent, GameObject go)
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
			m_foundGameObject = GetGameObjectFromPath("Panel_Status_Check/Result");
			m_notFoundGameObject = GetGameObjectFromPath("Panel_Status_Check/Result_Not_Search");

			m_returnButton = GetButton("Panel_Status_Check/Button_Return");
			if (m_returnButton != null)
			{
				m_returnButton.onClick += new AppUIEventHandler(OnClickReturn);
			}

			m_hitCountLabel = GetLabel("Panel_Status_Check/Result/Label_Count");

			GameObject scrollView = GetGameObjectFromPath("Panel_Status_Check/Result/Scroll View");
			GameObject scrollBar = GetGameObjectFromPath("Panel_Status_Check/Result/Scroll Bar");
			m_guildListScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

			onOpen += new AppUIEventHandler(OnOpen);
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// The window opens only once the list has arrived.
		/// </summary>
		public override void Open(object args)
		{
			var request = new GetGuildOffers();
			request.request.type = (int)CommonDefine.GuildOfferStatus.Applying;
			request.onReceiveResponse += OnReceiveGetGuildOffers;
			ProtocolManager.Request(request);
		}

		private void OnReceiveGetGuildOffers(ProtocolServiceBase res)
		{
			m_getGuildOffersResponse = res.responseObject as GetGuildOffers.Response;
			if (m_getGuildOffersResponse == null)
			{
				return;
			}
			int status = m_getGuildOffersResponse.status;
			if (status != (int)ErrorCode.StatusCode.Success)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)status,
					(s) =>
					{
						// A request accepted in the meantime: the team is in a guild now.
						if (status == (int)ErrorCode.StatusCode.AlreadyJoinedGuild)
						{
							Close(CloseStatus.OpenInformation);
						}
					}, false);
				return;
			}

			bool found = m_getGuildOffersResponse.guilds != null && m_getGuildOffersResponse.guilds.Count > 0;
			m_foundGameObject.SetActive(found);
			m_notFoundGameObject.SetActive(!found);
			m_guildListScrollView.RemoveAll();
			if (found && m_hitCountLabel != null)
			{
				Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>()
				{
					{TextWildCard.NowHitCount, m_getGuildOffersResponse.guilds.Count.ToString() },
					{TextWildCard.MaxHitCount, m_getGuildOffersResponse.maxDispNum.ToString() },
				};
				m_hitCountLabel.Text = GetText(TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dic, false);
			}
			base.Open();
		}

		private void OnOpen(object sender, object args)
		{
			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if (sceneManager == null || m_getGuildOffersResponse == null || m_getGuildOffersResponse.guilds == null)
			{
				return;
			}
			GameObject prefab = sceneManager.GetPrefabFromName("guildlist");
			if (prefab == null)
			{
				return;
			}
			foreach (GuildInfo guildInfo in m_getGuildOffersResponse.guilds)
			{
				GameObject item = m_guildListScrollView.AddItem(prefab, false);
				if (item == null)
				{
					continue;
				}
				sceneManager.SetupGuildInformation(item, guildInfo, guildInfo.profile);
				// The row only shows the request; applying again is not offered here.
				GameObject button = item.FindChildPath("Button_Apply");
				if (button != null)
				{
					button.SetActive(false);
				}
			}
			m_guildListScrollView.Open(true);
		}

		private void OnClickReturn(object sender, object args)
		{
			Close(CloseStatus.Normal);
		}
	}
}
