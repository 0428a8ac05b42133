/*
 * Shows a guild's profile and lets the player send a join application to it. Open stores the
 * GuildInfo, and Setup has the scene manager fill the profile panel before opening the window. The
 * apply button sends an UpdatePrevisionMember request with the INVITE action. The response handler
 * confirms success with a dialog, hands the player's own team ID to the scene manager on
 * GUILD_PROHIBIT, or shows an error dialog.
 */
using UnityEngine;
using TextId = Zentenix.TextId;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	public class OwnerGuildAdmitInviteWindow : AppUIWindow
	{
		/// <summary>
		/// Value given to Close to report how the window ended: Cancel from the cancel button,
		/// OpenInformation after a successful application, GoToMain after GUILD_ALREADY_JOINED.
		/// </summary>
		public enum CloseStatus : int
		{
			Cancel = 0,			// キャンセル
			OpenInformation,	// 情報画面を開く
			GoToMain			// メイン画面へ戻る
		}

		///*** Private Values ***/**
		private AppUIButton m_cancelButton = null;	// キャンセルボタン
		private AppUIButton m_admitButton = null;		// 申し込みボタン

		private GuildInfo m_guildInfo = null;		//! ギルド情報

		public OwnerGuildAdmitInviteWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		/** UI初期化 */
		public void InitializeUI()
		{
			// キャンセルボタン
			m_cancelButton = GetButton("Panel_Guild_Solicitation_Apply/Button_Cancel");
			if (m_cancelButton != null)
			{
				m_cancelButton.onClick += OnClickCancel;
			}

			// 申し込みボタン
			m_admitButton = GetButton("Panel_Guild_Solicitation_Apply/Button_Apply");
			if (m_admitButton != null)
			{
				m_admitButton.onClick += OnClickAdmit;
			}
		}

		/** 更新 */
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/** ウィンドウを開く */
		public override void Open(object args)
		{
			// The stored GuildInfo supplies the profile, the request's guildId and the guild name
			// in the success message.
			m_guildInfo = args as GuildInfo;

			Setup();
		}

		/** 再設定 */
		private void Setup()
		{
			OwnerGuildSceneManager OwnerSceneManager = (OwnerGuildSceneManager)ParentScene;
			if (OwnerSceneManager == null)
			{
				return;
			}

			// If either the scene manager or this profile root is missing, Setup returns before
			// Open(), so the window is not shown.
			GameObject baseInformationRoot = GetGameObjectFromPath("Panel_Guild_Solicitation_Apply/Guild_Profile");
			if (baseInformationRoot == null)
			{
				return;
			}

			OwnerSceneManager.SetupGuildInformation(baseInformationRoot, m_guildInfo, m_guildInfo.profile, false);

			Open();
		}

		/** キャンセルボタン押下時の挙動 */
		private void OnClickCancel(object sender, object args)
		{
			// 前の画面を呼び出す
			Close(CloseStatus.Cancel);
		}

		/** 申し込みボタン押下時の挙動 */
		private void OnClickAdmit(object sender, object args)
		{
			UpdatePrevisionMember request = new UpdatePrevisionMember();
			// The guild ID comes from the GuildInfo passed to Open.
			request.request.guildId = m_guildInfo.guildId;
			request.request.action = Zentenix.ProtocolService.GetGuildInfo.MemberUpdateAction.INVITE;
			request.onReceiveResponse += OnReceiveUpdatePrevisionMember;
			ProtocolManager.Request(request);
		}

		/** 申し込みパケット受信時の挙動 */
		private void OnReceiveUpdatePrevisionMember(ProtocolServiceBase res)
		{
			UpdatePrevisionMember.Response response = res.responseObject as UpdatePrevisionMember.Response;
			// A response of another type is ignored with no dialog and no close.
			if (response == null)
			{
				return;
			}

			if (response.status == (int)StatusCode.SUCCESS)
			{
				var title = GetText(TextId.COMM_CONFIRM);

				var dictionary = new System.Collections.Generic.Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.GUILD_NAME,	m_guildInfo.guildName },
				};

				// 申請を受け付けました。後日結果が届きますので少々お待ちください。
				var text = GetText(TextId.GUILD_SEARCH_JOIN_DIALOG_MSG, dictionary, true);
				// The dialog button uses the GUILD_TOP_BTN label, and pressing it closes with
				// OpenInformation.
				var ok = GetText(TextId.GUILD_TOP_BTN);

				// ギルド申請を行いました。
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					title,
					text,
					ok,
					(button) =>
					{
						Close(CloseStatus.OpenInformation);
					},
					false,
					false
				);
			}
			else if(response.status == (int)StatusCode.GUILD_PROHIBIT)
			{
				// ギルド脱退出来ない時間です
				// このギルドのメンバーに空きが無いです
				OwnerGuildSceneManager OwnerSceneManager = ParentScene as OwnerGuildSceneManager;
				if (OwnerSceneManager != null)
				{
					// Here the team ID is the signed-in player's own team from ApplicationModel,
					// not a team held by this window.
					OwnerSceneManager.RequestGetGuildSubscriptionLimit(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status,
					(button) =>
					{
						// Only GUILD_ALREADY_JOINED closes the window after the error dialog;
						// other errors leave it open on the profile.
						if(response.status == (int)StatusCode.GUILD_ALREADY_JOINED)
						{
							// メイン画面へ遷移
							Close(CloseStatus.GoToMain);
						}
					}
				, false);
			}
		}
	}	// end OwnerGuildAdmitInviteWindow
}
