/*
 * Shows a guild top screen and sends its buttons on to the establish, search, invite-setting and
 * status-check windows that the parent OwnerGuildSceneManager supplies. Open only sends
 * GetUnassignedGuildInfo; the window is shown from Setup once a successful response arrives, and
 * later re-fetches run Setup again without reopening it. The request toggle edits a local
 * needOffer copy. Each of the five action buttons (not the banner) first compares that copy with
 * the server value: when they differ, it sends UpdateGuildOfferSetting and records its step, which
 * the update's response handler then performs. Child windows' close handlers are added on each
 * opening and removed when that window closes.
 */
using UnityEngine;

namespace Zentenix
{
	public class OwnerGuildTopWindow : AppUIWindow
	{
		/// <summary>
		/// 閉じるステータス
		/// </summary>
		public enum CloseStatus
		{
			/// <summary>
			/// 通常遷移
			/// </summary>
			SceneFinish = 0,
			/// <summary>
			/// 遷移後にお知らせウィンドウを開く
			/// </summary>
			OpenInformation,
			/// <summary>
			/// 前のシーンに戻る (SceneFinish の別名)
			/// </summary>
			ReturnPrevScene = SceneFinish,
		}

		// リクエストトグル変更後のステータス
		enum ChangeRequestToggleAfterStatus
		{
			/// <summary>
			/// None means no step is waiting on an offer-setting update; each other value names the
			/// step OnReceiveUpdateGuildOfferSetting runs after the server accepts the update.
			/// </summary>
			None = 0,
			Close,      // Closeボタンが押された
			Establish,  // 立ち上げるボタンが押された
			Search,     // 参加するボタンが押された
			IviteSetting,// 招待設定ボタンが押された
			Confirm
		}

		/// <summary>
		/// Set by a button handler just before it sends UpdateGuildOfferSetting, and reset to None
		/// on Open.
		/// </summary>
		ChangeRequestToggleAfterStatus m_changeRequestToggleAfterStatus;
		AppUIButton m_closeButton;
		AppUIButton m_establishButton;
		AppUIButton m_searchButton;
		AppUIButton m_inviteSettingButton;
		AppUIButton m_confirmButton;
		AppUIButton m_bannerButton;
		AppUILabel m_confirmCountLabel;
		AppUIWindow m_establishWindow;
		AppUIWindow m_statusCheckWindow;
		AppUIWindow m_searchWindow;
		AppUIWindow m_inviteSettingWindow;
		UIToggle m_requestToggle;
		GameObject m_confirmIconGameObject;
		GameObject m_bannerGameObject;
		/// <summary>
		/// Unsent needOffer value driven by the request toggle: 0 while the toggle is on, 1 while
		/// it is off. When it differs from the cached response's needOffer, a button saves it
		/// before acting.
		/// </summary>
		int m_needOffser;
		/// <summary>
		/// Guards base.Open in Setup, so only the first successful fetch after Open shows the
		/// window; later fetches only refresh its contents.
		/// </summary>
		bool isOpened = false;

		// プロトコルのレスポンス
		ProtocolService.GetUnassignedGuildInfo.Response m_getUnassignedGuildInfoResponse = null;

		/// <summary>
		/// Controls are looked up and wired at once, so the hierarchy paths used in InitializeUI
		/// must already exist on go.
		/// </summary>
		public OwnerGuildTopWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		/// <summary>
		/// Each button is subscribed only if it is found at its path.
		/// </summary>
		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_OwnerGuild_Top/Select/Button_Close");
			if (m_closeButton != null) m_closeButton.onClick += OnClickClose;

			m_establishButton = GetButton("Panel_OwnerGuild_Top/Select/Button_Establishment");
			if (m_establishButton != null) m_establishButton.onClick += OnClickEstablish;

			m_searchButton = GetButton("Panel_OwnerGuild_Top/Select/Button_Search");
			if (m_searchButton != null) m_searchButton.onClick += OnClickSearch;

