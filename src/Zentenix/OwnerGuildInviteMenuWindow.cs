/*
 * Shows the guild leader's two lists: invitations the guild has sent, and join requests waiting
 * for approval. One sidebar toggle picks which list is active. Open takes the guild-info response,
 * sets the new-request badge and asks the server for the active list. The response handlers build
 * the count label and clear the scroll view, then fill rows in OnOpen, showing the window on the
 * first success. Row buttons cancel an invitation through a confirm dialog, or open a separate
 * approval window. A result from that window disables the row and refreshes the guild info, which
 * changes the status passed on close.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class OwnerGuildInviteMenuWindow : AppUIWindow
    {
		#region UI
		// ========================================
		// UI

		private AppUIButton m_closeButton;					// 「閉じる」ボタン	

		/// <summary>
		/// The UIToggle on this button decides the tab: when its value is true, Open fetches and
		/// OnOpen builds the invitation list; otherwise both use the pending-request list.
		/// </summary>
		private AppUIButton m_InviteButton;				//	招待選択ボタン
		private AppUIButton m_admitWait;						//	承認待ち一覧ボタン

		/// <summary>
		/// The four tween buttons are played in pairs to switch tabs: open 1 with close 2 shows the
		/// invitation panel, and close 1 with open 2 shows the pending panel.
		/// </summary>
		private AppUIButton m_InviteOpenTween;				//	招待選択ボタン
		private AppUIButton m_InviteCloseTween;				//	招待選択ボタン
		
		private AppUIButton m_admitWaitOpenTween;				//	承認待ち一覧ボタン
		private AppUIButton m_admitWaitCloseTween;				//	承認待ち一覧ボタン

		private AppUILabel m_inviteCountLabel;						//	招待選択ラベル
		
		private AppUILabel m_admitWaitCountLabel;						//	承認待ち一覧ラベル

		/// <summary>
		/// Open shows the badge with the unconfirmed request count, capped at 99, and SetupEntry
		/// hides it once the pending list has been loaded.
		/// </summary>
		private AppUILabel m_admitNewBadgeNumLabel;					//	承認待ちの新着件数ラベル
		private GameObject m_admitNewBadgeNumGameObject;			//	承認待ちの新着件数ゲームオブジェクト

		/// <summary>
		/// Fetched from the scene in each Setup method; the Reject and Approve row buttons open it
		/// with a request object.
		/// </summary>
		private AppUIWindow m_admitEntryRequestWindow;				//	ギルド参加リクエスト応対ウィンドウ

		private AppUIScrollViewController m_InviteScrollView;		//	招待一覧スクロールビュー
		private AppUIScrollViewController m_AdmitWaitScrollView;	//	承認待ち一覧スクロールビュー
		

		/// <summary>
		/// Both list responses are cleared in Open; a null value means that tab has not been
		/// fetched since then, so the sidebar click handlers request it instead of only switching
		/// tabs.
		/// </summary>
		private Zentenix.ProtocolService.GetGuildOffersLeader.Response m_getGuildOffersLeaderResponse_Invite;		//	ギルド招待/勧誘一覧取得リスポンス
		private Zentenix.ProtocolService.GetGuildOffersLeader.Response m_getGuildOffersLeaderResponse_Entry;		//	ギルド招待/勧誘一覧取得リスポンス
		private Zentenix.ProtocolService.GetGuildInfo.Response m_getGuildInfoResponse;			//	ギルド情報取得リスポンス

		/// <summary>
		/// One record per built row, pairing its GuildTeamInfo with the wrapped buttons; click
		/// handlers find a row by button reference, and response handlers find it by teamId.
		/// </summary>
		List<OwnerGuildSceneManager.UIGuildTeamInfo> m_uiGuildTeamInfo_Invite = null;
		List<OwnerGuildSceneManager.UIGuildTeamInfo> m_uiGuildTeamInfo_Entry = null;

		/// <summary>
		/// m_isOpened records whether base.Open has run since the last Open, so later list loads
		/// only animate and rebuild; m_isAdmit turns true after the approval window returns a
		/// result.
		/// </summary>
		private bool m_isOpened = false;
		private bool m_isAdmit = false;

		#endregion

		#region ENUM
		// ========================================
		// ENUM
		public enum CloseStatus
		{
			/// <summary>
			/// Passed to base.Close: Normal for a plain close, Admit once any request was answered,
			/// GoToMain after status 4015 on a list fetch or any failed guild-info refresh.
			/// </summary>
			Normal = 0,
			Admit,
			GoToMain
		}

        #endregion

        public OwnerGuildInviteMenuWindow (
                    AppUIControl	parent,
                    GameObject		go
            ) : base ( parent, go, Type.None, true, true )
        {
            InitializeUI();
        }

        /// <summary>
        /// Looks up each child by its hierarchy path. Only the three sidebar and close buttons are
        /// null-checked before use; every other lookup is stored as returned and used later
        /// directly.
        /// </summary>
        public void InitializeUI()
        {
		m_closeButton = GetButton("Panel_Invitation_Confirm/Button_Close");
		if (m_closeButton != null)
		{
			m_closeButton.onClick += OnClickClose;
		}

		m_InviteButton = GetButton("Panel_Invitation_Confirm/Sidebar/Toggle_Solicitation");
		if ( m_InviteButton != null )
		{
			m_InviteButton.onClick += OnClickInvite;
		}

		m_admitWait = GetButton("Panel_Invitation_Confirm/Sidebar/Toggle_Application");
		if ( m_admitWait != null )
		{
			m_admitWait.onClick += OnClickAdmitWait;
		}

		GameObject inviteScroll = GetGameObjectFromPath("Panel_Invitation_Confirm/List_Invitation/Scroll View");
		GameObject inviteScrollBar = GetGameObjectFromPath("Panel_Invitation_Confirm/List_Invitation/Scroll Bar");
		m_InviteScrollView = new AppUIScrollViewController( inviteScroll, inviteScrollBar, false );

		GameObject admitListScroll = GetGameObjectFromPath("Panel_Invitation_Confirm/List_Pending/Scroll View");
		GameObject admitListcrollBar = GetGameObjectFromPath("Panel_Invitation_Confirm/List_Pending/Scroll Bar");
		m_AdmitWaitScrollView = new AppUIScrollViewController( admitListScroll, admitListcrollBar, false );

		m_inviteCountLabel = GetLabel("Panel_Invitation_Confirm/List_Invitation/Label_Count");
		
		m_admitWaitCountLabel = GetLabel("Panel_Invitation_Confirm/List_Pending/Label_Count");

		m_admitNewBadgeNumLabel = GetLabel("Panel_Invitation_Confirm/Sidebar/Toggle_Application/Badge/Label_Count");
		m_admitNewBadgeNumGameObject = GetGameObjectFromPath("Panel_Invitation_Confirm/Sidebar/Toggle_Application/Badge");

		m_InviteOpenTween = GetAnimationControlButton("Button_In_1");
		m_InviteCloseTween = GetAnimationControlButton("Button_Out_1");

		m_admitWaitOpenTween = GetAnimationControlButton("Button_In_2");
		m_admitWaitCloseTween = GetAnimationControlButton("Button_Out_2");


		// Every row build runs through OnOpen, either from this subscription or from the direct
		// calls in the Setup methods.
		onOpen	+= OnOpen;

	}
        
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

	/// <summary>
	/// Resets the per-session state, so each Open fetches its list again. The window itself is not
	/// shown here; it appears only when the list response succeeds and a Setup method calls
	/// base.Open.
	/// </summary>
	public override void Open(object args)
	{
		m_isOpened = false;
		m_isAdmit = false;

		m_getGuildOffersLeaderResponse_Invite = null;
		m_getGuildOffersLeaderResponse_Entry = null;

		// The `as` cast gives null for any other argument type, and the next line reads from the
		// result, so callers must pass a GetGuildInfo.Response.
		m_getGuildInfoResponse = args as Zentenix.ProtocolService.GetGuildInfo.Response;
		
		// Badge example: 0 or below hides it, 5 shows "5", and 150 shows "99" through Math.Min.
		if(m_getGuildInfoResponse.unconfirmedJoinRequestNum <= 0)
		{
			m_admitNewBadgeNumGameObject.SetActive(false);
		}
		else
		{
			m_admitNewBadgeNumGameObject.SetActive(true);
			m_admitNewBadgeNumLabel.Text = Math.Min(m_getGuildInfoResponse.unconfirmedJoinRequestNum, 99).ToString();
		}
		

		UIToggle invite = m_InviteButton.gameObject.GetComponent<UIToggle>();

		if(invite.value == true)
		{
			ProtocolService.GetGuildOffersLeader p = new ProtocolService.GetGuildOffersLeader();
			p.request.type = 1;	//誘い状
			p.onReceiveResponse += OnReceiveGetGuildOffersLeader_Invite;
			ProtocolManager.Request(p, -1);
		}
		else
		{
			ProtocolService.GetGuildOffersLeader p = new ProtocolService.GetGuildOffersLeader();
			p.request.type = 2;	//入隊申請
			p.onReceiveResponse += OnReceiveGetGuildOffersLeader_Entry;
			ProtocolManager.Request(p, -1);
		}
			
	}

	// ギルドに対する招待/勧誘一覧取得のレスポンスがきた
	private void OnReceiveGetGuildOffersLeader_Invite(Zentenix.ProtocolService.ProtocolServiceBase res)
        {
              // Caches the invitation response and builds the tab on status 0; any other status
              // shows the error dialog, and the window stays as it is unless the status is 4015.
              m_getGuildOffersLeaderResponse_Invite = res.responseObject as Zentenix.ProtocolService.GetGuildOffersLeader.Response;
	
		 if(m_getGuildOffersLeaderResponse_Invite.status == 0)
		 {
		 	SetupInvite();
		 }
		 else
		 {
            		 MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                		(Zentenix.Define.ErrorCode.StatusCode)m_getGuildOffersLeaderResponse_Invite.status, (saveresponse) => 
                		{
					// This check runs in the dialog callback, so the window closes only after the
					// player dismisses the error.
					if(m_getGuildOffersLeaderResponse_Invite.status == 4015)
					{
						base.Close(CloseStatus.GoToMain);
					}
		                    }
                		);
            }

	}
	
	// ギルドに対する招待/勧誘一覧取得のレスポンスがきた
	private void OnReceiveGetGuildOffersLeader_Entry(Zentenix.ProtocolService.ProtocolServiceBase res)
        {
               // Same flow as the invitation handler, but for the pending-request list and
               // SetupEntry.
               m_getGuildOffersLeaderResponse_Entry = res.responseObject as Zentenix.ProtocolService.GetGuildOffersLeader.Response;
	
		 if(m_getGuildOffersLeaderResponse_Entry.status == 0)
		 {
		 	SetupEntry();
		 }
		 else
		 {
            		 MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                		(Zentenix.Define.ErrorCode.StatusCode)m_getGuildOffersLeaderResponse_Entry.status, (saveresponse) => 
                		{
					if(m_getGuildOffersLeaderResponse_Entry.status == 4015)
					{
						base.Close(CloseStatus.GoToMain);
					}
		                    }
                		);
            }

	}

	/// <summary>
	/// Returns before touching any UI if there is no parent scene. The count text fills Num1 with
	/// totalHitNum and Num2 with maxDispNum, for example 12 and 50.
	/// </summary>
	private void SetupInvite()
	{
		OwnerGuildSceneManager scene = (OwnerGuildSceneManager)ParentScene;

		if (scene == null)
		{
			return;
		}

		if(m_inviteCountLabel != null)
		{
		Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string> ()
		{
			{ TextWildCard.Num1, m_getGuildOffersLeaderResponse_Invite.totalHitNum.ToString() },
			{ TextWildCard.Num2, m_getGuildOffersLeaderResponse_Invite.maxDispNum.ToString() }
		};

		m_inviteCountLabel.Text = GetText (TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dictionary);
		}

		// Old rows are removed here; OnOpen adds the new ones afterwards.
		m_InviteScrollView.RemoveAll();

		m_admitEntryRequestWindow = scene.GetWindow(OwnerGuildSceneManager.WindowType.AdmitEntryRequest);

		// The first successful load since Open shows the window. Later loads, from a sidebar click
		// with no cached data, switch to the invitation tab and rebuild the rows by calling OnOpen
		// directly.
		if(m_isOpened == false)
		{
			m_isOpened = true;
			base.Open();
		}
		else
		{
		m_InviteOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		m_admitWaitCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		
		OnOpen(this, null);
		}
		
	}

	/// <summary>
	/// Mirrors SetupInvite for the pending list, and also hides the new-request badge because the
	/// list is now on screen.
	/// </summary>
	private void SetupEntry()
	{
		OwnerGuildSceneManager scene = (OwnerGuildSceneManager)ParentScene;

		if (scene == null)
		{
			return;
		}

		if(m_admitWaitCountLabel != null)
		{
		Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string> ()
		{
			{ TextWildCard.Num1, m_getGuildOffersLeaderResponse_Entry.totalHitNum.ToString() },
			{ TextWildCard.Num2, m_getGuildOffersLeaderResponse_Entry.maxDispNum.ToString() }
		};

		

		m_admitWaitCountLabel.Text = GetText (TextId.GUILD_INVITE_CHECK_DIALOG_CELL_NUM, dictionary);
		}

		m_AdmitWaitScrollView.RemoveAll();

		m_admitEntryRequestWindow = scene.GetWindow(OwnerGuildSceneManager.WindowType.AdmitEntryRequest);

		// 新着件数非表示
		//
		m_admitNewBadgeNumGameObject.SetActive(false);

		if(m_isOpened == false)
		{
			m_isOpened = true;
			base.Open();
		}
		else
		{
		m_InviteCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		m_admitWaitOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);

		OnOpen(this, null);
		}
	}


	/// <summary>
	/// Builds rows from the "ownerlist" prefab for whichever tab the toggle selects, reading that
	/// tab's cached response. It returns without building anything if the scene or prefab is
	/// missing.
	/// </summary>
	private void OnOpen(object sender, object args)
	{
		OwnerGuildSceneManager scene = (OwnerGuildSceneManager)ParentScene;

		if (scene == null)
		{
			return;
		}

		GameObject prefab = scene.GetPrefabFromName("ownerlist");
		if (prefab == null)
		{
			return;
		}

		UIToggle invite = m_InviteButton.gameObject.GetComponent<UIToggle>();

		// スクロールビューに招待/勧誘一覧を表示する
		//
		if(invite.value == true)
		{
				// A fresh list per build keeps the row records in step with the rows just added
				// after RemoveAll.
				m_uiGuildTeamInfo_Invite = new List<OwnerGuildSceneManager.UIGuildTeamInfo>();
			
				foreach (Zentenix.ProtocolService.Param.GuildTeamInfo p in m_getGuildOffersLeaderResponse_Invite.guildTeamInfoList)
				{
					OwnerGuildSceneManager.UIGuildTeamInfo ui = new OwnerGuildSceneManager.UIGuildTeamInfo();

					ui.m_guildTeamInfo = p;

					GameObject block = m_InviteScrollView.AddItem( prefab );
				
					// When AddItem returns null, that entry gets no row and no record, so no click
					// can reach it.
					if( block == null )
					{
						continue;
					}
				
					scene.SetupOwnerInformation(block, p);

					GameObject btn;

					btn = block.FindChildPath("Button_Invite");
					
					if (btn != null)
					{
						btn.SetActive(false);
					}

					// 招待取消ボタン
					//
					btn = block.FindChildPath("Button_Backdown");
					
					if (btn != null)
					{
						btn.SetActive(true);

						// This wrapper is both the click sender and the stored m_btn1, which is
						// how OnClickInviteCancel finds its row by reference.
						AppUIButton newbtn = new AppUIButton(btn, AppUIButton.Type.None);
						newbtn.onClick += OnClickInviteCancel;	

						ui.m_btn1 = newbtn;	// 招待取消ボタンはm_btn1に
					}

					// 否認ボタン
					//
					btn = block.FindChildPath("Button_Reject");
					
					if (btn != null)
					{
						btn.SetActive(false);
					}

					//承認ボタン
					//
					btn = block.FindChildPath("Button_Approve");
					
					if (btn != null)
					{
						btn.SetActive(false);
					}

					m_uiGuildTeamInfo_Invite.Add(ui);
				}

				m_InviteScrollView.Open( true );
	}

		// スクロールビューに承認待ち一覧を表示する
		//
		else
		{
				m_uiGuildTeamInfo_Entry = new List<OwnerGuildSceneManager.UIGuildTeamInfo>();

				foreach (Zentenix.ProtocolService.Param.GuildTeamInfo p in m_getGuildOffersLeaderResponse_Entry.guildTeamInfoList)
				{
					OwnerGuildSceneManager.UIGuildTeamInfo ui = new OwnerGuildSceneManager.UIGuildTeamInfo();

					ui.m_guildTeamInfo = p;

					GameObject block = m_AdmitWaitScrollView.AddItem( prefab );
				
					if( block == null )
					{
						continue;
					}
				
					scene.SetupOwnerInformation(block, p);
					GameObject btn;

					btn = block.FindChildPath("Button_Invite");
					
					if (btn != null)
					{
						btn.SetActive(false);
					}

					// 招待取消ボタン
					//
					btn = block.FindChildPath("Button_Backdown");
					
					if (btn != null)
					{
						btn.SetActive(false);
					}

					// 否認ボタン
					//
					btn = block.FindChildPath("Button_Reject");
					
					if (btn != null)
					{
						btn.SetActive(true);

						AppUIButton newbtn = new AppUIButton(btn, AppUIButton.Type.None);
						newbtn.onClick += OnClickReject;	

						// In pending rows the Reject wrapper is m_btn2 and the Approve wrapper is
						// m_btn1; OnCloseAdmitEntryRequest disables both.
						ui.m_btn2 = newbtn;	// 否認ボタンはm_btn2に
					}

					//承認ボタン
					//
					btn = block.FindChildPath("Button_Approve");
					
					if (btn != null)
					{
						btn.SetActive(true);

						AppUIButton newbtn = new AppUIButton(btn, AppUIButton.Type.None);
						newbtn.onClick += OnClickAdmit;	

						ui.m_btn1 = newbtn;	// 承認ボタンはm_btn1に
					}

					m_uiGuildTeamInfo_Entry.Add(ui);
				}

				m_AdmitWaitScrollView.Open( true );
			} 
	}

	private void OnClickClose(object sender , object args)
	{
		// Reports Admit if any request was answered during this session, so the caller can react
		// to the changed membership.
		if(m_isAdmit == true)
		{
			base.Close(CloseStatus.Admit);
		}
		else
		{
			base.Close(CloseStatus.Normal);
		}
	}
	
	/// <summary>
	/// Fetching runs through SetupInvite, which also plays the tab tweens; with a cached response
	/// only the tweens play and the rows built earlier stay.
	/// </summary>
	private void OnClickInvite(object sender , object args)
	{
		if(m_getGuildOffersLeaderResponse_Invite == null)
		{
			ProtocolService.GetGuildOffersLeader p = new ProtocolService.GetGuildOffersLeader();
			p.request.type = 1;	//誘い状
			p.onReceiveResponse += OnReceiveGetGuildOffersLeader_Invite;
			ProtocolManager.Request(p, -1);
		}
		else
		{
			m_InviteOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_admitWaitCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}
	}

	/// <summary>
	/// Pending-tab counterpart of OnClickInvite.
	/// </summary>
	private void OnClickAdmitWait(object sender, object args)
	{
		if(m_getGuildOffersLeaderResponse_Entry == null)
		{
			ProtocolService.GetGuildOffersLeader p = new ProtocolService.GetGuildOffersLeader();
			p.request.type = 2;	//入隊申請
			p.onReceiveResponse += OnReceiveGetGuildOffersLeader_Entry;
			ProtocolManager.Request(p, -1);
		}
		else
		{
			m_InviteCloseTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
			m_admitWaitOpenTween.PlayAnimation(AnimationOrTween.Trigger.OnClick);
		}
	}


	// 招待取消ボタンが押された
	private void OnClickInviteCancel(object sender, object args)
	{
       	 	AppUIButton btn = sender as AppUIButton;

		// Rows are matched by wrapper reference; a click from a button not in the current records
		// is ignored.
		OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = m_uiGuildTeamInfo_Invite.Find(
                                            s => btn.Equals(s.m_btn1)
                                            );

		if(uiTeamInfo == null)
		{
			return;
		}


		// 確認ダイアログ表示
		//
		string title = GetText( TextId.COMM_CONFIRM );
		string message = GetText( TextId.GUILD_INVITE_OWNER_CANCEL_DIALOG_MSG );
            	string positive = GetText( TextId.COMM_OK );
            	string negative = GetText( TextId.COMM_CANCEL );


            	 // Only the Left button (the positive label) sends the request, with action 1 for
            	 // the team captured from the clicked row.
            	 MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
                	title,
                	message,
                	positive,
                	negative,
                	(SystemDialogManager.Button selected) =>
                		{
                 		if (selected == SystemDialogManager.Button.Left)
                 		{					
					ProtocolService.UpdatePrevisionMemberLeader p = new ProtocolService.UpdatePrevisionMemberLeader();
					p.request.teamId = uiTeamInfo.m_guildTeamInfo.teamId;
					p.request.action = 1;	//取消

					p.onReceiveResponse += OnReceiveUpdatePrevisionMemberLeader;
					ProtocolManager.Request(p, -1);
                
					}  
					}
                    		);
                    	
   
	}
 
    	/// <summary>
    	/// The row is found by the request's teamId because the answer arrives later; if no current
    	/// row has that team, the response is dropped.
    	/// </summary>
    	private void OnReceiveUpdatePrevisionMemberLeader(Zentenix.ProtocolService.ProtocolServiceBase res)
    	{
		Zentenix.ProtocolService.UpdatePrevisionMemberLeader.Request request = res.requestObject as Zentenix.ProtocolService.UpdatePrevisionMemberLeader.Request;
        	Zentenix.ProtocolService.UpdatePrevisionMemberLeader.Response response = res.responseObject as Zentenix.ProtocolService.UpdatePrevisionMemberLeader.Response;


		OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo= m_uiGuildTeamInfo_Invite.Find(
                                            s => request.teamId == s.m_guildTeamInfo.teamId
                                            );

		if(uiTeamInfo == null)
		{
			return;
		}

	 	// On success the cancel button is disabled only after the confirmation dialog closes, so
	 	// the same invitation cannot be cancelled twice.
	 	if (response.status == 0)
    		{
			// 「取消を受け付けた。」ダイアログ表示
			string title = GetText( TextId.COMM_CONFIRM );
			string message = GetText( TextId.GUILD_INVITE_OWNER_CANCEL_FINISH_DIALOG_MSG );
		    	string positive = GetText( TextId.COMM_OK );

		    	 MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                		title,
                		message,
                		positive,
				(saveresponse) =>
					{
						uiTeamInfo.m_btn1.Enabled = false;
					}
		                );
        }
	 	else if(response.status == 4004)
	        {
			// ギルドにコンタクトする権利が残っていない場合
			//
			OwnerGuildSceneManager scene = (OwnerGuildSceneManager)ParentScene;
			if(scene != null)
			{
				// Status 4004 is passed to the scene for this team instead of an error dialog.
				scene.RequestGetGuildSubscriptionLimit(uiTeamInfo.m_guildTeamInfo.teamId);
			}
        	}
	 	else 
	        {
            		MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                		(Zentenix.Define.ErrorCode.StatusCode)response.status, (saveresponse) => 
                		{
		    			if(response.status == 4007)
						{
							// 参加募集取消期限が過ぎてから取消した場合はボタン無効化する
							//
							uiTeamInfo.m_btn1.Enabled = false;
						}
                		    }
                		);
            	}

    	}


	// 承認待ち一覧 の 否認ボタンが押された
	private void OnClickReject(object sender, object args)
	{
       	 	// Opens the approval window in Reject mode with an object array of open status, the
       	 	// row's team info and the current guild info.
       	 	AppUIButton btn = sender as AppUIButton;

		OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = m_uiGuildTeamInfo_Entry.Find(
                                            s => btn.Equals(s.m_btn2)
                                            );

		if(uiTeamInfo == null)
		{
			return;
		}

		if(m_admitEntryRequestWindow != null)
		{
			// Each click adds this subscription, and OnCloseAdmitEntryRequest removes it, so one
			// close runs the handler once.
			m_admitEntryRequestWindow.onClose += OnCloseAdmitEntryRequest;
			m_admitEntryRequestWindow.Open(new object[]{OwnerGuildAdmitEntryRequestWindow.OpenStatus.Reject, uiTeamInfo.m_guildTeamInfo, m_getGuildInfoResponse});
		}
		
	}  

	// 承認待ち一覧 の 承認ボタンが押された
	private void OnClickAdmit(object sender, object args)
	{
       	 	// Same as OnClickReject but finds the row by m_btn1 and opens the window in Admit
       	 	// mode.
       	 	AppUIButton btn = sender as AppUIButton;

		OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = m_uiGuildTeamInfo_Entry.Find(
                                            s => btn.Equals(s.m_btn1)
                                            );

		if(uiTeamInfo == null)
		{
			return;
		}

		if(m_admitEntryRequestWindow != null)
		{
			m_admitEntryRequestWindow.onClose += OnCloseAdmitEntryRequest;
			m_admitEntryRequestWindow.Open(new object[]{OwnerGuildAdmitEntryRequestWindow.OpenStatus.Admit, uiTeamInfo.m_guildTeamInfo, m_getGuildInfoResponse});
		}
		
	}  

	// 承認待ち一覧 の 承認ウインドウが閉じられた
	private void OnCloseAdmitEntryRequest(object sender, object args)
       {
    		// Unsubscribing first keeps this handler from running on later closes of the shared
    		// approval window.
    		if (m_admitEntryRequestWindow != null)
		{
			m_admitEntryRequestWindow.onClose -= OnCloseAdmitEntryRequest;
		}

		// Only a GuildTeamInfo argument counts as an answered request; any other value, including
		// null, leaves the rows and state unchanged.
		var response = args as Zentenix.ProtocolService.Param.GuildTeamInfo;
		if(response != null)
		{
			OwnerGuildSceneManager.UIGuildTeamInfo uiTeamInfo = m_uiGuildTeamInfo_Entry.Find(
                                            s => response.teamId == s.m_guildTeamInfo.teamId
                                            );

			if(uiTeamInfo == null)
			{
				return;
			}

			// 審査結果がリアルタイムで反映されるボタンを無効化する
			//
			uiTeamInfo.m_btn1.Enabled = false;
			uiTeamInfo.m_btn2.Enabled = false;

			// Marks the session so OnClickClose reports CloseStatus.Admit.
			m_isAdmit = true;

			// ギルド情報最新化へ
			//
               	 	Zentenix.ProtocolService.GetGuildInfo p = new ProtocolService.GetGuildInfo();
               	 	// Uses the guild id from the stored info; the handler replaces that info, so
               	 	// later approval windows receive the refreshed copy.
               	 	p.request.guildId = m_getGuildInfoResponse.guildInfo.guildId;

               	 	p.onReceiveResponse += OnReceiveGetGuildInfo;
               	 	ProtocolManager.Request(p, -1);
		}
		
    	}


   	 private void OnReceiveGetGuildInfo(Zentenix.ProtocolService.ProtocolServiceBase res)
   	 {
        	// Stores the new response even when it failed. Any non-zero status closes the window
        	// with GoToMain after the error dialog; success changes nothing on screen.
        	m_getGuildInfoResponse = res.responseObject as Zentenix.ProtocolService.GetGuildInfo.Response;
        	
		if (m_getGuildInfoResponse.status != 0)
        		{
        	     		MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
        	        		(Zentenix.Define.ErrorCode.StatusCode)m_getGuildInfoResponse.status, (saveresponse) => 
        	        		{
						base.Close(CloseStatus.GoToMain);
        	        	    	}
        	        	);
        		}
    	}
}
}
