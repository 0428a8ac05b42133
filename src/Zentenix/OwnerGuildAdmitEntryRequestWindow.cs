/*
 * Drives a two-mode dialog in which a guild owner approves or rejects a team's join request. Open
 * takes an object array of mode, requesting team and guild info response. Setup fills the owner
 * panel, activates one of two subpanels and opens the window. Each execute button sends an
 * UpdatePrevisionMemberLeader request with the matching action. The response handler then shows a
 * result dialog, hands the team ID to the scene manager on GUILD_PROHIBIT, or shows an error
 * dialog. Close receives the team info after success and null after a cancel.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	public class OwnerGuildAdmitEntryRequestWindow : AppUIWindow
	{
		// 画面表示モード
		public enum OpenStatus : int
		{
			/// <summary>
			/// Values arrive as the first element of the Open arguments and are cast to this enum;
			/// anything other than Admit takes the reject path in Setup.
			/// </summary>
			Admit = 0,	// 承認画面
			Reject = 1	// 拒否画面
		}

		/** Private Values */
		private AppUIButton m_admitCancelButton = null;		// 承認画面キャンセルボタン
		private AppUIButton m_admitExecuteButton = null;		// 承認画面実行ボタン
		private AppUIButton m_rejectCancelButton = null;		// 拒否画面キャンセルボタン
		private AppUIButton m_rejectExecuteButton = null;		// 拒否画面実行ボタン
		private AppUILabel m_memberNumLabel = null;			// 承認時文言
		/** Public Values */
		public GameObject m_admitGameObject = null;			//! 承認画面ゲームオブジェクト
		public GameObject m_rejectGameObject = null;			//! 拒否画面ゲームオブジェクト
		private GuildTeamInfo m_guildTeamInfo = null;								//! ギルドオーナー情報
		/// <summary>
		/// Captured at Open; its memberCount feeds the current count in both the approve caption
		/// and the success message.
		/// </summary>
		private GetGuildInfo.Response m_getGuildInfoResponse = null;

		public OwnerGuildAdmitEntryRequestWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			// Runs in the constructor, so the buttons are bound once per window instance; a button
			// not found at its path is left unbound.
			InitializeUI();
		}

		/** UI初期化 */
		public void InitializeUI()
		{
			// 承認画面キャンセルボタン
			m_admitCancelButton = GetButton("Panel_Guild_Invitation_Decide/Approve/Button_Cancel");
			if (m_admitCancelButton != null)
			{
				m_admitCancelButton.onClick += OnClickAdmitCancel;
			}

			// 承認画面実行ボタン
			m_admitExecuteButton = GetButton("Panel_Guild_Invitation_Decide/Approve/Button_Approve");
			if (m_admitExecuteButton != null)
			{
				m_admitExecuteButton.onClick += OnClickAdmitExecute;
			}

			// 拒否画面キャンセルボタン
			m_rejectCancelButton = GetButton("Panel_Guild_Invitation_Decide/Reject/Button_Cancel");
			if (m_rejectCancelButton != null)
			{
				m_rejectCancelButton.onClick += OnClickRejectCancel;
			}

			// 拒否画面実行ボタン
			m_rejectExecuteButton = GetButton("Panel_Guild_Invitation_Decide/Reject/Button_Reject");
			if (m_rejectExecuteButton != null)
			{
				m_rejectExecuteButton.onClick += OnClickRejectExecute;
			}

			// Only the approve panel has this caption; Setup fills it with the current and maximum
			// member counts.
			m_memberNumLabel = GetLabel("Panel_Guild_Invitation_Decide/Approve/Label_Caption");

			// 各ゲームオブジェクト取得
			m_admitGameObject = GetGameObjectFromPath("Panel_Guild_Invitation_Decide/Approve");
			m_rejectGameObject = GetGameObjectFromPath("Panel_Guild_Invitation_Decide/Reject");
		}

		/** 更新 */
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/** ウィンドウを開く */
		public override void Open(object args)
		{
			// args must be an object array with at least three items in this order: the mode, a
			// GuildTeamInfo and a GetGuildInfo.Response. The last two use as, so a wrong type
			// gives null instead of throwing.
			object[] datas = (object[])args;
			OpenStatus openStatus = (OpenStatus)(int)datas[0];
			m_guildTeamInfo = datas[1] as GuildTeamInfo;
			m_getGuildInfoResponse = datas[2] as GetGuildInfo.Response;

			Setup(openStatus);
		}

		/** 再設定 */
		private void Setup(OpenStatus openStatus)
		{
			// A hard cast: a ParentScene of another type throws InvalidCastException, while a null
			// scene returns early and leaves the window unopened.
			OwnerGuildSceneManager OwnerSceneManager = (OwnerGuildSceneManager)ParentScene;
			if (OwnerSceneManager == null)
			{
				return;
			}

			// 共通情報
			GetCommonGuildInfo.Response guildInfoResponse = OwnerSceneManager.GetCommonGuildInfoResponse();

			// 承認画面
			if (openStatus == OpenStatus.Admit)
			{
				if (m_memberNumLabel != null)
				{
					// Fills the caption wildcards; for example, memberCount 18 and maxMember 20
					// show 18 as the current count and 20 as the maximum.
					Dictionary<TextWildCard, string> dictExchange = new Dictionary<TextWildCard, string>()
					{
						{ TextWildCard.GUILD_NOW_COUNT,			m_getGuildInfoResponse.guildInfo.memberCount.ToString() },
						{ TextWildCard.GUILD_MAX_COUNT,			guildInfoResponse.maxMember.ToString() },
					};

					m_memberNumLabel.Text = GetText(TextId.GUILD_JOIN_REQUEST_APPROVAL_DIALOG_MSG, dictExchange, false);
				}

				// オーナー情報
				GameObject memberInformationRoot = GetGameObjectFromPath("Panel_Guild_Invitation_Decide/Approve/OwnerList");
				if (memberInformationRoot != null)
				{
					OwnerSceneManager.SetupOwnerInformation(memberInformationRoot, m_guildTeamInfo);
				}

				m_admitGameObject.SetActive(true);
				m_rejectGameObject.SetActive(false);
			}
			// 拒否画面
			else
			{
				// オーナー情報
				GameObject memberInformationRoot = GetGameObjectFromPath("Panel_Guild_Invitation_Decide/Reject/OwnerList");
				if (memberInformationRoot != null)
				{
					OwnerSceneManager.SetupOwnerInformation(memberInformationRoot, m_guildTeamInfo);
				}

				m_admitGameObject.SetActive(false);
				m_rejectGameObject.SetActive(true);
			}

			// The base Open() runs only after the panels are prepared, and only when a scene
			// manager exists.
			Open();
		}

		/** 承認キャンセルボタン押下時の挙動 */
		private void OnClickAdmitCancel(object sender, object args)
		{
			// Closing with null marks a cancel, unlike the success paths, which pass the team
			// info.
			Close(null);
		}

		/** 承認実行ボタン押下時の挙動 */
		private void OnClickAdmitExecute(object sender, object args)
		{
			// パケット送信
			UpdatePrevisionMemberLeader request = new UpdatePrevisionMemberLeader();
			request.request.teamId = m_guildTeamInfo.teamId;
			// ADMIT selects approval; the reject button sends the same request type with REJECT.
			request.request.action = GetGuildInfo.MemberUpdateAction.ADMIT;
			request.onReceiveResponse += OnReceiveUpdatePrevisionMemberLeaderAdmit;
			ProtocolManager.Request(request);
		}

		/** 承認実行パケット受信時の挙動 */
		private void OnReceiveUpdatePrevisionMemberLeaderAdmit(ProtocolServiceBase res) {
			// The status picks one of three paths: success dialog, subscription-limit request, or
			// error dialog.
			UpdatePrevisionMemberLeader.Response response = res.responseObject as UpdatePrevisionMemberLeader.Response;
			if (response.status == (int)StatusCode.SUCCESS)
			{
				OwnerGuildSceneManager OwnerSceneManager = (OwnerGuildSceneManager)ParentScene;
				GetCommonGuildInfo.Response guildInfoResponse = OwnerSceneManager.GetCommonGuildInfoResponse();

				// 確認
				string title = GetText(TextId.COMM_CONFIRM);

				// m_getGuildInfoResponse was captured at Open and is not refreshed, so the new
				// member is added locally; for example, 18 of 20 before becomes 19 of 20 in the
				// message.
				Dictionary<TextWildCard, string> dictExchange = new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.GUILD_NOW_COUNT,			(m_getGuildInfoResponse.guildInfo.memberCount + 1).ToString() },
					{ TextWildCard.GUILD_MAX_COUNT,			guildInfoResponse.maxMember.ToString() },
				};

				// 申請を承認する
				string text = GetText(TextId.GUILD_JOIN_REQUEST_APPROVAL_FINISH_DIALOG_MSG, dictExchange, false);
				// OK
				string ok = GetText(TextId.COMM_OK);

				// The window closes only when the player dismisses the dialog, passing the team
				// info as the result.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton
				(
					title,
					text,
					ok,
					(button) =>
					{
						// 承認完了報告
						Close(m_guildTeamInfo);
					},
					false,
					false
				);
			}
			else if(response.status == (int)StatusCode.GUILD_PROHIBIT)
			{
				// ギルド脱退出来ない時間です
				// このギルドのメンバーに空きが無いです
				OwnerGuildSceneManager OwnerSceneManager = (OwnerGuildSceneManager)ParentScene;
				if (OwnerSceneManager != null)
				{
					// This path shows nothing itself and leaves the window open; it only hands the
					// team ID to the scene manager.
					OwnerSceneManager.RequestGetGuildSubscriptionLimit(m_guildTeamInfo.teamId);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(StatusCode)response.status
					, (button) =>
					{
						// Only GUILD_NOT_FOUND closes the window after the error dialog; other
						// errors leave it open.
						if (response.status == (int)StatusCode.GUILD_NOT_FOUND)
						{
							Close(null);
						}
					}
					, false
				);
			}
		}

		/** 拒否キャンセルボタン押下時の挙動 */
		private void OnClickRejectCancel(object sender, object args)
		{
			Close(null);
		}

		/** 拒否実行ボタン押下時の挙動 */
		private void OnClickRejectExecute(object sender, object args)
		{
			// パケット送信
			UpdatePrevisionMemberLeader request = new UpdatePrevisionMemberLeader();
			request.request.teamId = m_guildTeamInfo.teamId;
			request.request.action = GetGuildInfo.MemberUpdateAction.REJECT;
			request.onReceiveResponse += OnReceiveUpdatePrevisionMemberLeaderReject;
			ProtocolManager.Request(request);
		}

		/** 拒否実行パケット受信時の挙動 */
		private void OnReceiveUpdatePrevisionMemberLeaderReject(ProtocolServiceBase res)
		{
			UpdatePrevisionMemberLeader.Response response = res.responseObject as UpdatePrevisionMemberLeader.Response;
			// A reject success needs no member counts, so its message has no wildcards.
			if (response.status == (int)StatusCode.SUCCESS)
			{
				// 確認
				string title = GetText(TextId.COMM_CONFIRM);

				// 申請を拒否する
				string text = GetText(TextId.GUILD_JOIN_REQUEST_REJECT_FINISH_DIALOG_MSG);
				// OK
				string ok = GetText(TextId.COMM_OK);

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					title,
					text,
					ok,
					(button) =>
					{
						// As with approval, the team info is the close result, and closing waits
						// for the dialog button.
						Close(m_guildTeamInfo);
					},
					false,
					false
				);

			}
			else if(response.status == (int)StatusCode.GUILD_PROHIBIT)
			{
				// ギルド脱退出来ない時間です
				// このギルドのメンバーに空きが無いです
				OwnerGuildSceneManager OwnerSceneManager = (OwnerGuildSceneManager)ParentScene;
				if (OwnerSceneManager != null)
				{
					OwnerSceneManager.RequestGetGuildSubscriptionLimit(m_guildTeamInfo.teamId);
				}
			}
			else
			{
				// No callback is given, so the window stays open after any error dialog here.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(StatusCode)response.status
					, null
					, false
				);
			}
		}
	}
}