			m_inviteSettingButton = GetButton("Panel_OwnerGuild_Top/Solicitation/Button_Change");
			if (m_inviteSettingButton != null) m_inviteSettingButton.onClick += OnClickInviteSetting;

			m_confirmButton = GetButton("Panel_OwnerGuild_Top/Confirmation/Button_Confirmation");
			if (m_confirmButton != null) m_confirmButton.onClick += OnClickConfirm;

			m_bannerButton = GetButton("Panel_OwnerGuild_Top/Button_Banner");
			if (m_bannerButton != null) m_bannerButton.onClick += OnClickBanner;

			GameObject requestToggleObj = GetGameObjectFromPath("Panel_OwnerGuild_Top/Solicitation/Toggle");
			if (requestToggleObj != null)
			{
				m_requestToggle = requestToggleObj.GetComponent<UIToggle>();
				// A toggle change only updates m_needOffser; nothing is sent until one of the
				// action buttons is pressed.
				EventDelegate.Add(m_requestToggle.onChange, OnChangeRequest);
			}

			m_confirmCountLabel = GetLabel("Panel_OwnerGuild_Top/Confirmation/Button_Confirmation/Count/Label_Count");
			m_confirmIconGameObject = GetGameObjectFromPath("Panel_OwnerGuild_Top/Confirmation/Button_Confirmation/Count");

			m_bannerGameObject = GetGameObjectFromPath("Panel_OwnerGuild_Top/Banner");

			onOpen += OnOpen;
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		public override void Open(object args)
		{
			// 未加入ギルド詳細情報取得リクエスト
			var request = new ProtocolService.GetUnassignedGuildInfo();
			request.onReceiveResponse += OnReceiveGetUnassignedGuildInfo;
			ProtocolManager.Request(request);

			// Clears any step left from an earlier opening, so no earlier step is replayed.
			m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.None;
			SeHandler.Play(SeKey.Button);

			// Lets the next successful Setup call base.Open.
			isOpened = false;
		}

