using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// ギルド勧誘オーナー検索入力ウィンドウ.
	/// The guild leader looks for owners to invite, either by team info id or by condition (all
	/// owners looking for a guild, or only friends). The search is sent as SearchGuildOfferPlayer
	/// and the result window opens with it; "change conditions" there comes back here.
	/// </summary>
	public class OwnerGuildSearchOwnerWindow : AppUIWindow
	{
		public enum CloseStatus
		{
			Normal,
			GoToMain,
		}

		/// <summary>friendType of the request: everyone, or friends only.</summary>
		private const int FriendTypeAll = 0;
		private const int FriendTypeFriend = 1;

		private AppUIButton m_cancelButton;
		private AppUIButton m_searchIdButton;
		private AppUIButton m_searchConditionButton;
		private AppUIInput m_teamInfoIdInput;
		private AppUIToggle m_friendToggle;

		private AppUIWindow m_searchOwnerResultWindow;

		public OwnerGuildSearchOwnerWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_cancelButton = GetButton("Panel_Guild_Invitation_Input/Button_Cancel");
			if (m_cancelButton != null)
			{
				m_cancelButton.onClick += new AppUIEventHandler(OnClickCancel);
			}
			m_searchIdButton = GetButton("Panel_Guild_Invitation_Input/Id/Button_Search");
			if (m_searchIdButton != null)
			{
				m_searchIdButton.onClick += new AppUIEventHandler(OnClickSearchId);
			}
			m_searchConditionButton = GetButton("Panel_Guild_Invitation_Input/Condition/Button_Search");
			if (m_searchConditionButton != null)
			{
				m_searchConditionButton.onClick += new AppUIEventHandler(OnClickSearchCondition);
			}
			m_teamInfoIdInput = GetInput("Panel_Guild_Invitation_Input/Id/Input");
			if (m_teamInfoIdInput != null)
			{
				m_teamInfoIdInput.SetKeyboardType(UIInput.KeyboardType.NumberPad);
			}
			m_friendToggle = CreateAppUIToggle("Panel_Guild_Invitation_Input/Condition/Toggle_Friend");
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		public override void Open(object args)
		{
			Open();
		}

		public override void Open()
		{
			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if (sceneManager != null)
			{
				m_searchOwnerResultWindow = sceneManager.GetWindow(OwnerGuildSceneManager.WindowType.SearchOwnerResult);
			}
			if (m_teamInfoIdInput != null)
			{
				m_teamInfoIdInput.SetString(string.Empty);
			}
			if (m_friendToggle != null)
			{
				m_friendToggle.SetToggleState(false, false);
			}
			base.Open();
		}

		private void OnClickCancel(object sender, object args)
		{
			Close(CloseStatus.Normal);
		}

		private void OnClickSearchId(object sender, object args)
		{
			int teamInfoId;
			if (m_teamInfoIdInput == null || !int.TryParse(m_teamInfoIdInput.GetString(), out teamInfoId))
			{
				// Nothing to search for: an empty or non-numeric id sends no request.
				return;
			}
			var request = new SearchGuildOfferPlayer();
			request.request.playStyle = new PlayStyle();
			request.request.friendType = FriendTypeAll;
			request.request.teamInfoId = teamInfoId;
			Search(request, OwnerGuildSearchOwnerResultWindow.OpenStatus.TeamInfoId);
		}

		private void OnClickSearchCondition(object sender, object args)
		{
			var request = new SearchGuildOfferPlayer();
			// No play-style filter: every owner looking for a guild matches.
			request.request.playStyle = new PlayStyle();
			request.request.friendType = (m_friendToggle != null && m_friendToggle.GetToggleState()) ? FriendTypeFriend : FriendTypeAll;
			Search(request, OwnerGuildSearchOwnerResultWindow.OpenStatus.Condition);
		}

		private void Search(SearchGuildOfferPlayer request, OwnerGuildSearchOwnerResultWindow.OpenStatus openStatus)
		{
			SeHandler.Play(SystemSeID.Click);
			request.onReceiveResponse += (res) =>
			{
				var response = res.responseObject as SearchGuildOfferPlayer.Response;
				if (response == null)
				{
					return;
				}
				if (response.status != (int)ErrorCode.StatusCode.Success)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status,
						(s) =>
						{
							// The team has left the guild or the guild is gone: leave the screen.
							if (response.status == (int)ErrorCode.StatusCode.EGuildNotJoinedGuild ||
								response.status == (int)ErrorCode.StatusCode.EGuildNotFoundGuild)
							{
								Close(CloseStatus.GoToMain);
							}
						}, false);
					return;
				}
				if (m_searchOwnerResultWindow != null)
				{
					var openParameter = new OwnerGuildSearchOwnerResultWindow.OpenParameter();
					openParameter.openStatus = openStatus;
					openParameter.searchGuildOfferPlayerResponse = response;
					m_searchOwnerResultWindow.onClose += OnCloseSearchOwnerResult;
					m_searchOwnerResultWindow.Open(openParameter);
				}
			};
			ProtocolManager.Request(request);
		}

		private void OnCloseSearchOwnerResult(object sender, object args)
		{
			m_searchOwnerResultWindow.onClose -= OnCloseSearchOwnerResult;
			// "Change conditions" keeps this window open for another search; going back to the
			// guild information closes it too.
			var closeStatus = (OwnerGuildSearchOwnerResultWindow.CloseStatus)args;
			if (closeStatus == OwnerGuildSearchOwnerResultWindow.CloseStatus.GoToInformation)
			{
				Close(CloseStatus.Normal);
			}
		}
	}
}
