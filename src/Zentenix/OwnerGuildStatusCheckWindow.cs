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
	public class OwnerGuildStatusCheckWindow : OwnerGuildListWindow
	{
		public enum CloseStatus
		{
			Normal,
			OpenInformation,
			GoToMain,
		}

		private AppUIButton m_returnButton;

		private GetGuildOffers.Response m_getGuildOffersResponse;

		public OwnerGuildStatusCheckWindow(AppUIControl parent, GameObject go)
			: base(parent, go)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_returnButton = GetButton("Panel_Status_Check/Button_Return");
			if (m_returnButton != null)
			{
				m_returnButton.onClick += new AppUIEventHandler(OnClickReturn);
			}

			InitializeList("Panel_Status_Check");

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
			OpenList(m_getGuildOffersResponse.guilds, m_getGuildOffersResponse.maxDispNum);
		}

		private void OnOpen(object sender, object args)
		{
			AddGuildRows(m_getGuildOffersResponse == null ? null : m_getGuildOffersResponse.guilds, (item, guildInfo) =>
			{
				// The row only shows the request; applying again is not offered here.
				GameObject button = item.FindChildPath("Button_Apply");
				if (button != null)
				{
					button.SetActive(false);
				}
			});
		}

		private void OnClickReturn(object sender, object args)
		{
			Close(CloseStatus.Normal);
		}
	}
}