		/// <summary>
		/// Caches the response that every later button handler reads. Status 0 fills the screen;
		/// any other status shows the error dialog and closes with SceneFinish once it is
		/// dismissed.
		/// </summary>
		void OnReceiveGetUnassignedGuildInfo(ProtocolService.ProtocolServiceBase res)
		{
			m_getUnassignedGuildInfoResponse = res.responseObject as ProtocolService.GetUnassignedGuildInfo.Response;

			if (m_getUnassignedGuildInfoResponse.status == 0)
			{
				Setup();
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)m_getUnassignedGuildInfoResponse.status,
					(button) =>
					{
						Close(CloseStatus.SceneFinish);
					});
			}
		}

		/// <summary>
		/// A null response does nothing, and an error status closes the window after its dialog.
		/// </summary>
		void OnReceiveUpdateGuildOfferSetting(ProtocolService.ProtocolServiceBase res)
		{
			var response = res.responseObject as ProtocolService.UpdateGuildOfferSetting.Response;
			if (response != null)
			{
				if (response.status == 0)
				{
					// Copies the saved value into the cache so later clicks find no difference.
					// For example, with server value 1 and the toggle switched on, m_needOffser is
					// 0; Search sends 0, and on status 0 needOffer becomes 0 and ToSearch runs.
					m_getUnassignedGuildInfoResponse.needOffer = m_needOffser;

					// None has no case, so a success with no recorded step only updates the cache.
					switch (m_changeRequestToggleAfterStatus)
					{
						case ChangeRequestToggleAfterStatus.Close:
							Close(CloseStatus.SceneFinish);
							break;
						case ChangeRequestToggleAfterStatus.Establish:
							ToEstablish();
							break;
						case ChangeRequestToggleAfterStatus.Search:
							ToSearch();
							break;
						case ChangeRequestToggleAfterStatus.IviteSetting:
							ToInviteSetting();
							break;
						case ChangeRequestToggleAfterStatus.Confirm:
							ToStatusCheck();
							break;
					}

				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
						(Zentenix.Define.ErrorCode.StatusCode)response.status,
						(button) =>
						{
							Close(CloseStatus.SceneFinish);
						});
				}
			}
		}

		void Setup()
		{
			OwnerGuildSceneManager ownerGuildSceneManager = (OwnerGuildSceneManager)ParentScene;

			if (ownerGuildSceneManager != null)
			{
				m_establishWindow = ownerGuildSceneManager.GetWindow(OwnerGuildSceneManager.WindowType.Establish);
				m_statusCheckWindow = ownerGuildSceneManager.GetWindow(OwnerGuildSceneManager.WindowType.StatusCheck);
				m_searchWindow = ownerGuildSceneManager.GetWindow(OwnerGuildSceneManager.WindowType.Search);
				m_inviteSettingWindow = ownerGuildSceneManager.GetWindow(OwnerGuildSceneManager.WindowType.InviteSetting);
			}

			// Count badge: with guildNoticeNum 3 the label reads 3 and the icon shows; with 0 the
			// whole icon is hidden.
			if (m_getUnassignedGuildInfoResponse.guildNoticeNum > 0)
			{
				if (m_confirmCountLabel != null)
				{
					m_confirmCountLabel.Text = m_getUnassignedGuildInfoResponse.guildNoticeNum.ToString();
				}
				m_confirmIconGameObject.SetActive(true);
			}
			else
			{
				m_confirmIconGameObject.SetActive(false);
			}

			// The toggle is on exactly when needOffer is 0, the same encoding OnChangeRequest
			// uses. m_needOffser is then assigned directly so the two start out equal, which drops
			// any unsaved toggle change.
			m_requestToggle.Set(m_getUnassignedGuildInfoResponse.needOffer == 0);
			m_needOffser = m_getUnassignedGuildInfoResponse.needOffer;

			if (m_bannerGameObject != null)
			{
				var tex = m_bannerGameObject.GetComponent<UITexture>();
				// Clears the texture from any earlier call before BannerManager is asked to set
				// the banner at the common guild info's path.
				tex.mainTexture = null;

				var ownerGuildInfo = ownerGuildSceneManager.GetCommonGuildInfoResponse();
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(tex, BannerManager.Scene.OwnerGuild, ownerGuildInfo.guildIntroBanner.path);
			}

			if (!isOpened)
			{
				isOpened = true;
				base.Open();
			}
		}

		/// <summary>
		/// Starts the guild-info first-time description only when FirstDescriptionCheck allows it,
		/// then switches the BGM to the team track.
		/// </summary>
		void OnOpen(object sender, object args)
		{
			if (FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.GuildInfo))
			{
				FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.GuildInfo, null);
			}

			MonoBehaviourSingleton<BgmSelector>.Instance.ChangeBgm(BgmSelector.Bgm.Team);
		}

		/// <summary>
		/// Pattern shared by the five action handlers. An unsaved toggle value is sent along with
		/// the cached comment and playStyle, and the action waits for the response; otherwise the
		/// action runs at once.
		/// </summary>
		void OnClickClose(object sender, object args)
		{
			if (m_getUnassignedGuildInfoResponse.needOffer != m_needOffser)
			{
				m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.Close;

				var request = new ProtocolService.UpdateGuildOfferSetting();
				request.request.needOffer = m_needOffser;
				request.request.comment = m_getUnassignedGuildInfoResponse.comment;
				request.request.playStyle = m_getUnassignedGuildInfoResponse.playStyle;
				request.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;
				ProtocolManager.Request(request);
			}
			else
			{
				Close(CloseStatus.SceneFinish);
			}
		}

		/// <summary>
		/// Same save-then-act pattern as OnClickClose, with Establish as the recorded step.
		/// </summary>
		void OnClickEstablish(object sender, object args)
		{
			if (m_getUnassignedGuildInfoResponse.needOffer != m_needOffser)
			{
				m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.Establish;

				var request = new ProtocolService.UpdateGuildOfferSetting();
				request.request.needOffer = m_needOffser;
				request.request.comment = m_getUnassignedGuildInfoResponse.comment;
				request.request.playStyle = m_getUnassignedGuildInfoResponse.playStyle;
				request.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;
				ProtocolManager.Request(request);
			}
			else
			{
				ToEstablish();
			}
		}

		/// <summary>
		/// Passes the cached info response to the establish window. Its close handler is added here
		/// and removed in OnCloseEstablish, so each opening holds one subscription.
		/// </summary>
		void ToEstablish()
		{
			if (m_establishWindow != null)
			{
				m_establishWindow.onClose += OnCloseEstablish;
				m_establishWindow.Open(m_getUnassignedGuildInfoResponse);
			}
		}

		void OnClickSearch(object sender, object args)
		{
			if (m_getUnassignedGuildInfoResponse.needOffer != m_needOffser)
			{
				m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.Search;

				var request = new ProtocolService.UpdateGuildOfferSetting();
				request.request.needOffer = m_needOffser;
				request.request.comment = m_getUnassignedGuildInfoResponse.comment;
				request.request.playStyle = m_getUnassignedGuildInfoResponse.playStyle;
				request.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;
				ProtocolManager.Request(request);
			}
			else
			{
				ToSearch();
			}
		}

		void ToSearch()
		{
			if (m_searchWindow != null)
			{
				m_searchWindow.SkipClose();
				m_searchWindow.onClose += OnCloseSearch;
				m_searchWindow.Open(null);
			}
		}

		void OnClickInviteSetting(object sender, object args)
		{
			if (m_getUnassignedGuildInfoResponse.needOffer != m_needOffser)
			{
				m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.IviteSetting;

				var request = new ProtocolService.UpdateGuildOfferSetting();
				request.request.needOffer = m_needOffser;
				request.request.comment = m_getUnassignedGuildInfoResponse.comment;
				request.request.playStyle = m_getUnassignedGuildInfoResponse.playStyle;
				request.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;
				ProtocolManager.Request(request);
			}
			else
			{
				ToInviteSetting();
			}
		}

		/// <summary>
		/// Passes an object array holding the cached response and the local needOffer value.
		/// Nothing opens if the parent is not an OwnerGuildSceneManager or the window was not
		/// found.
		/// </summary>
		void ToInviteSetting()
		{
			OwnerGuildSceneManager ownerGuildSceneManager = ParentScene as OwnerGuildSceneManager;
			if (ownerGuildSceneManager != null)
			{
				object[] argObj = { m_getUnassignedGuildInfoResponse, m_needOffser };
				if (m_inviteSettingWindow != null)
				{
					m_inviteSettingWindow.onClose += OnCloseInviteSetting;
					m_inviteSettingWindow.Open(argObj);
					SeHandler.Play(SeKey.Button);
				}
			}
		}

		void OnClickConfirm(object sender, object args)
		{
			if (m_getUnassignedGuildInfoResponse.needOffer != m_needOffser)
			{
				m_changeRequestToggleAfterStatus = ChangeRequestToggleAfterStatus.Confirm;

				var request = new ProtocolService.UpdateGuildOfferSetting();
				request.request.needOffer = m_needOffser;
				request.request.comment = m_getUnassignedGuildInfoResponse.comment;
				request.request.playStyle = m_getUnassignedGuildInfoResponse.playStyle;
				request.onReceiveResponse += OnReceiveUpdateGuildOfferSetting;
				ProtocolManager.Request(request);
			}
			else
			{
				ToStatusCheck();
			}
		}

		/// <summary>
		/// The button sound plays only when the status-check window exists.
		/// </summary>
		void ToStatusCheck()
		{
			if (m_statusCheckWindow != null)
			{
				m_statusCheckWindow.onClose += OnCloseStatusCheck;
				m_statusCheckWindow.Open(null);
				SeHandler.Play(SeKey.Button);
			}
		}

		/// <summary>
		/// Opens the banner URL from the common guild info in a web view, without first saving the
		/// toggle.
		/// </summary>
		void OnClickBanner(object sender, object args)
		{
			OwnerGuildSceneManager ownerGuildSceneManager = ParentScene as OwnerGuildSceneManager;

			if (ownerGuildSceneManager != null)
			{
				var ownerGuildCommonInfo = ownerGuildSceneManager.GetCommonGuildInfoResponse();
				WebViewHelper.Open(ownerGuildCommonInfo.guildIntroBanner.url);
			}
		}

		/// <summary>
		/// Converts the toggle into the needOffer encoding: on gives 0, off gives 1.
		/// </summary>
		void OnChangeRequest()
		{
			if (m_requestToggle.value)
			{
				m_needOffser = 0;
			}
			else
			{
				m_needOffser = 1;
			}
		}

		/// <summary>
		/// Unsubscribes first so that reopening does not stack handlers. Update re-fetches the
		/// guild info, whose response reruns Setup without reopening the window; GoToMain closes
		/// the window; any other status leaves the screen unchanged.
		/// </summary>
		void OnCloseInviteSetting(object sender, object args)
		{
			if (m_inviteSettingWindow != null)
			{
				m_inviteSettingWindow.onClose -= OnCloseInviteSetting;
			}

			var closeStatus = (OwnerGuildInviteSettingWindow.CloseStaus)args;

			if (closeStatus == OwnerGuildInviteSettingWindow.CloseStaus.Update)
			{

				var request = new ProtocolService.GetUnassignedGuildInfo();
				request.onReceiveResponse += OnReceiveGetUnassignedGuildInfo;
				ProtocolManager.Request(request);
			}
			else if (closeStatus == OwnerGuildInviteSettingWindow.CloseStaus.GoToMain)
			{
				Close(CloseStatus.SceneFinish);
			}
		}

		/// <summary>
		/// Unlike the invite-setting handler, every status other than OpenInformation and GoToMain
		/// triggers a re-fetch.
		/// </summary>
		void OnCloseStatusCheck(object sender, object args)
		{
			if (m_statusCheckWindow != null)
			{
				m_statusCheckWindow.onClose -= OnCloseStatusCheck;
			}

			var closeStatus = (OwnerGuildStatusCheckWindow.CloseStatus)args;

			if (closeStatus == OwnerGuildStatusCheckWindow.CloseStatus.OpenInformation)
			{
				Close(CloseStatus.OpenInformation);
			}
			else if (closeStatus == OwnerGuildStatusCheckWindow.CloseStatus.GoToMain)
			{
				Close(CloseStatus.SceneFinish);
			}
			else
			{
				var request = new ProtocolService.GetUnassignedGuildInfo();
				request.onReceiveResponse += OnReceiveGetUnassignedGuildInfo;
				ProtocolManager.Request(request);
			}
		}

		/// <summary>
		/// Only OpenInformation and GoToMain close this window; any other status returns to the top
		/// screen without refreshing it.
		/// </summary>
		void OnCloseEstablish(object sender, object args)
		{
			if (m_establishWindow != null)
			{
				m_establishWindow.onClose -= OnCloseEstablish;
			}
			var closeStatus = (OwnerGuildEstablishWindow.CloseStatus)args;

			if (closeStatus == OwnerGuildEstablishWindow.CloseStatus.OpenInformation)
			{
				Close(CloseStatus.OpenInformation);
			}
			else if (closeStatus == OwnerGuildEstablishWindow.CloseStatus.GoToMain)
			{
				Close(CloseStatus.SceneFinish);
			}
		}

		/// <summary>
		/// Maps statuses the same way as OnCloseEstablish: OpenInformation closes with
		/// OpenInformation, and GoToMain closes with SceneFinish.
		/// </summary>
		void OnCloseSearch(object sender, object args)
		{
			if (m_searchWindow != null)
			{
				m_searchWindow.onClose -= OnCloseSearch;
			}

			var closeStatus = (OwnerGuildSearchWindow.CloseStatus)args;

			if (closeStatus == OwnerGuildSearchWindow.CloseStatus.OpenInformation)
			{
				Close(CloseStatus.OpenInformation);
			}
			if (closeStatus == OwnerGuildSearchWindow.CloseStatus.GoToMain)
			{
				Close(CloseStatus.SceneFinish);
			}
		}
	}
}
