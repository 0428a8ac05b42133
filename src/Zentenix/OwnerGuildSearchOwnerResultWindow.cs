/*
 * Shows the result of a guild invitation search and lets the user send an invitation to one found
 * team. Open stores the OpenParameter, and Setup shows the not-found panel when the result list is
 * empty. In Condition mode, Setup fills the hit count and clears the list, then the onOpen handler
 * builds one row per result, each with its own invite button. In TeamInfoId mode, Setup takes only
 * the first result and slides straight to the confirm panel. Confirming sends RequestGuildOffer
 * for m_currentUiGuildTeamInfo, and the reply dialog either closes the window or disables that
 * row's button before sliding back to the list.
 */
using System.Collections.Generic;
using UnityEngine;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class OwnerGuildSearchOwnerResultWindow : AppUIWindow
	{
		private AppUIButton m_cancelButton;
		private AppUIButton m_searchSettingButton;
		private AppUIButton m_returnButton;
		private AppUIButton m_inviteButton;
		private AppUIButton m_inviteCancelButton;
		/// <summary>
		/// These four buttons are only animation triggers. Playing list-close with confirm-open
		/// slides to the confirm panel, and list-open with confirm-close slides back.
		/// </summary>
		private AppUIButton m_listOpenTween;
		private AppUIButton m_listCloseTween;
		private AppUIButton m_confirmOpenTween;
		private AppUIButton m_confirmCloseTween;
		AppUILabel m_hitCountLabel;

		private GameObject m_foundGameObject;
		private GameObject m_notFoundGameObject;

		private AppUIScrollViewController m_ownerListScrollView;

		/// <summary>
		/// Holds one entry per row that was actually built. OnClickInvite finds a row here by
		/// comparing the clicked button with m_btn1.
		/// </summary>
		private List<OwnerGuildSceneManager.UIGuildTeamInfo> m_uiGuildTeamInfo;
		/// <summary>
		/// The team the confirm panel shows and the invite request targets; it is set in Setup or
		/// OnClickInvite.
		/// </summary>
		private OwnerGuildSceneManager.UIGuildTeamInfo m_currentUiGuildTeamInfo;

		/// <summary>
		/// Set by Open before anything else runs, and read by every later handler to tell the two
		/// modes apart.
		/// </summary>
		private OpenParameter m_openParameter;

		public enum OpenStatus
		{
			TeamInfoId,
			Condition,
		}

		public class OpenParameter
		{
			public OpenStatus openStatus;
			public SearchGuildOfferPlayer.Response searchGuildOfferPlayerResponse;
		}

		/// <summary>
		/// GoToInformation comes only from the cancel button. SearchSetting comes from the change
		/// and return buttons and from finishing or cancelling an invite in TeamInfoId mode.
		/// </summary>
		public enum CloseStatus
		{
			GoToInformation,
			SearchSetting
		}

		public OwnerGuildSearchOwnerResultWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public override void Dispose()
		{
			// The scroll view is disposed and cleared first, so a second Dispose call skips it.
			if (m_ownerListScrollView != null)
			{
				m_ownerListScrollView.Dispose();
				m_ownerListScrollView = null;
			}
			base.Dispose();
		}

		public void InitializeUI()
		{
			m_foundGameObject = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Result");
			m_notFoundGameObject = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Result_Not_Search");
			
			// 「マイチームから普通に見つける」
			m_cancelButton = GetButton("Panel_Guild_Invitation_Search_Result/Result/Button_Cancel");
			if(m_cancelButton != null)
			{
				m_cancelButton.onClick += new AppUIEventHandler(OnClickCancel);
			}

			// 「条件を変更」
			m_searchSettingButton = GetButton("Panel_Guild_Invitation_Search_Result/Result/Button_Change");
			if(m_searchSettingButton != null)
			{
				m_searchSettingButton.onClick += new AppUIEventHandler(OnClickSearchSetting);
			}

			m_inviteButton = GetButton("Panel_Guild_Invitation_Search_Result/Confirm/Button_Invite");
			if(m_inviteButton != null)
			{
				m_inviteButton.onClick += new AppUIEventHandler(OnClickInviteExecute);
			}			
			m_inviteCancelButton = GetButton("Panel_Guild_Invitation_Search_Result/Confirm/Button_Cancel");
			if(m_inviteCancelButton != null)
			{
				m_inviteCancelButton.onClick += new AppUIEventHandler(OnClickInviteCancel);
			}

			m_listOpenTween = GetAnimationControlButton("Button_In_1");
			m_listCloseTween = GetAnimationControlButton("Button_Out_1");
			m_confirmOpenTween = GetAnimationControlButton("Button_In_2");
			m_confirmCloseTween = GetAnimationControlButton("Button_Out_2");

			m_hitCountLabel = GetLabel("Panel_Guild_Invitation_Search_Result/Result/Label_Count");

			GameObject scrollView = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Result/Scroll View");
			GameObject scrollBar = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Result/Scroll Bar");
			// Created once per window; Setup calls RemoveAll on each open so rows from an earlier
			// search do not remain.
			m_ownerListScrollView = new AppUIScrollViewController(scrollView, scrollBar, false);

			// 「検索結果一致０」
			m_returnButton = GetButton("Panel_Guild_Invitation_Search_Result/Result_Not_Search/Button_Return");
			if (m_returnButton != null)
			{
				m_returnButton.onClick += new AppUIEventHandler(OnClickReturn);
			}
		
			// Row building for Condition mode happens in OnOpen, so it runs only when the base
			// window actually opens.
			onOpen += new AppUIEventHandler(OnOpen);
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// args must be an OpenParameter; any other type makes the cast throw.
		/// </summary>
		public override void Open(object args )
		{
			m_openParameter = (OpenParameter)args;
			Setup();
		}

		private void Setup()
		{
			// An empty result shows the not-found panel in either mode.
			if (m_openParameter.searchGuildOfferPlayerResponse.guildTeamInfoList.Count <= 0)
			{
				m_foundGameObject.SetActive(false);
				m_notFoundGameObject.SetActive(true);
				base.Open();
			}
			else
			{
				m_foundGameObject.SetActive(true);
				m_notFoundGameObject.SetActive(false);
				// Only index 0 is used, so a response with three teams still offers just the
				// first. No row or m_btn1 is created in this mode.
				if(m_openParameter.openStatus == OpenStatus.TeamInfoId)
				{
					m_ownerListScrollView.RemoveAll();

					OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
					// Returning here leaves the window unopened when the parent scene is not an
					// OwnerGuildSceneManager.
					if (sceneManager == null) return;

					m_uiGuildTeamInfo = new List<OwnerGuildSceneManager.UIGuildTeamInfo>();
					OwnerGuildSceneManager.UIGuildTeamInfo uiGuildTeamInfo = new OwnerGuildSceneManager.UIGuildTeamInfo();
					uiGuildTeamInfo.m_guildTeamInfo = m_openParameter.searchGuildOfferPlayerResponse.guildTeamInfoList[0];
					m_uiGuildTeamInfo.Add(uiGuildTeamInfo);
					m_currentUiGuildTeamInfo = m_uiGuildTeamInfo[0];

					GameObject windowObject = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Confirm/OwnerList");
					if(windowObject != null)
					{
						sceneManager.SetupOwnerInformation(windowObject, m_currentUiGuildTeamInfo.m_guildTeamInfo);
					}
					base.Open();

					// The tweens play after base.Open, so the user lands directly on the confirm
					// panel.
					m_listCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					m_confirmOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				}
				else
				{
					// For example, 12 results with maxDispNum 50 fill NowHitCount with "12" and
					// MaxHitCount with "50".
					if(m_hitCountLabel != null)
					{
						Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>()
						{
							{TextWildCard.NowHitCount, m_openParameter.searchGuildOfferPlayerResponse.guildTeamInfoList.Count.ToString() },
							{TextWildCard.MaxHitCount, m_openParameter.searchGuildOfferPlayerResponse.maxDispNum.ToString() },
						};
						m_hitCountLabel.Text = GetText(TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dic, false);
					}
					m_ownerListScrollView.RemoveAll();
					base.Open();
				}
			}
		}

		private void OnOpen(object sender, object args)
		{
			// TeamInfoId mode was fully prepared in Setup, so only Condition mode builds rows
			// here.
			if(m_openParameter.openStatus == OpenStatus.Condition)
			{
				OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
				if(sceneManager == null)
				{
					return;
				}

				GameObject prefab = sceneManager.GetPrefabFromName("ownerlist");
				if(prefab == null)
				{
					return;
				}

				// A new list each time keeps buttons from a previous open from matching in
				// OnClickInvite.
				m_uiGuildTeamInfo = new List<OwnerGuildSceneManager.UIGuildTeamInfo>();
				foreach (GuildTeamInfo guildTeamInfo in m_openParameter.searchGuildOfferPlayerResponse.guildTeamInfoList)
				{
					OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = new OwnerGuildSceneManager.UIGuildTeamInfo();
					uiTeamInfo.m_guildTeamInfo = guildTeamInfo;
					GameObject item = m_ownerListScrollView.AddItem(prefab, false);

					// A row whose item could not be created is skipped and never added to
					// m_uiGuildTeamInfo.
					if (item == null)
					{
						continue;
					}

					GameObject button;
					UITeamName teamNameLabel = sceneManager.SetupOwnerInformation(item, guildTeamInfo);

					// 「加入申請」ボタンの表示・挙動
					button = item.FindChildPath("Button_Invite");
					if (button != null)
					{
						button.SetActive(true);
						AppUIButton controller = new AppUIButton(button, AppUIButton.Type.None);
						// Every row gets its own AppUIButton, which is the sender that
						// OnClickInvite uses to find the row.
						controller.onClick += OnClickInvite;
						uiTeamInfo.m_btn1 = controller;
						
						// 詳細ウインドウを開いたら「加入申請」ボタンを無効化させる
						teamNameLabel.onOnCloseOwnerInformation += (_sender, _args) =>
						{
							bool isOpen = (bool)_args;
							if (isOpen)
							{
								uiTeamInfo.m_btn1.Enabled = false;
							}
						};
					}

					// 「取り消し」ボタンを無効化
					button = item.FindChildPath("Button_Backdown");
					if (button != null)
					{
						button.SetActive(false);
					}

					// 「拒否」ボタンを無効化
					button = item.FindChildPath("Button_Reject");
					if (button != null)
					{
						button.SetActive(false);
					}

					// 「承認」ボタンを無効化
					button = item.FindChildPath("Button_Approve");
					if (button != null)
					{
						button.SetActive(false);
					}

					m_uiGuildTeamInfo.Add(uiTeamInfo);

				}

				// The scroll view is opened only after all rows have been added.
				m_ownerListScrollView.Open(true);
			}
		}

		private void OnClickCancel(object sender, object args)
		{
			Close(CloseStatus.GoToInformation);
		}

		private void OnClickSearchSetting(object sender, object args)
		{
			Close(CloseStatus.SearchSetting);
		}

		private void OnClickReturn(object sender, object args)
		{
			Close(CloseStatus.SearchSetting);
		}

		private void OnClickInvite(object sender, object args)
		{
			AppUIButton btn = sender as AppUIButton;
			OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = 
				m_uiGuildTeamInfo.Find(delegate (OwnerGuildSceneManager.UIGuildTeamInfo s) { return btn.Equals(s.m_btn1); });
			if(uiTeamInfo == null)
			{
				return;
			}

			m_currentUiGuildTeamInfo = uiTeamInfo;

			OwnerGuildSceneManager sceneManager = ParentScene as OwnerGuildSceneManager;
			if(sceneManager == null)
			{
				return;
			}

			GameObject windowObject = GetGameObjectFromPath("Panel_Guild_Invitation_Search_Result/Confirm/OwnerList");
			if(windowObject != null)
			{
				// Refills the confirm panel with the chosen team before sliding to it.
				sceneManager.SetupOwnerInformation(windowObject, uiTeamInfo.m_guildTeamInfo);
			}

			m_listCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_confirmOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}

		private void OnClickInviteExecute(object sender, object args)
		{
			RequestGuildOffer request = new RequestGuildOffer();
			// Relies on m_currentUiGuildTeamInfo having been set by Setup or OnClickInvite.
			request.request.teamId = m_currentUiGuildTeamInfo.m_guildTeamInfo.teamId;
			// The handler is attached before Request so that the reply is not missed.
			request.onReceiveResponse += OnReceiveRequestGuildOffer;
			ProtocolManager.Request(request);
		}

		private void OnReceiveRequestGuildOffer(ProtocolServiceBase res)
		{
			RequestGuildOffer.Response response = res.responseObject as RequestGuildOffer.Response;
			
			// Success and error lead to different dialogs, but both callbacks do the same
			// follow-up.
			if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.Success)
			{
				string title = GetText(TextId.COMM_CONFIRM);
				string description = GetText(TextId.GUILD_INVITE_FINISH_DIALOG_MSG);
				string okBottonText = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, description, okBottonText,
				(SystemDialogManager.Button s) =>
				{
					// TeamInfoId mode has no list to go back to, so it closes. Condition mode
					// disables the invited row's button so the same team cannot be invited again.
					if(m_openParameter.openStatus == OpenStatus.TeamInfoId)
					{
						Close(CloseStatus.SearchSetting);
					}
					else
					{
						m_currentUiGuildTeamInfo.m_btn1.Enabled = false;
					}
					// Slides from the confirm panel back to the list once the dialog is dismissed.
					m_listOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					m_confirmCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
				}
				);
			}
			else
			{
				// The error dialog is picked from the response status cast to StatusCode.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(Zentenix.Define.ErrorCode.StatusCode)response.status, (SystemDialogManager.Button s) =>
					{
						if(m_openParameter.openStatus == OpenStatus.TeamInfoId)
						{
							Close(CloseStatus.SearchSetting);
						}
						else
						{
							m_currentUiGuildTeamInfo.m_btn1.Enabled = false;
						}
						m_listOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
						m_confirmCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
					});
			}
		}

		private void OnClickInviteCancel(object sender, object args)
		{
			// In TeamInfoId mode, cancelling closes the window because no list rows were built. In
			// Condition mode, it only slides back to the list.
			if(m_openParameter.openStatus == OpenStatus.TeamInfoId)
			{
				Close(CloseStatus.SearchSetting);
			}
			m_listOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_confirmCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}
	}
}
