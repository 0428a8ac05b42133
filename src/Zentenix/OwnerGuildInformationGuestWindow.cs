/*
 * Shows a guild's details to a team that is not in it, and offers whichever join action fits. Open
 * or OpenNoReqruit stores the guild id and a close flag, then starts a coroutine that fetches the
 * guild info and the team's prevision status in one batched request. On success, Setup fills the
 * labels, logo and icons through helpers on the parent OwnerGuildSceneManager and picks which
 * action panel to show. Only then does it make the window visible. The button handlers read the
 * cached responses, so they rely on Setup having run. They open sibling windows from the parent
 * scene or send join and invite-deny requests, and they close this window with a CloseStatus that
 * tells the caller where to go next.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
namespace Zentenix
{
	/// <summary>
	/// Every child is looked up by a path under the window's root in the constructor. If a path is
	/// absent, most of the fields it would fill stay null and are null-checked before use.
	/// </summary>
	public class OwnerGuildInformationGuestWindow : AppUIWindow {
		/// <summary>
		/// The value passed to Close. SceneDestroy is used when the window was opened with the
		/// destroy flag, or when the guild is gone. GoToInformation is used after a join or an
		/// accepted invite.
		/// </summary>
		public enum CloseStatus{
			Normal,
			SceneDestroy,
			GoToInformation,
		}
		/// <summary>
		/// Compared with the server's previsionStatus integer in Setup. Invite is checked before
		/// Entry, and any other value, None included, falls through to the admit-type branches.
		/// </summary>
		public enum PrevisionStatus{
			None=0x00,
			Entry=0x01,
			Invite=0x02,
		}


		//---------------UI用---------------
		//ボタン
		AppUIButton m_closeButton;
		AppUIButton m_memberListButton;
		AppUIButton m_gvgResultButton;
		AppUIButton m_enterRequestButton;
		AppUIButton m_enterButton;
		AppUIButton m_admitButton;
		AppUIButton m_rejectButton;

		//ラベル
		AppUILabel m_memberListLabel;
		AppUILabel m_playTime1Label;
		AppUILabel m_playTime2Label;
		AppUILabel m_commentLabel;

		/// <summary>
		/// Both windows are fetched from the parent scene in Setup rather than here, so they are
		/// null until the first successful load.
		/// </summary>
		AppUIWindow m_entryRequestWindow;
		AppUIWindow m_admitInviteWindow;

		AppUIInput m_guildNameInput;

		UITexture m_teamLogoTexture;
		UITeamName m_uiOwnerName;
		/// <summary>
		/// The five Select children below act as mutually exclusive action panels. Each place that
		/// changes them sets all five, so at most one is left active.
		/// </summary>
		GameObject m_entryRequestGameObject;
		GameObject m_entryRequestNoReqruitGameObject;
		GameObject m_entryRequestAlreadyRequestGameObject;
		GameObject m_joinGameObject;
		GameObject m_admitGameObject;
		/// <summary>
		/// The Select node that contains the five panels. OpenNoReqruit hides it, which hides every
		/// action panel whatever Setup chooses.
		/// </summary>
		GameObject m_reqruitGameObject;
		/// <summary>
		/// The three dictionaries map server-side integer codes to the icon objects. They are
		/// handed as a whole to the parent scene's icon helpers.
		/// </summary>
		Dictionary<int,GameObject> m_dicAdmitSettingIcon;
		Dictionary<int,GameObject> m_dicEventPlayStyleIcon;
		Dictionary<int,GameObject> m_dicBBSStyle1Icon;

		//--------サーバから取得して保持するデータ----
		long m_guildId;
		/// <summary>
		/// Set on each open. When true, the close button reports SceneDestroy instead of Normal.
		/// </summary>
		bool m_isCloseAndSceneDestroy;
		/// <summary>
		/// The responses are kept until the next open; the member-list, entry-request, join and
		/// reject handlers read guildInfo from the first of them.
		/// </summary>
		GetGuildInfo.Response m_getGuildInfoResponse;
		GetGuildPrevisionStatus.Response m_getGuildPrevisionStatusResponse;

		//-------------------------------------------------------------------------------------------
		//外部用関数
		//-------------------------------------------------------------------------------------------
		public OwnerGuildInformationGuestWindow( AppUIControl parent, GameObject go )
			: base( parent, go, Type.None ,true ,true) 
		{
			// All lookups and handler hookups happen once, here, so reopening the window reuses
			// the same objects and subscriptions.
			InitializeUI();
		}
		public void InitializeUI()
		{
			//inputの入力処理起動
			UseAppUIInput();

			//---------------UI用---------------
			//ボタン
			m_closeButton = GetButton( "Panel_Guild_Infomation_Guest/Button_Close" );
			if( m_closeButton != null )
			{ 
				m_closeButton.onClick += OnClickClose;
			}
			m_memberListButton = GetButton( "Panel_Guild_Infomation_Guest/Guest/Button_Member" );
			if( m_memberListButton != null )
			{ 
				m_memberListButton.onClick += OnClickMemberList; 
			}
			m_gvgResultButton = GetButton( "Panel_Guild_Infomation_Guest/Button_GvG_Result" );
			if( m_gvgResultButton != null )
			{ 
				m_gvgResultButton.onClick += OnClickGvGResult; 
			}
			m_enterRequestButton = GetButton("Panel_Guild_Infomation_Guest/Guest/Select/Apply_1/Button_Apply");
			if( m_enterRequestButton != null )
			{ 
				m_enterRequestButton.onClick += OnClickEnterRequest;
			}
			m_enterButton = GetButton( "Panel_Guild_Infomation_Guest/Guest/Select/Join/Button_Join" );
			if( m_enterButton != null )
			{ 
				m_enterButton.onClick += OnClickEnter; 
				// The join button's caption comes from the text table, not from the prefab.
				m_enterButton.Text = GetText( TextId.GUILD_SEARCH_RESULT_CELL_JOIN_REQUEST_BTN );
			}
			m_admitButton = GetButton( "Panel_Guild_Infomation_Guest/Guest/Select/Invitation/Button_Approval" );
			if( m_admitButton != null )
			{ 
				m_admitButton.onClick += OnClickAdmit; 
			}
			m_rejectButton = GetButton( "Panel_Guild_Infomation_Guest/Guest/Select/Invitation/Button_Rejection" );
			if( m_rejectButton != null )
			{ 
				m_rejectButton.onClick += OnClickReject; 
			}
			m_memberListLabel = GetLabel( "Panel_Guild_Infomation_Guest/Guest/Label_Member" );
			m_playTime1Label = GetLabel( "Panel_Guild_Infomation_Guest/Guest/Playstyle/Activity_Time/Label_Time_1" );
			m_playTime2Label = GetLabel( "Panel_Guild_Infomation_Guest/Guest/Playstyle/Activity_Time/Label_Time_2" );
			m_commentLabel = GetLabel( "Panel_Guild_Infomation_Guest/Guest/Introduction/Label_Comment" );

			m_guildNameInput = GetInput("Panel_Guild_Infomation_Guest/Guest/Input_Guild_Name");
			if (m_guildNameInput != null) {
				m_guildNameInput.Enabled = false;
			}

			GameObject obj = null;
			if ((obj = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Team_Logo")) != null) {
				m_teamLogoTexture = obj.GetComponent<UITexture> ();
			}

			if ((obj = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Label_Leader_Name")) != null) {
				// UITeamName is added at runtime to the leader-name object. Any UILocalizeCustom
				// on it is disabled, leaving UITeamName.Set in Setup as the source of the leader
				// name.
				m_uiOwnerName = obj.AddComponent<UITeamName> ();
				UILocalizeCustom uiTextLabel = obj.GetComponent<UILocalizeCustom> ();
				if (uiTextLabel != null) {
					uiTextLabel.enabled = false;
				}
			}
			m_entryRequestGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select/Apply_1");
			m_entryRequestNoReqruitGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select/Apply_2");
			m_entryRequestAlreadyRequestGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select/Apply_3");
			m_joinGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select/Join");
			m_admitGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select/Invitation");

			// The Join panel's own label is also retitled from the text table.
			GameObject joinLabelGameObject = UnityExtention.FindChildPath(m_joinGameObject,"Label");
			if( joinLabelGameObject != null )
			{
				UILabel joinLabel = joinLabelGameObject.GetComponent<UILabel>();
				if( joinLabel != null )
				{
					joinLabel.text = GetText( TextId.GUILD_GUEST_TOP_JOIN_REQUEST );
				}
			}

			m_dicAdmitSettingIcon = new Dictionary<int, GameObject>();
			m_dicAdmitSettingIcon.Add((int)OwnerGuildSceneManager.AdmitType.Auto,GetGameObjectFromPath("Panel_Guild_Infomation_Guest/Guest/Playstyle/Subscription_Settings/Label_1"));
			m_dicAdmitSettingIcon.Add((int)OwnerGuildSceneManager.AdmitType.Admit,GetGameObjectFromPath("Panel_Guild_Infomation_Guest/Guest/Playstyle/Subscription_Settings/Label_2"));
			m_dicAdmitSettingIcon.Add((int)OwnerGuildSceneManager.AdmitType.NoRecruit,GetGameObjectFromPath("Panel_Guild_Infomation_Guest/Guest/Playstyle/Subscription_Settings/Label_3"));

			m_dicEventPlayStyleIcon = new Dictionary<int, GameObject> ();
			// The key is the eventDegree value passed to SetEventPlayStyleIcon. Key 2 maps to
			// Style_3 and key 3 to Style_2, not in path order.
			m_dicEventPlayStyleIcon.Add (1,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/Event/Style_1"));
			m_dicEventPlayStyleIcon.Add (2,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/Event/Style_3"));
			m_dicEventPlayStyleIcon.Add (3,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/Event/Style_2"));
			m_dicEventPlayStyleIcon.Add (4,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/Event/Style_4"));

			m_dicBBSStyle1Icon = new Dictionary<int, GameObject> ();
			m_dicBBSStyle1Icon.Add (1,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/BBS/Style_1"));
			m_dicBBSStyle1Icon.Add (2,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/BBS/Style_2"));
			m_dicBBSStyle1Icon.Add (3,GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Playstyle/BBS/Style_3"));
			m_reqruitGameObject = GetGameObjectFromPath ("Panel_Guild_Infomation_Guest/Guest/Select");

			// Fields are reset here; Open overwrites both before any request is sent.
			m_guildId = 0;
			m_isCloseAndSceneDestroy = false;
		}

		public override void Update( float elapsedTime )
		{
			base.Update( elapsedTime );
		}

		/// <summary>
		/// args must be an object[] holding a boxed long and then a boxed bool. Unboxing needs the
		/// exact types, so passing an int guild id throws InvalidCastException. The window itself
		/// becomes visible only when Setup calls Open() after the data arrives.
		/// </summary>
		public override void Open( object args )
		{
			object[] openArgs = (args as object[]);
			m_guildId = (long)openArgs[ 0 ];
			m_isCloseAndSceneDestroy = (bool)openArgs[ 1 ];
			m_reqruitGameObject.SetActive(true);
			MonoBehaviourSingleton<ApplicationCore>
				.Instance.StartCoroutine( CoRequestGetInformation() );
		}
		/// <summary>
		/// Same flow as Open, but the Select node is hidden, so the guild details are shown with no
		/// join, apply or invitation controls.
		/// </summary>
		public void OpenNoReqruit(object args){
			object[] openArgs = (args as object[]);
			m_guildId = (long)openArgs[ 0 ];
			m_isCloseAndSceneDestroy = (bool)openArgs[ 1 ];
			m_reqruitGameObject.SetActive(false);
			MonoBehaviourSingleton<ApplicationCore>
				.Instance.StartCoroutine( CoRequestGetInformation() );
		}
		/// <summary>
		/// Both services go into one ProtocolServiceList so they travel as a single multi request
		/// and are awaited together. A transport failure ends the coroutine with no dialog, and the
		/// window is never shown. Status errors are checked guild info first, so a failing guild
		/// info status shows its dialog and the prevision status is not examined.
		/// </summary>
		private IEnumerator CoRequestGetInformation()
		{
			ProtocolServiceList serviceList = new ProtocolServiceList();

			//ギルドの情報を取得する
			GetGuildInfo serivceGetGuildInfo = new GetGuildInfo();
			serivceGetGuildInfo.request.guildId = m_guildId;
			serviceList.Add( serivceGetGuildInfo );

			//ギルドの予備登録状態を取得する
			GetGuildPrevisionStatus serviceGetGuildPrevisionStatus = new GetGuildPrevisionStatus();
			serviceGetGuildPrevisionStatus.request.guildId = m_guildId;
			serviceList.Add( serviceGetGuildPrevisionStatus );

			//マルチ送信
			ExecMultiApi multiApi = ProtocolManager.RequestMulti( serviceList, false );

			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask( multiApi );	//通信待ち

			//通信エラー
			if( !multiApi.isSuccess ){
				yield break;
			}
			// Each response is fetched from the list by service type and stored in a field for
			// Setup and the button handlers.
			m_getGuildInfoResponse = serviceList.GetServiceResponse<GetGuildInfo>() as GetGuildInfo.Response;
			if( m_getGuildInfoResponse.status != (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS ){
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)m_getGuildInfoResponse.status, null );
				yield break;
			}
			m_getGuildPrevisionStatusResponse = serviceList.GetServiceResponse<GetGuildPrevisionStatus>() as GetGuildPrevisionStatus.Response;
			if( m_getGuildPrevisionStatusResponse.status != (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS ){
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)m_getGuildPrevisionStatusResponse.status, null );
				yield break;
			}

			// Reached only when the transport and both statuses succeeded.
			Setup();
		}


		/// <summary>
		/// Returns early, leaving the window unopened, if the parent scene is not an
		/// OwnerGuildSceneManager. It also reads the scene's common guild info, whose maxMember is
		/// the capacity used below.
		/// </summary>
		void Setup()
		{
			OwnerGuildSceneManager parentScene = (ParentScene as OwnerGuildSceneManager);
			if (parentScene == null) {
				return;
			}

			GetCommonGuildInfo.Response getCommonGuildInfoResponse = parentScene.GetCommonGuildInfoResponse ();

			// Cached here for OnClickAdmit and OnClickEnterRequest.
			m_admitInviteWindow = parentScene.GetWindow(OwnerGuildSceneManager.WindowType.AdmitInvite);
			m_entryRequestWindow = parentScene.GetWindow(OwnerGuildSceneManager.WindowType.EntryRequest);

			
			//ギルド名設定
			if( m_guildNameInput != null ){
				m_guildNameInput.SetString( m_getGuildInfoResponse.guildInfo.guildName );
			}

			//ロゴ画像設定
			if( m_teamLogoTexture != null && MonoBehaviourSingleton<TeamLogoManager>.IsExist )
			{ 
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( m_teamLogoTexture, m_getGuildInfoResponse.guildInfo.leaderTeamLogo, false ); 
			} 

			//オーナー名設定
			if( m_uiOwnerName != null && m_uiOwnerName != null ){
				m_uiOwnerName.Set( m_getGuildInfoResponse.guildInfo.leaderOwnerName, m_getGuildInfoResponse.guildInfo.leaderTeamId, true );
			}
			if( m_memberListLabel != null ){
				// The member count and the scene-wide maximum fill the wildcards. For example, 12
				// members and maxMember 30 produce the GUILD_LIST_CELL_MEMBER text with 12 and 30
				// substituted.
				Dictionary< TextWildCard, string > replaceDict = new Dictionary<TextWildCard, string>{
					{ TextWildCard.MEMBER_COUNT	, m_getGuildInfoResponse.guildInfo.memberCount.ToString() },
					{ TextWildCard.MEMBER_MAX, getCommonGuildInfoResponse.maxMember.ToString() },
				};
				m_memberListLabel.Text = GetText( TextId.GUILD_LIST_CELL_MEMBER , replaceDict );
			}

			//活動時間設定
			if( m_playTime1Label != null ){
				// Reads activeTimes[0] and activeTimes[1], so the server list needs at least two
				// entries or an index exception is thrown.
				parentScene.SetPlayTime( m_playTime1Label, m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[ 0 ] );
			}
			if( m_playTime2Label != null ){
				parentScene.SetPlayTime( m_playTime2Label, m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[ 1 ] );
			}

			//自己紹介設定
			if( m_commentLabel != null ){
				m_commentLabel.Text =  m_getGuildInfoResponse.guildInfo.profile;
			}

			//加入条件設定
			parentScene.SetAdmitSettingIcon( m_dicAdmitSettingIcon
				,m_getGuildInfoResponse.guildInfo.playStyle.subscribeTypes[ 0 ]	//最初の要素だけ
				);

			// All five panels are hidden first, then at most one is shown. A pending invite shows
			// Invitation, and an existing entry shows Apply_3. Otherwise the admit type decides:
			// Admit shows Apply_1, NoRecruit shows Apply_2, Auto shows Join, and any other value
			// leaves every panel hidden.
			m_entryRequestGameObject.SetActive(false);
			m_entryRequestNoReqruitGameObject.SetActive(false);
			m_entryRequestAlreadyRequestGameObject.SetActive(false);
			m_joinGameObject.SetActive(false);
			m_admitGameObject.SetActive(false);
			OwnerGuildSceneManager.AdmitType admitType = (OwnerGuildSceneManager.AdmitType)m_getGuildInfoResponse.guildInfo.playStyle.subscribeTypes[ 0 ];
			if( m_getGuildPrevisionStatusResponse.previsionStatus == (int)PrevisionStatus.Invite ){
				m_admitGameObject.SetActive(true);
			}else if( m_getGuildPrevisionStatusResponse.previsionStatus == (int)PrevisionStatus.Entry ){
				m_entryRequestAlreadyRequestGameObject.SetActive(true);
			}else{
				if( admitType == OwnerGuildSceneManager.AdmitType.Admit ){
					m_entryRequestGameObject.SetActive(true);
					// Full means memberCount is at least maxMember. For example, 30 of 30 disables
					// the apply button, while 29 of 30 enables it. The Auto branch applies the
					// same test to the join button.
					if ( m_getGuildInfoResponse.guildInfo.memberCount >= getCommonGuildInfoResponse.maxMember){
						m_enterRequestButton.Enabled = false;
					}else{
						m_enterRequestButton.Enabled = true;
					}
				}else if( admitType == OwnerGuildSceneManager.AdmitType.NoRecruit ){
					m_entryRequestNoReqruitGameObject.SetActive(true);
				}else if( admitType == OwnerGuildSceneManager.AdmitType.Auto ){
					m_joinGameObject.SetActive(true);
					if( m_getGuildInfoResponse.guildInfo.memberCount  >= getCommonGuildInfoResponse.maxMember ){
						m_enterButton.Enabled = false;
					}else{
						m_enterButton.Enabled = true;
					}
				}
			}

			//イベントプレイスタイル設定
			parentScene.SetEventPlayStyleIcon( m_dicEventPlayStyleIcon
				,m_getGuildInfoResponse.guildInfo.playStyle.eventDegree);

			//BBSプレイスタイル設定
			parentScene.SetBBSStyleIcon( m_dicBBSStyle1Icon,m_getGuildInfoResponse.guildInfo.playStyle.chatStyle);
			
			// The argument-less Open on the base class makes the now-populated window visible.
			Open();
		}


		
		//-------------------------------------------------------------------------------------------
		//ボタン入力時イベント
		//-------------------------------------------------------------------------------------------
		//クローズ
		void OnClickClose( object sender, object args )
		{
			// The flag stored at open time decides whether closing also ends the scene.
			if(m_isCloseAndSceneDestroy){
				Close( CloseStatus.SceneDestroy );
			}else{
				Close( CloseStatus.Normal );
			}
		}

		void OnClickMemberList( object sender, object args )
		{
			OwnerGuildSceneManager parentScene = ParentScene as OwnerGuildSceneManager;
			if (parentScene != null) {

				AppUIWindow window = parentScene.GetWindow (OwnerGuildSceneManager.WindowType.MemberList);
				if (window != null) {
					// The member list window receives the guild id, the leader's team id, and View
					// as its operation status.
					object[] obj = new object[] {
						m_guildId,
						m_getGuildInfoResponse.guildInfo.leaderTeamId,
						OwnerGuildMemberListWindow.OpeStatus.View,
					};
					window.Open (obj);
				}
			}
		}
		void OnClickGvGResult( object sender, object args )
		{
			OwnerGuildSceneManager parentScene = ParentScene as OwnerGuildSceneManager;
			if (parentScene != null) {

				AppUIWindow window = parentScene.GetWindow (OwnerGuildSceneManager.WindowType.GvGResult);
				if (window != null) {
					// The GvG result window is opened with the guild id boxed as a long.
					window.Open (m_guildId);
				}
			}
		}
		void OnClickEnterRequest( object sender, object args )
		{
			if( m_entryRequestWindow != null )
			{
				object[] openWindowArgs = new object[]{ m_getGuildInfoResponse.guildInfo
					,OwnerGuildEntryRequestWindow.OpenStatus.FromInformationGuest
				};
				// The close handler is subscribed just before opening, and OnCloseEntryRequest
				// removes it. As a result each opening of the entry window fires it once.
				m_entryRequestWindow.onClose += OnCloseEntryRequest;
				m_entryRequestWindow.Open( openWindowArgs );
			}
		}
		void OnCloseEntryRequest( object sender, object args )
		{
			m_entryRequestWindow.onClose -= OnCloseEntryRequest;
			// args is unboxed as an int and compared with the entry window's statuses.
			// OpenInformation and GoToMain close this window, while Already only switches to the
			// already-applied panel.
			if((int)args == (int)OwnerGuildEntryRequestWindow.CloseStatus.OpenInformation){
				Close( OwnerGuildInformationGuestWindow.CloseStatus.GoToInformation );
			}else if((int)args == (int)OwnerGuildEntryRequestWindow.CloseStatus.GoToMain){
				Close( OwnerGuildInformationGuestWindow.CloseStatus.SceneDestroy );
			}else if((int)args == (int)OwnerGuildEntryRequestWindow.CloseStatus.Already){
				//加入申請から戻ってきた場合は「未加入の情報確認画面」に戻る
				m_entryRequestGameObject.SetActive(false);
				m_entryRequestNoReqruitGameObject.SetActive(false);
				m_entryRequestAlreadyRequestGameObject.SetActive(true);
				m_joinGameObject.SetActive(false);
				m_admitGameObject.SetActive(false);
			}
		}
		void OnClickEnter( object sender, object args )
		{
			// Sends a join request with an empty comment. The server's joinResult then tells
			// whether the team joined at once or only filed a request.
			RequestJoinGuild service = new RequestJoinGuild();
			service.request.comment = string.Empty;
			service.request.guildId = m_guildId;
			service.onReceiveResponse += OnReceiveRequestJoinGuild;
			ProtocolManager.Request( service );
		}
		/// <summary>
		/// On Direct_join, the window closes with GoToInformation once the dialog is dismissed.
		/// Otherwise the already-applied panel is shown right away, without waiting for the dialog.
		/// </summary>
		void OnReceiveRequestJoinGuild( ProtocolServiceBase res )
		{
			RequestJoinGuild.Response response = res.responseObject as RequestJoinGuild.Response;
			if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS ){
				if( response.joinResult == (int)RequestJoinGuild.JoinResult.Direct_join ){
					//直接加入の場合は通知して戻る
					string title = GetText(TextId.COMM_CONFIRM);
					Dictionary< TextWildCard, string > replaceDict = new Dictionary<TextWildCard, string>{
						{ TextWildCard.GUILD_NAME	, m_getGuildInfoResponse.guildInfo.guildName }
					};
					string text = GetText(TextId.GUILD_SEARCH_JOIN_DIALOG_MSG,replaceDict,true);

					string ok = GetText(TextId.COMM_OK);
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, text, ok, delegate(SystemDialogManager.Button button) {
						Close( CloseStatus.GoToInformation );
					});
				}else{

					//加入申請の場合は申請送信完了を通知して「未加入の情報確認画面（加入申請済み）」に戻る
					string title = GetText(TextId.COMM_CONFIRM);
					Dictionary< TextWildCard, string > replaceDict = new Dictionary<TextWildCard, string>{
						{ TextWildCard.GUILD_NAME	, m_getGuildInfoResponse.guildInfo.guildName }
					};
					string text = GetText(TextId.GUILD_SEARCH_JOIN_REQUEST_RESULT_DIALOG_MSG,replaceDict,true);

					string ok = GetText(TextId.COMM_OK);
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, text, ok, null);
					m_entryRequestGameObject.SetActive(false);
					m_entryRequestNoReqruitGameObject.SetActive(false);
					m_entryRequestAlreadyRequestGameObject.SetActive(true);
					m_joinGameObject.SetActive(false);
					m_admitGameObject.SetActive(false);
				}
			}else if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.GUILD_JOIN_REQUEST_CLOSED ) {//既処理
				// For GUILD_JOIN_REQUEST_CLOSED, no dialog is shown here. The parent scene is
				// asked to re-fetch the subscription limit for the player's own team id.
				OwnerGuildSceneManager parentScene = ParentScene as OwnerGuildSceneManager;
				if (parentScene != null) {
					//既処理の場合はBAN処理して自分のチームのBAN状況を再取得する
					parentScene.RequestGetGuildSubscriptionLimit(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
			}else{ 
				// For other errors the status dialog is shown. After it is dismissed, only
				// GUILD_NOT_EXIST or GUILD_DISSOLVED close the window with SceneDestroy; any other
				// status leaves it open.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button s) {
					if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.GUILD_NOT_EXIST || response.status == (int)Zentenix.Define.ErrorCode.StatusCode.GUILD_DISSOLVED){
						Close( CloseStatus.SceneDestroy );
					}
				});
			}
		}
		void OnClickAdmit( object sender, object args )
		{
			if( m_admitInviteWindow != null )
			{
				// Uses the same subscribe-then-open pattern as the entry request window, and the
				// close handler unsubscribes itself.
				m_admitInviteWindow.onClose += OnCloseAdmitInvite;
				m_admitInviteWindow.Open( m_getGuildInfoResponse.guildInfo );
			}
		}
		void OnCloseAdmitInvite( object sender, object args )
		{
			if (m_admitInviteWindow != null) {
				m_admitInviteWindow.onClose -= OnCloseAdmitInvite;
			}
			// The boxed int is cast to the invite window's CloseStatus. Any status other than
			// OpenInformation or GoToMain leaves this window open as it is.
			OwnerGuildAdmitInviteWindow.CloseStatus ret = (OwnerGuildAdmitInviteWindow.CloseStatus)(int)args;
			if( ret == OwnerGuildAdmitInviteWindow.CloseStatus.OpenInformation){
				Close( OwnerGuildInformationGuestWindow.CloseStatus.GoToInformation );
			}else if( ret ==OwnerGuildAdmitInviteWindow.CloseStatus.GoToMain ){
				Close( OwnerGuildInformationGuestWindow.CloseStatus.SceneDestroy );
			}
		}
		void OnClickReject( object sender, object args )
		{
			//拒否ダイアログを表示
			string title = GetText(TextId.COMM_CONFIRM);
			Dictionary< TextWildCard, string > replaceDict = new Dictionary<TextWildCard, string>{
				{ TextWildCard.GUILD_NAME	, m_getGuildInfoResponse.guildInfo.guildName }
			};

			string text = GetText(TextId.GUILD_INVITE_CHECK_DENY_DIALOG_MSG,replaceDict,true);
			string ok = GetText(TextId.COMM_OK);
			string no = GetText(TextId.COMM_CANCEL);
			// Only the Left button sends the deny request. Any other button closes the dialog
			// without sending anything.
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, text, ok, no , delegate(SystemDialogManager.Button button) {
				if( button == SystemDialogManager.Button.Left )
				{
					//拒否する
					UpdatePrevisionMember service = new UpdatePrevisionMember();
					service.request.guildId = m_guildId;
					// The deny is sent as UpdatePrevisionMember with the member list window's
					// Invite_deny action for this guild.
					service.request.action = (int)OwnerGuildMemberListWindow.UpdateType.Invite_deny;
					service.onReceiveResponse += OnReceiveUpdatePrevisionMember;
					ProtocolManager.Request( service );
				}
			});
		}

		/// <summary>
		/// After a successful deny is acknowledged, the Apply_1 panel is shown and the other four
		/// are hidden. The apply button keeps whatever Enabled state it last had.
		/// </summary>
		void OnReceiveUpdatePrevisionMember( ProtocolServiceBase res )
		{
			UpdatePrevisionMember.Response response = res.responseObject as UpdatePrevisionMember.Response;
			if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.SUCCESS ){
				//拒否が成功した場合は「情報詳細（未加入状態）に戻る」
				string title = GetText(TextId.COMM_CONFIRM);
				string text = GetText(TextId.GUILD_INVITE_CHECK_DENY_FINISH_DIALOG_MSG);
				string ok = GetText(TextId.COMM_OK);
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(title, text, ok, delegate(SystemDialogManager.Button button) {
					m_entryRequestGameObject.SetActive(true);
					m_entryRequestNoReqruitGameObject.SetActive(false);
					m_entryRequestAlreadyRequestGameObject.SetActive(false);
					m_joinGameObject.SetActive(false);
					m_admitGameObject.SetActive(false);
				});
			}else if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.GUILD_JOIN_REQUEST_CLOSED ) {//既処理
				// Handled the same way as in OnReceiveRequestJoinGuild: the parent re-fetches the
				// team's subscription limit.
				OwnerGuildSceneManager parentScene = ParentScene as OwnerGuildSceneManager;
				if (parentScene != null) {
					//既処理の場合はBAN処理して自分のチームのBAN状況を再取得する
					parentScene.RequestGetGuildSubscriptionLimit(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
			}else{
				//拒否失敗時時はエラー表示してギルド情報に戻る
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (Zentenix.Define.ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button s) {
					// Only GUILD_NOT_EXIST closes the window after the error dialog; other
					// failures leave it open.
					if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.GUILD_NOT_EXIST ){
						Close( CloseStatus.SceneDestroy );
					}
				});

			}
		}


	}
}
