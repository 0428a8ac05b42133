/*
 * Runs the guild management screen for one guild: it fetches the guild's info by id, then shows
 * either a leader panel with editable settings or a read-only member panel, depending on whether
 * the local team is the guild leader. Leader edits to the name, comment, entry toggles and
 * drum-roll choices mark the form as edited and enable the decide button, which saves the settings
 * and then fetches them again. Three flags tie the flow together: m_isOpened gates first-time
 * filling and edit tracking, m_isNeedUpdateed drives the unsaved-changes warning, and
 * m_isSettingCnange picks the close status. Child windows are taken from the parent scene and
 * opened with close handlers that unsubscribe themselves. Every server call is asynchronous, and
 * each response either redraws the view or shows an error dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using ErrorCode = Zentenix.Define.ErrorCode;

namespace Zentenix
{
	/// <summary>
	/// Redraws everything from one cached GetGuildInfo response, so any handler that reads
	/// m_getGuildInfoResponse assumes a successful fetch has already arrived.
	/// </summary>
	public class OwnerGuildControlWindow : AppUIWindow
	{
		/// <summary>
		/// Passed to Close as the result. Normal means nothing was changed on the server, Update
		/// means settings, members or the leader changed, and GoToMain follows leaving, dissolving
		/// or a not-joined error.
		/// </summary>
		public enum CloseStatus
		{
			Normal = 0,
			Update,
			GoToMain,
		}

		//=========================================
		// UI変数
		private AppUIButton m_decideButton;
		private AppUIButton m_closeButton;
		private AppUIButton m_gvgResultButton;

		private AppUIButton m_bbsAllDeleteButton;
		private AppUIButton m_dissolveButton;
		private AppUIButton m_leaveButton;

		private AppUIButton m_changeGuildNameButton;
		private AppUIButton m_changeGuildCommentButton;
		private AppUIButton m_changeEventPlayStyleButton;
		private AppUIButton m_changeBBSStyleButton;
		private AppUIButton m_changePlayTime1Button;
		private AppUIButton m_changePlayTime2Button;

		private AppUIButton m_memberControlButton;

		private AppUIButton m_inviteButton;
		private AppUIButton m_inviteConfirmButton;

		/// <summary>
		/// These four child windows are null until Setup runs with an OwnerGuildSceneManager
		/// parent, and Setup fetches them again on every call.
		/// </summary>
		private AppUIWindow m_drumRollWindow;
		private AppUIWindow m_inviteMenuWindow;
		private AppUIWindow m_searchOwnerWindow;
		private AppUIWindow m_memberListWindow;

		/// <summary>
		/// OnClickDecide reads these three toggles in the order Free, Admit, None and sends the
		/// value of the first one that is on.
		/// </summary>
		private UIToggle m_entrySettingFreeToggle;
		private UIToggle m_entrySettingAdmitToggle;
		private UIToggle m_entrySettingNoneToggle;

		/// <summary>
		/// The badge is shown only when the count of unconfirmed join requests is above zero, and
		/// its text is capped at 99.
		/// </summary>
		private AppUILabel m_admitNewBadgeNumLabel;
		private GameObject m_admitNewBadgeNumGameObject;
		private GameObject m_leaderGameObject;
		private GameObject m_memberGameObject;

		/// <summary>
		/// The same widget set is built twice, once under the Leader subtree and once under the
		/// Member subtree. Only the leader set gets a comment input, and only the member set gets a
		/// comment label, and SetupGuildInfo uses that difference to choose where the profile text
		/// goes.
		/// </summary>
		public class UIWidgets
		{
			public UITeamName m_uiLeaderName;
			public UITexture m_teamLogo;
			public AppUIInput m_guildNameInput;
			public AppUIInput m_guildCommentInput;
			public AppUILabel m_guildCommentLabel;
			public AppUILabel m_memberListLabel;
			public AppUILabel m_playTime1Label;
			public AppUILabel m_playTime2Label;
			/// <summary>
			/// Keyed by the style value received from the server; the key is what
			/// SetEventPlayStyleIcon and SetBBSStyleIcon receive.
			/// </summary>
			public Dictionary<int, GameObject> m_dicEventPlayStyleIcon;
			public Dictionary<int, GameObject> m_dicBBSStyleIcon;

			public UIWidgets()
			{
			}
		}

		private UIWidgets m_leaderWidgets;
		private UIWidgets m_memberWidgets;

		/// <summary>
		/// Loaded from the server on the first setup, replaced when a drum roll closes with OK, and
		/// sent as-is by OnClickDecide.
		/// </summary>
		private int m_selectIndexEventPlayStyle;
		private int m_selectIndexBBSStyle;
		private int m_selectIndexPlayTime1;
		private int m_selectIndexPlayTime2;

		//=========================================
		// 送受信変数
		private long m_guildId;

		//=========================================
		// その他
		private bool m_isSettingCnange;
		/// <summary>
		/// True while the leader has local edits that have not been saved yet; OnClickClose shows a
		/// warning only in that state.
		/// </summary>
		private bool m_isNeedUpdateed;
		/// <summary>
		/// False from Open until the onOpen event fires. While false, change handlers ignore
		/// events, so filling the fields programmatically does not count as an edit, and
		/// SetupGuildInfo is allowed to fill the editable fields.
		/// </summary>
		private bool m_isOpened;

		//=========================================
		// 内部変数
		private ProtocolService.GetGuildInfo.Response m_getGuildInfoResponse;

		//==================================================
		// Public Method
		//==================================================

		/// コンストラクタ
		public OwnerGuildControlWindow( AppUIControl parent, GameObject go )
			: base( parent, go, AppUIWindow.Type.None, true, true )
		{
			// Wires the handlers once for the window's lifetime; calling InitializeUI a second
			// time would subscribe every handler twice.
			InitializeUI();
		}

		//=========================================
		// 初期化
		public void InitializeUI()
		{
			UseAppUIInput();

			m_closeButton = GetButton( "Panel_Guild_Control/Button_Close" );

			if( m_closeButton != null )
			{
				m_closeButton.onClick += OnClickClose;
			}

			m_gvgResultButton = GetButton( "Panel_Guild_Control/Button_GvG_Result" );

			if( m_gvgResultButton != null )
			{
				m_gvgResultButton.onClick += OnClickGvGResult;
			}

			// Setup activates exactly one of these two roots, depending on the leader check.
			m_leaderGameObject = GetGameObjectFromPath( "Panel_Guild_Control/Leader" );
			m_memberGameObject = GetGameObjectFromPath( "Panel_Guild_Control/Member" );

			m_decideButton = GetButton( "Panel_Guild_Control/Leader/Button_Decide" );

			if( m_decideButton != null )
			{
				m_decideButton.onClick += OnClickDecide;
			}

			m_inviteButton = GetButton( "Panel_Guild_Control/Leader/Invitation/Button_Invite" );

			if( m_inviteButton != null )
			{
				m_inviteButton.onClick += OnClickInvite;
			}

			m_inviteConfirmButton = GetButton( "Panel_Guild_Control/Leader/Invitation/Button_Confirm" );

			if( m_inviteConfirmButton != null )
			{
				m_inviteConfirmButton.onClick += OnClickInviteConfirm;
			}

			m_bbsAllDeleteButton = GetButton( "Panel_Guild_Control/Leader/Delete_Breakup/Button_Delete" );

			if( m_bbsAllDeleteButton != null )
			{
				m_bbsAllDeleteButton.onClick += OnClickBBSAllDelete;
			}

			m_dissolveButton = GetButton( "Panel_Guild_Control/Leader/Delete_Breakup/Button_Breakup" );

			if( m_dissolveButton != null )
			{
				m_dissolveButton.onClick += OnClickDissolve;
				m_dissolveButton.Text = GetText( TextId.GUILD_MANAGEMENT_GUILD_DISSOLUTION_BTN );
			}

			m_changeGuildNameButton = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_Guild_Name" );

			if( m_changeGuildNameButton != null )
			{
				m_changeGuildNameButton.onClick += OnClickChangeGuildName;
			}

			m_changeGuildCommentButton = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_Comment" );

			if( m_changeGuildCommentButton != null )
			{
				m_changeGuildCommentButton.onClick += OnClickChangeGuildComment;
			}

			m_changeEventPlayStyleButton = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_Event" );

			if( m_changeEventPlayStyleButton != null )
			{
				m_changeEventPlayStyleButton.onClick += OnClickChangeEventPlayStyle;
			}

			m_changeBBSStyleButton = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_BBS" );

			if( m_changeBBSStyleButton != null )
			{
				m_changeBBSStyleButton.onClick += OnClickChangeBBSStyle;
			}

			m_changePlayTime1Button = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_Time_1" );

			if( m_changePlayTime1Button != null )
			{
				m_changePlayTime1Button.onClick += OnClickChangePlayTime1;
			}

			m_changePlayTime2Button = GetButton( "Panel_Guild_Control/Leader/Change_Button/Button_Change_Time_2" );

			if( m_changePlayTime2Button != null )
			{
				m_changePlayTime2Button.onClick += OnClickChangePlayTime2;
			}

			m_memberControlButton = GetButton( "Panel_Guild_Control/Leader/Button_Member_Management" );

			if( m_memberControlButton != null )
			{
				m_memberControlButton.onClick += OnClickMemberControl;
			}

			GameObject obj;

			// The assignment happens inside the condition, so each toggle is cached and subscribed
			// only if its GameObject exists at that path.
			if( ( obj = GetGameObjectFromPath( "Panel_Guild_Control/Leader/Playstyle/Subscription_Settings/Toggle_1" ) ) != null )
			{
				m_entrySettingFreeToggle = obj.GetComponent<UIToggle>();
				EventDelegate.Add( m_entrySettingFreeToggle.onChange, OnChangeEntrySettingFree );
			}

			if( ( obj = GetGameObjectFromPath( "Panel_Guild_Control/Leader/Playstyle/Subscription_Settings/Toggle_2" ) ) != null )
			{
				m_entrySettingAdmitToggle = obj.GetComponent<UIToggle>();
				EventDelegate.Add( m_entrySettingAdmitToggle.onChange, OnChangeEntrySettingAdmit );
			}

			if( ( obj = GetGameObjectFromPath( "Panel_Guild_Control/Leader/Playstyle/Subscription_Settings/Toggle_3" ) ) != null )
			{
				m_entrySettingNoneToggle = obj.GetComponent<UIToggle>();
				EventDelegate.Add( m_entrySettingNoneToggle.onChange, OnChangeEntrySettingNone );
			}

			m_leaderWidgets = new UIWidgets();
			// The path prefix ends with a slash because InitializeGuildInfo appends child names
			// directly, for example "Panel_Guild_Control/Leader/" + "Input_Guild_Name".
			InitializeGuildInfo( m_leaderWidgets, "Panel_Guild_Control/Leader/" );
			m_leaderWidgets.m_guildCommentInput = GetInput( "Panel_Guild_Control/Leader/Introduction/Input_Comment" );

			if( m_leaderWidgets.m_guildCommentInput != null )
			{
				// The comment is capped at 30 characters, the same limit that
				// SetDecideButtonEnable checks. Line feeds and Enter are ignored so the comment
				// stays on one line, and ResizeHeight lets the label grow as the text wraps.
				m_leaderWidgets.m_guildCommentInput.SetOverflowMethod( UILabel.Overflow.ResizeHeight );
				m_leaderWidgets.m_guildCommentInput.SetLimitLength( 30 );
				m_leaderWidgets.m_guildCommentInput.IgnoreShortcutEnter = true;
				m_leaderWidgets.m_guildCommentInput.IgnoreLineFeed( true );
				m_leaderWidgets.m_guildCommentInput.onSelected += OnSelectGuildComment;
				m_leaderWidgets.m_guildCommentInput.onDeselected += OnDeselectGuildComment;
				m_leaderWidgets.m_guildCommentInput.onChange += OnChangeGuildComment;
			}

			m_admitNewBadgeNumLabel = GetLabel( "Panel_Guild_Control/Leader/Invitation/Button_Confirm/Badge/Label_Count" );
			m_admitNewBadgeNumGameObject = GetGameObjectFromPath( "Panel_Guild_Control/Leader/Invitation/Button_Confirm/Badge" );

			m_leaveButton = GetButton( "Panel_Guild_Control/Member/Secession/Button_Secession" );

			if( m_leaveButton != null )
			{
				m_leaveButton.onClick += OnClickLeave;
			}

			// The member panel shows the comment as a plain label and disables its name input, so
			// members get a read-only view of the same data.
			m_memberWidgets = new UIWidgets();
			InitializeGuildInfo( m_memberWidgets, "Panel_Guild_Control/Member/" );
			m_memberWidgets.m_guildCommentLabel = GetLabel( "Panel_Guild_Control/Member/Introduction/Label_Comment" );
			m_memberWidgets.m_guildNameInput.Enabled = false;

			// OnOpened sets m_isOpened, and only after that do edits mark the form as changed.
			onOpen += OnOpened;
		}

		/// <summary>
		/// Builds the widgets that both panels share under the given prefix. Note that both name
		/// inputs subscribe to the same handlers, so selecting either one toggles the leader's
		/// change-name button.
		/// </summary>
		private void InitializeGuildInfo( UIWidgets widgets, string path )
		{
			widgets.m_guildNameInput = GetInput( path + "Input_Guild_Name" );

			if( widgets.m_guildNameInput != null )
			{
				widgets.m_guildNameInput.SetLimitLength( 10 );
				widgets.m_guildNameInput.onSelected += OnSelectGuildName;
				widgets.m_guildNameInput.onDeselected += OnDeselectGuildName;
				widgets.m_guildNameInput.onChange += OnChangeGuildName;
			}

			GameObject obj;

			if( ( obj = GetGameObjectFromPath( path + "Team_Logo" ) ) != null )
			{
				widgets.m_teamLogo = obj.GetComponent<UITexture>();
			}

			if( ( obj = GetGameObjectFromPath( path + "Label_Leader_Name" ) ) != null )
			{
				// Adds a new UITeamName component at runtime instead of looking up an existing
				// one.
				widgets.m_uiLeaderName = obj.AddComponent<UITeamName>();
			}

			widgets.m_memberListLabel = GetLabel( path + "Label_Member" );

			widgets.m_playTime1Label = GetLabel( path + "Playstyle/Activity_Time/Label_Time_1" );
			widgets.m_playTime2Label = GetLabel( path + "Playstyle/Activity_Time/Label_Time_2" );

			// Keys 2 and 3 point to Style_3 and Style_2, so the order of the keys differs from the
			// order of the object names. Null lookups are stored as they are.
			widgets.m_dicEventPlayStyleIcon = new Dictionary<int, GameObject>();
			widgets.m_dicEventPlayStyleIcon.Add( 1, GetGameObjectFromPath( path + "Playstyle/Event/Style_1" ) );
			widgets.m_dicEventPlayStyleIcon.Add( 2, GetGameObjectFromPath( path + "Playstyle/Event/Style_3" ) );
			widgets.m_dicEventPlayStyleIcon.Add( 3, GetGameObjectFromPath( path + "Playstyle/Event/Style_2" ) );
			widgets.m_dicEventPlayStyleIcon.Add( 4, GetGameObjectFromPath( path + "Playstyle/Event/Style_4" ) );

			widgets.m_dicBBSStyleIcon = new Dictionary<int, GameObject>();
			widgets.m_dicBBSStyleIcon.Add( 1, GetGameObjectFromPath( path + "Playstyle/BBS/Style_1" ) );
			widgets.m_dicBBSStyleIcon.Add( 2, GetGameObjectFromPath( path + "Playstyle/BBS/Style_2" ) );
			widgets.m_dicBBSStyleIcon.Add( 3, GetGameObjectFromPath( path + "Playstyle/BBS/Style_3" ) );
		}

		//=========================================
		// 更新
		public override void Update( float elapsedTime )
		{
			base.Update( elapsedTime );
		}

		//=========================================
		// 開始
		public override void Open( object args )
		{
			m_guildId = (long)args;
			m_isOpened = false;

			ProtocolService.GetGuildInfo getGuildInfo = new ProtocolService.GetGuildInfo();
			getGuildInfo.request.guildId = m_guildId;
			getGuildInfo.onReceiveResponse += OnReceiveGetGuildInfo;
			ProtocolManager.Request( getGuildInfo );
		}

		/// <summary>
		/// Handles the first load and also the refetches after an admit or a member-list update. In
		/// those later cases m_isOpened is already true, so Setup refreshes only the display values
		/// and sets m_isSettingCnange. A response that is not a GetGuildInfo response is ignored
		/// silently, and an error status closes the window with Normal once the dialog is
		/// dismissed.
		/// </summary>
		private void OnReceiveGetGuildInfo( ProtocolService.ProtocolServiceBase res )
		{
			m_getGuildInfoResponse = res.responseObject as ProtocolService.GetGuildInfo.Response;

			if( m_getGuildInfoResponse == null )
			{
				return;
			}

			if( m_getGuildInfoResponse.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				Setup( false );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)m_getGuildInfoResponse.status,
				s =>
				{
					Close( CloseStatus.Normal );
				},
				false );
			}
		}

		/// <summary>
		/// Handles the refetch after a successful save. Setup(true) redraws the comment from the
		/// server's stored profile. If writing the comment raises the input's change event,
		/// OnChangeGuildComment would mark the form as edited again, so the two lines after Setup
		/// leave the form clean either way.
		/// </summary>
		private void OnReceiveGetGuildInfoFromUpdate( ProtocolService.ProtocolServiceBase res )
		{
			m_getGuildInfoResponse = res.responseObject as ProtocolService.GetGuildInfo.Response;

			if( m_getGuildInfoResponse == null )
			{
				return;
			}

			if( m_getGuildInfoResponse.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				Setup( true );
				SetDecideButtonEnable( false );
				m_isNeedUpdateed = false;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)m_getGuildInfoResponse.status,
				s =>
				{
					Close( CloseStatus.Normal );
				},
				false );
			}
		}

		/// <summary>
		/// Updates only the badge and leaves the rest of the view alone. For example, 0 or fewer
		/// requests hides the badge, 5 shows "5", and 150 shows "99".
		/// </summary>
		private void OnReceiveGetGuildInfo_UpdateBadge( ProtocolService.ProtocolServiceBase res )
		{
			m_getGuildInfoResponse = res.responseObject as ProtocolService.GetGuildInfo.Response;

			if( m_getGuildInfoResponse == null )
			{
				return;
			}

			if( m_getGuildInfoResponse.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				if( m_getGuildInfoResponse.unconfirmedJoinRequestNum <= 0 )
				{
					m_admitNewBadgeNumGameObject.SetActive( false );
				}
				else
				{
					m_admitNewBadgeNumGameObject.SetActive( true );
					m_admitNewBadgeNumLabel.Text = Mathf.Min( m_getGuildInfoResponse.unconfirmedJoinRequestNum, 99 ).ToString();
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)m_getGuildInfoResponse.status,
				s =>
				{
					Close( CloseStatus.Normal );
				},
				false );
			}
		}

		/// <summary>
		/// Decides between the leader and member views by comparing the guild's leaderTeamId with
		/// the local team id. It runs for the first open (m_isOpened false) and for later refetches
		/// (m_isOpened true), and the two cases differ in which fields are refilled and which flags
		/// are reset.
		/// </summary>
		private void Setup( bool forceUpdateComment )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene != null )
			{
				m_drumRollWindow = guildScene.GetWindow( OwnerGuildSceneManager.WindowType.DrumRoll );
				m_inviteMenuWindow = guildScene.GetWindow( OwnerGuildSceneManager.WindowType.InviteMenu );
				m_searchOwnerWindow = guildScene.GetWindow( OwnerGuildSceneManager.WindowType.SearchOwner );
				m_memberListWindow = guildScene.GetWindow( OwnerGuildSceneManager.WindowType.MemberList );
			}

			// リーダー情報のセットアップ
			if( m_getGuildInfoResponse.guildInfo.leaderTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId )
			{
				if( m_getGuildInfoResponse.unconfirmedJoinRequestNum <= 0 )
				{
					m_admitNewBadgeNumGameObject.SetActive( false );
				}
				else
				{
					m_admitNewBadgeNumGameObject.SetActive( true );
					m_admitNewBadgeNumLabel.Text = Mathf.Min( m_getGuildInfoResponse.unconfirmedJoinRequestNum, 99 ).ToString();
				}

				// The toggles are set only on the first setup, so a later refetch does not
				// overwrite entry settings the leader has changed but not saved. This reads
				// subscribeTypes[0], so the list must not be empty.
				if( !m_isOpened )
				{
					// チーム募集条件
					if( m_getGuildInfoResponse.guildInfo.playStyle.subscribeTypes[ 0 ] == 1 )
					{
						m_entrySettingFreeToggle.Set( true );
					}
					else
					{
						m_entrySettingFreeToggle.Set( false );
					}
					if( m_getGuildInfoResponse.guildInfo.playStyle.subscribeTypes[ 0 ] == 0 )
					{
						m_entrySettingAdmitToggle.Set( true );
					}
					else
					{
						m_entrySettingAdmitToggle.Set( false );
					}
					if( m_getGuildInfoResponse.guildInfo.playStyle.subscribeTypes[ 0 ] == 2 )
					{
						m_entrySettingNoneToggle.Set( true );
					}
					else
					{
						m_entrySettingNoneToggle.Set( false );
					}
				}

				// 情報のセットアップ
				SetupGuildInfo( m_leaderWidgets, forceUpdateComment );

				// ゲームオブジェクトのセットアップ
				m_leaderGameObject.SetActive( true );
				m_memberGameObject.SetActive( false );
			}
			else
			{
				// 情報のセットアップ
				SetupGuildInfo( m_memberWidgets, forceUpdateComment );

				// ゲームオブジェクトのセットアップ
				m_leaderGameObject.SetActive( false );
				m_memberGameObject.SetActive( true );
			}

			// On the first setup the window is actually opened and its flags start clean, with the
			// decide button disabled. On later setups the data came from a refetch, so the close
			// status is raised to Update.
			if( !m_isOpened )
			{
				base.Open();

				// 各種フラグ初期化
				m_isSettingCnange = false;
				m_isNeedUpdateed = false;
				SetDecideButtonEnable( false );
			}
			else
			{
				m_isSettingCnange = true;
			}
		}

		/// <summary>
		/// Raised by the base window once it has opened; from then on, input changes count as
		/// edits.
		/// </summary>
		private void OnOpened( object sender, object args )
		{
			m_isOpened = true;
		}

		/// <summary>
		/// Fills one panel's widgets from the cached response. The logo, leader name and member
		/// count are refreshed on every call. The name, comment, style icons and play times are
		/// written only on the first setup, or just the comment when forceUpdateComment is set, so
		/// that refetches do not discard the leader's unsaved choices.
		/// </summary>
		private void SetupGuildInfo( UIWidgets widgets, bool forceUpdateComment )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			ProtocolService.GetCommonGuildInfo.Response commonGuildInfoRes = guildScene.GetCommonGuildInfoResponse();

			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( widgets.m_teamLogo, m_getGuildInfoResponse.guildInfo.leaderTeamLogo );
			widgets.m_uiLeaderName.Set( m_getGuildInfoResponse.guildInfo.leaderOwnerName, m_getGuildInfoResponse.guildInfo.leaderTeamId, true );

			if( widgets.m_memberListLabel != null )
			{
				// For example, memberCount 7 and maxMember 20 put "7" into Num1 and "20" into Num2
				// of the member-count text.
				Dictionary<TextWildCard, string> wildCardTable = new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.Num1, m_getGuildInfoResponse.guildInfo.memberCount.ToString() },
					{ TextWildCard.Num2, commonGuildInfoRes.maxMember.ToString() },
				};

				widgets.m_memberListLabel.Text = GetText( TextId.GUILD_LIST_CELL_MEMBER, wildCardTable );
			}

			// 表示更新、ただし開いたときの一回のみ
			if( !m_isOpened )
			{
				widgets.m_guildNameInput.SetString( m_getGuildInfoResponse.guildInfo.guildName );
				// The member widgets have a comment label and the leader widgets have a comment
				// input, so exactly one of these branches applies for each panel.
				if( widgets.m_guildCommentLabel != null )
				{
					widgets.m_guildCommentLabel.Text = m_getGuildInfoResponse.guildInfo.profile;
				}
				else if( widgets.m_guildCommentInput != null )
				{
					widgets.m_guildCommentInput.SetString( m_getGuildInfoResponse.guildInfo.profile );
				}

				m_selectIndexEventPlayStyle = m_getGuildInfoResponse.guildInfo.playStyle.eventDegree;
				guildScene.SetEventPlayStyleIcon( widgets.m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle );
				m_selectIndexBBSStyle = m_getGuildInfoResponse.guildInfo.playStyle.chatStyle;
				guildScene.SetBBSStyleIcon( widgets.m_dicBBSStyleIcon, m_selectIndexBBSStyle );

				// Reads activeTimes[0] and activeTimes[1], so the server list must have at least
				// two entries.
				m_selectIndexPlayTime1 = m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[ 0 ];
				guildScene.SetPlayTime( widgets.m_playTime1Label, m_selectIndexPlayTime1 );
				m_selectIndexPlayTime2 = m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[ 1 ];
				guildScene.SetPlayTime( widgets.m_playTime2Label, m_selectIndexPlayTime2 );
			}
			else if( forceUpdateComment )
			{
				if( widgets.m_guildCommentLabel != null )
				{
					widgets.m_guildCommentLabel.Text = m_getGuildInfoResponse.guildInfo.profile;
				}
				else if( widgets.m_guildCommentInput != null )
				{
					widgets.m_guildCommentInput.SetString( m_getGuildInfoResponse.guildInfo.profile );
				}
			}
		}

		//=========================================
		// 決定ボタン押下
		private void OnClickDecide( object sender, object args )
		{
			ProtocolService.UpdateGuildSetting updateGuildSetting = new ProtocolService.UpdateGuildSetting();
			updateGuildSetting.request.guildName = m_leaderWidgets.m_guildNameInput.GetString();
			updateGuildSetting.request.profile = m_leaderWidgets.m_guildCommentInput.GetString();
			updateGuildSetting.request.playStyle = new ProtocolService.Param.PlayStyle();
			updateGuildSetting.request.playStyle.subscribeTypes = new List<int>();

			// 加入チーム募集条件の判定
			if( m_entrySettingFreeToggle.value )
			{
				updateGuildSetting.request.playStyle.subscribeTypes.Add( 1 );
			}
			else if( m_entrySettingAdmitToggle.value )
			{
				updateGuildSetting.request.playStyle.subscribeTypes.Add( 0 );
			}
			else if( m_entrySettingNoneToggle.value )
			{
				updateGuildSetting.request.playStyle.subscribeTypes.Add( 2 );
			}

			updateGuildSetting.request.playStyle.chatStyle = m_selectIndexBBSStyle;
			updateGuildSetting.request.playStyle.eventDegree = m_selectIndexEventPlayStyle;
			// The order matches the reading order in SetupGuildInfo: slot 0 is play time 1 and
			// slot 1 is play time 2.
			updateGuildSetting.request.playStyle.activeTimes = new List<int>{ m_selectIndexPlayTime1, m_selectIndexPlayTime2 };

			updateGuildSetting.onReceiveResponse += OnReceiveUpdateGuildSetting;
			ProtocolManager.Request( updateGuildSetting );
		}

		//=========================================
		// 戻るボタン押下
		private void OnClickClose( object sender, object args )
		{
			if( m_getGuildInfoResponse.guildInfo.leaderTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId )
			{
				if( m_isNeedUpdateed )
				{
					string errorTitle = GetText( TextId.COMM_WARNING );
					string errorMessage = GetText( TextId.OWNER_CHANGE_CANCEL_CAUTION );
					string buttonTextLeft = GetText( TextId.COMM_OK );
					string buttonTextRight = GetText( TextId.COMM_CANCEL );

					// 編集したが決定してない状態でもどってきたらダイアログを表示する
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(
						errorTitle, errorMessage, buttonTextLeft, buttonTextRight,
						s =>
						{
							if( s == SystemDialogManager.Button.Left )
							{
								if( m_isSettingCnange )
								{
									Close( CloseStatus.Update );
								}
								else
								{
									Close( CloseStatus.Normal );
								}
							}
						},
					false, false );
				}
				else if( m_isSettingCnange )
				{
					Close( CloseStatus.Update );
				}
				else
				{
					Close( CloseStatus.Normal );
				}
			}
			else
			{
				Close( CloseStatus.Normal );
			}
		}

		//=========================================
		// 設定変更通信レスポンス
		private void OnReceiveUpdateGuildSetting( ProtocolService.ProtocolServiceBase res )
		{
			ProtocolService.UpdateGuildSetting.Response response = res.responseObject as ProtocolService.UpdateGuildSetting.Response;

			if( response == null )
			{
				return;
			}

			// 正常に届いた場合
			if( response.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				SetDecideButtonEnable( false );
				m_isSettingCnange = true;
				m_isNeedUpdateed = false;

				ProtocolService.GetGuildInfo getGuildInfo = new ProtocolService.GetGuildInfo();
				getGuildInfo.request.guildId = m_guildId;
				getGuildInfo.onReceiveResponse += OnReceiveGetGuildInfoFromUpdate;
				ProtocolManager.Request( getGuildInfo );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)response.status, null );
			}
		}

		// チャットメッセージ削除レスポンス
		private void OnReceiveDeleteGuildChatMessage( ProtocolService.ProtocolServiceBase res )
		{
			ProtocolService.DeleteGuildChatMessage.Response response = res.responseObject as ProtocolService.DeleteGuildChatMessage.Response;

			if( response == null )
			{
				return;
			}

			if( response.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				string dialogTitle = GetText( TextId.COMM_CONFIRM );
				string dialogMessage = GetText( TextId.GUILD_CHAT_LOG_ALL_DELETE_FINISH_DIALOG_MSG );
				string onlyOkText = GetText( TextId.COMM_OK );

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					dialogTitle, dialogMessage, onlyOkText,
					s =>
					{
						// 削除した場合は更新フラグを立てる
						m_isSettingCnange = true;
					},
				false, false );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)response.status,
				s =>
				{
					// ギルド未所属の場合、メインへ移行
					if( response.status == (int)ErrorCode.StatusCode.NOT_JOINED_GUILD )
					{
						Close( CloseStatus.GoToMain );
					}
				},
				false );
			}
		}

		//=========================================
		// GvG結果ボタン押下
		private void OnClickGvGResult( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene != null )
			{
				AppUIWindow gvgResultWindow = guildScene.GetWindow( OwnerGuildSceneManager.WindowType.GvGResult );

				if( gvgResultWindow != null )
				{
					gvgResultWindow.Open( m_guildId );
				}
			}
		}

		//=========================================
		// チーム未所属ボタン押下
		private void OnClickInvite( object sender, object args )
		{
			if( m_searchOwnerWindow != null )
			{
				m_searchOwnerWindow.onClose += OnCloseSearchOwner;
				m_searchOwnerWindow.Open();

				SeHandler.Play( 3 );
			}
		}

		private void OnCloseSearchOwner( object sender, object args )
		{
			if( m_searchOwnerWindow != null )
			{
				m_searchOwnerWindow.onClose -= OnCloseSearchOwner;
			}

			// args must be the search window's own CloseStatus; only GoToMain closes this window,
			// and any other status does nothing.
			OwnerGuildSearchOwnerWindow.CloseStatus closeStatus = (OwnerGuildSearchOwnerWindow.CloseStatus)args;

			if( closeStatus == OwnerGuildSearchOwnerWindow.CloseStatus.GoToMain )
			{
				Close( CloseStatus.GoToMain );
			}
		}

		//=========================================
		// チーム未所属申請許可ボタン押下
		private void OnClickInviteConfirm( object sender, object args )
		{
			if( m_inviteMenuWindow != null )
			{
				m_inviteMenuWindow.onClose += OnCloseInviteMenu;
				m_inviteMenuWindow.Open( m_getGuildInfoResponse );

				SeHandler.Play( 3 );
			}
		}

		/// <summary>
		/// When the menu closes with Admit, the first branch starts a full refetch, and because
		/// Admit is not GoToMain the else branch then starts a second refetch for the badge. Both
		/// requests overwrite the cached response when they return. Any close other than GoToMain
		/// sets m_isSettingCnange.
		/// </summary>
		private void OnCloseInviteMenu( object sender, object args )
		{
			if( m_inviteMenuWindow != null )
			{
				m_inviteMenuWindow.onClose -= OnCloseInviteMenu;
			}

			OwnerGuildInviteMenuWindow.CloseStatus closeStatus = (OwnerGuildInviteMenuWindow.CloseStatus)args;

			if( closeStatus == OwnerGuildInviteMenuWindow.CloseStatus.Admit )
			{
				m_isSettingCnange = true;

				// メンバー数も増加するので情報を取得し直す
				ProtocolService.GetGuildInfo getGuildInfo = new ProtocolService.GetGuildInfo();
				getGuildInfo.request.guildId = m_guildId;
				getGuildInfo.onReceiveResponse += OnReceiveGetGuildInfo;
				ProtocolManager.Request( getGuildInfo );
			}

			if( closeStatus == OwnerGuildInviteMenuWindow.CloseStatus.GoToMain )
			{
				Close( CloseStatus.GoToMain );
			}
			else
			{
				// リーダーに戻ったとき、最新の加入申請数のバッジを取る
				ProtocolService.GetGuildInfo getGuildInfo = new ProtocolService.GetGuildInfo();
				m_isSettingCnange = true;
				getGuildInfo.request.guildId = m_guildId;
				getGuildInfo.onReceiveResponse += OnReceiveGetGuildInfo_UpdateBadge;
				ProtocolManager.Request( getGuildInfo );
			}
		}

		//=========================================
		// BBS全削除ボタン押下
		private void OnClickBBSAllDelete( object sender, object args )
		{
			string dialogTitle = GetText( TextId.COMM_CONFIRM );
			string dialogMessage = GetText( TextId.GUILD_CHAT_LOG_ALL_DELETE_DIALOG_MSG_1 );
			string buttonTextLeft = GetText( TextId.COMM_OK );
			string buttonTextRight = GetText( TextId.COMM_CANCEL );

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
				dialogTitle, dialogMessage, buttonTextLeft, buttonTextRight,
				s =>
				{
					if( s == SystemDialogManager.Button.Left )
					{
						ProtocolService.DeleteGuildChatMessage deleteGuildMessage = new ProtocolService.DeleteGuildChatMessage();
						deleteGuildMessage.request.id = 0; // すべて削除
						deleteGuildMessage.request.targetTeamId = 0; // すべて削除
						deleteGuildMessage.request.from = (int)DeleteGuildChatMessageFlag.GuildChat; // チャットメッセージから削除
						deleteGuildMessage.onReceiveResponse += OnReceiveDeleteGuildChatMessage;
						ProtocolManager.Request( deleteGuildMessage );
					}
				},
			false, false );
		}

		//=========================================
		// ギルド解散ボタン押下
		private void OnClickDissolve( object sender, object args )
		{
			if( m_getGuildInfoResponse.guildInfo.memberCount == 1 )
			{
				string dialogTitle = GetText( TextId.COMM_CONFIRM );
				string dialogMessage = GetText( TextId.GUILD_DISSOLUTION_DIALOG_MSG_1 );
				string buttonTextLeft = GetText( TextId.COMM_OK );
				string buttonTextRight = GetText( TextId.COMM_CANCEL );

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
					dialogTitle, dialogMessage, buttonTextLeft, buttonTextRight,
					s =>
					{
						if( s == SystemDialogManager.Button.Left )
						{
							ProtocolService.ExecuteGuildBreakup executeGuildBreakup = new ProtocolService.ExecuteGuildBreakup();
							executeGuildBreakup.onReceiveResponse += OnReceiveExecuteGuildBreakup;
							ProtocolManager.Request( executeGuildBreakup );
						}
					},
				false, false );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ErrorCode.StatusCode.GUILD_BREAKUP_MEMBER_OVER_ERROR );
			}
		}

		// ギルド解散レスポンス
		private void OnReceiveExecuteGuildBreakup( ProtocolService.ProtocolServiceBase res )
		{
			ProtocolService.ExecuteGuildBreakup.Response response = res.responseObject as ProtocolService.ExecuteGuildBreakup.Response;

			if( response.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				string dialogTitle = GetText( TextId.COMM_CONFIRM );
				string dialogMessage = GetText( TextId.GUILD_DISSOLUTION_FINISH_DIALOG_MSG );
				string onlyOkText = GetText( TextId.COMM_OK );

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					dialogTitle, dialogMessage, onlyOkText,
					s =>
					{
						Close( CloseStatus.GoToMain );
					},
				false, false );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)response.status, null );
			}
		}

		//=========================================
		// 脱退ボタン押下
		private void OnClickLeave( object sender, object args )
		{
			string dialogTitle = GetText( TextId.COMM_CONFIRM );
			string dialogMessage = GetText( TextId.GUILD_SECESSION_DIALOG_MSG_1 );
			string buttonTextLeft = GetText( TextId.COMM_OK );
			string buttonTextRight = GetText( TextId.COMM_CANCEL );

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
				dialogTitle, dialogMessage, buttonTextLeft, buttonTextRight,
				s =>
				{
					if( s == SystemDialogManager.Button.Left )
					{
						ProtocolService.ExecuteGuildSecession executeGuildSecession = new ProtocolService.ExecuteGuildSecession();
						executeGuildSecession.request.targetTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
						executeGuildSecession.onReceiveResponse += OnReceiveExecuteGuildSecession;
						ProtocolManager.Request( executeGuildSecession );
					}
				},
			false, false );
		}

		// ギルド脱退レスポンス
		private void OnReceiveExecuteGuildSecession( ProtocolService.ProtocolServiceBase res )
		{
			ProtocolService.ExecuteGuildSecession.Response response = res.responseObject as ProtocolService.ExecuteGuildSecession.Response;

			if( response.status == (int)ErrorCode.StatusCode.SUCCESS )
			{
				string dialogTitle = GetText( TextId.COMM_CONFIRM );
				string dialogMessage = GetText( TextId.GUILD_SECESSION_FINISH_DIALOG_MSG );
				string onlyOkText = GetText( TextId.COMM_OK );

				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
					dialogTitle, dialogMessage, onlyOkText,
					s =>
					{
						Close( CloseStatus.GoToMain );
					},
				false, false );
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( (ErrorCode.StatusCode)response.status,
				s =>
				{
					// リーダーは脱退できないのでギルドに所属してない判定
					if( response.status == (int)ErrorCode.StatusCode.GUILD_SECESSION_ERROR_FOR_NOT_JOIN )
					{
						Close( CloseStatus.GoToMain );
					}
				},
				false );
			}
		}

		//=========================================
		// ギルド名変更ボタン押下
		private void OnClickChangeGuildName( object sender, object args )
		{
			m_leaderWidgets.m_guildNameInput.Selected = true;
		}

		//=========================================
		// ギルド紹介変更ボタン押下
		private void OnClickChangeGuildComment( object sender, object args )
		{
			m_leaderWidgets.m_guildCommentInput.Selected = true;
		}

		//=========================================
		// イベントプレイスタイル変更ボタン押下
		private void OnClickChangeEventPlayStyle( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				OwnerGuildDrumRollWindow.Parameter drumRollParameter = new OwnerGuildDrumRollWindow.Parameter();
				drumRollParameter.m_titleString = GetText( TextId.GUILD_PLAYSTYLE_EVENT_DRUMROLL_MSG );
				drumRollParameter.m_itemDic = guildScene.m_dicControlEventPlayStyleText;
				drumRollParameter.m_selectIndex = m_selectIndexEventPlayStyle;
				drumRollParameter.m_useTextManager = true;

				m_drumRollWindow.onClose += OnCloseEventPlayStyleDrumRoll;
				m_drumRollWindow.Open( drumRollParameter );
			}
		}

		//=========================================
		// BBSスタイル変更ボタン押下
		private void OnClickChangeBBSStyle( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				OwnerGuildDrumRollWindow.Parameter drumRollParameter = new OwnerGuildDrumRollWindow.Parameter();
				drumRollParameter.m_titleString = GetText( TextId.GUILD_PLAYSTYLE_CHAT_DRUMROLL_MSG );
				drumRollParameter.m_itemDic = guildScene.m_dicControlBBSStyleText;
				drumRollParameter.m_selectIndex = m_selectIndexBBSStyle;
				drumRollParameter.m_useTextManager = true;

				m_drumRollWindow.onClose += OnCloseBBSStyleDrumRoll;
				m_drumRollWindow.Open( drumRollParameter );
			}
		}

		//=========================================
		// 活動時間変更1ボタン押下
		private void OnClickChangePlayTime1( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				OwnerGuildDrumRollWindow.Parameter drumRollParameter = new OwnerGuildDrumRollWindow.Parameter();
				drumRollParameter.m_titleString = GetText( TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG );
				drumRollParameter.m_itemDic = guildScene.GetControlPlayTime1Dictionary();
				drumRollParameter.m_selectIndex = m_selectIndexPlayTime1;
				drumRollParameter.m_useTextManager = false;

				m_drumRollWindow.onClose += OnClosePlayTime1DrumRoll;
				m_drumRollWindow.Open( drumRollParameter );
			}
		}

		//=========================================
		// 活動時間変更2ボタン押下
		private void OnClickChangePlayTime2( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				OwnerGuildDrumRollWindow.Parameter drumRollParameter = new OwnerGuildDrumRollWindow.Parameter();
				drumRollParameter.m_titleString = GetText( TextId.GUILD_PLAYSTYLE_ACTIVE_TIME_DRUMROLL_MSG );
				drumRollParameter.m_itemDic = guildScene.GetControlPlayTime2Dictionary();
				drumRollParameter.m_selectIndex = m_selectIndexPlayTime2;
				drumRollParameter.m_useTextManager = false;

				m_drumRollWindow.onClose += OnClosePlayTime2DrumRoll;
				m_drumRollWindow.Open( drumRollParameter );
			}
		}

		//=========================================
		// メンバー管理ボタン押下
		private void OnClickMemberControl( object sender, object args )
		{
			object[] memberListParameter = new object[]
			{
				m_guildId,
				m_getGuildInfoResponse.guildInfo.leaderTeamId,
				OwnerGuildMemberListWindow.OpeStatus.Control
			};

			m_memberListWindow.onClose += OnCloseMemberListWindow;
			m_memberListWindow.Open( memberListParameter );
		}

		/// <summary>
		/// ChangeLeader closes this window reporting Update. Update fetches the guild again through
		/// OnReceiveGetGuildInfo, which with m_isOpened true refreshes the member count and badge
		/// and sets m_isSettingCnange. Other statuses only unsubscribe.
		/// </summary>
		private void OnCloseMemberListWindow( object sender, object args )
		{
			OwnerGuildMemberListWindow.CloseStatus closeStatus = (OwnerGuildMemberListWindow.CloseStatus)args;
			m_memberListWindow.onClose -= OnCloseMemberListWindow;

			if( closeStatus == OwnerGuildMemberListWindow.CloseStatus.ChangeLeader )
			{
				Close( CloseStatus.Update );
			}
			else if( closeStatus == OwnerGuildMemberListWindow.CloseStatus.Update )
			{
				// メンバーリストが更新された場合、ギルド情報を取得し直す
				ProtocolService.GetGuildInfo getGuildInfo = new ProtocolService.GetGuildInfo();
				getGuildInfo.request.guildId = m_guildId;
				getGuildInfo.onReceiveResponse += OnReceiveGetGuildInfo;
				ProtocolManager.Request( getGuildInfo );
			}
		}

		//==================================================
		// EventHandler
		//==================================================

		private void OnSelectGuildName( object sender, object args )
		{
			m_changeGuildNameButton.Enabled = false;
		}

		private void OnDeselectGuildName( object sender, object args )
		{
			m_changeGuildNameButton.Enabled = true;
		}

		/// <summary>
		/// Edits that arrive before the window has opened come from the initial fill and are
		/// ignored.
		/// </summary>
		private void OnChangeGuildName( object sender, object args )
		{
			if( m_isOpened )
			{
				SetDecideButtonEnable( true );
				m_isNeedUpdateed = true;
			}
		}

		private void OnSelectGuildComment( object sender, object args )
		{
			m_changeGuildCommentButton.Enabled = false;
		}

		private void OnDeselectGuildComment( object sender, object args )
		{
			m_changeGuildCommentButton.Enabled = true;
		}

		private void OnChangeGuildComment( object sender, object args )
		{
			if( m_isOpened )
			{
				SetDecideButtonEnable( true );
				m_isNeedUpdateed = true;
			}
		}

		//=========================================
		// 加入チーム条件取得、それぞれ一つしか押されないように設計されています
		private void OnChangeEntrySettingFree()
		{
			if( m_isOpened )
			{
				SetDecideButtonEnable( true );
				m_isNeedUpdateed = true;
			}
		}

		private void OnChangeEntrySettingAdmit()
		{
			if( m_isOpened )
			{
				SetDecideButtonEnable( true );
				m_isNeedUpdateed = true;
			}
		}

		private void OnChangeEntrySettingNone()
		{
			if( m_isOpened )
			{
				SetDecideButtonEnable( true );
				m_isNeedUpdateed = true;
			}
		}

		//=========================================
		// イベントプレイスタイルドラムロールclose
		private void OnCloseEventPlayStyleDrumRoll( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				m_drumRollWindow.onClose -= OnCloseEventPlayStyleDrumRoll;
			}

			object[] args2 = (object[])args;
			OwnerGuildDrumRollWindow.CloseStatus closeStatus = (OwnerGuildDrumRollWindow.CloseStatus)args2[ 0 ];

			if( closeStatus == OwnerGuildDrumRollWindow.CloseStatus.OK )
			{
				m_selectIndexEventPlayStyle = (int)args2[ 1 ];
				guildScene.SetEventPlayStyleIcon( m_leaderWidgets.m_dicEventPlayStyleIcon, m_selectIndexEventPlayStyle );

				// 編集更新フラグ
				if( m_isOpened )
				{
					SetDecideButtonEnable( true );
					m_isNeedUpdateed = true;
				}
			}
		}

		//=========================================
		// BBSスタイルドラムロールclose
		private void OnCloseBBSStyleDrumRoll( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				m_drumRollWindow.onClose -= OnCloseBBSStyleDrumRoll;
			}

			object[] args2 = (object[])args;
			OwnerGuildDrumRollWindow.CloseStatus closeStatus = (OwnerGuildDrumRollWindow.CloseStatus)args2[ 0 ];

			if( closeStatus == OwnerGuildDrumRollWindow.CloseStatus.OK )
			{
				m_selectIndexBBSStyle = (int)args2[ 1 ];
				guildScene.SetBBSStyleIcon( m_leaderWidgets.m_dicBBSStyleIcon, m_selectIndexBBSStyle );

				// 編集更新フラグ
				if( m_isOpened )
				{
					SetDecideButtonEnable( true );
					m_isNeedUpdateed = true;
				}
			}
		}

		//=========================================
		// プレイ時間1ドラムロールclose
		private void OnClosePlayTime1DrumRoll( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				m_drumRollWindow.onClose -= OnClosePlayTime1DrumRoll;
			}

			object[] args2 = (object[])args;
			OwnerGuildDrumRollWindow.CloseStatus closeStatus = (OwnerGuildDrumRollWindow.CloseStatus)args2[ 0 ];

			if( closeStatus == OwnerGuildDrumRollWindow.CloseStatus.OK )
			{
				m_selectIndexPlayTime1 = (int)args2[ 1 ];
				guildScene.SetPlayTime( m_leaderWidgets.m_playTime1Label, m_selectIndexPlayTime1 );

				// 編集更新フラグ
				if( m_isOpened )
				{
					SetDecideButtonEnable( true );
					m_isNeedUpdateed = true;
				}
			}
		}

		//=========================================
		// プレイ時間2ドラムロールclose
		private void OnClosePlayTime2DrumRoll( object sender, object args )
		{
			OwnerGuildSceneManager guildScene = ParentScene as OwnerGuildSceneManager;

			if( guildScene == null )
			{
				return;
			}

			if( m_drumRollWindow != null )
			{
				m_drumRollWindow.onClose -= OnClosePlayTime2DrumRoll;
			}

			object[] args2 = (object[])args;
			OwnerGuildDrumRollWindow.CloseStatus closeStatus = (OwnerGuildDrumRollWindow.CloseStatus)args2[ 0 ];

			if( closeStatus == OwnerGuildDrumRollWindow.CloseStatus.OK )
			{
				m_selectIndexPlayTime2 = (int)args2[ 1 ];
				guildScene.SetPlayTime( m_leaderWidgets.m_playTime2Label, m_selectIndexPlayTime2 );

				// 編集更新フラグ
				if( m_isOpened )
				{
					SetDecideButtonEnable( true );
					m_isNeedUpdateed = true;
				}
			}
		}

		//==================================================
		// Other Method
		//==================================================

		/// 決定ボタン有効無効切り替え
		private void SetDecideButtonEnable( bool enable )
		{
			// ギルド名が空文字列の場合は必ず無効
			if( StringConversion.IsNullOrWhiteSpace( m_leaderWidgets.m_guildNameInput.GetString() ) )
			{
				m_decideButton.Enabled = false;
				return;
			}

			// 制限値より大きい場合は無効
			if( m_leaderWidgets.m_guildCommentInput.GetLength() > 30 )
			{
				m_decideButton.Enabled = false;
				return;
			}

			m_decideButton.Enabled = enable;
		}
	}
}
