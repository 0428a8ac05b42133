/*
 * Drives the guild's own information screen: Open records the guild id and close behaviour, then
 * CoRequestGetInformation fetches the guild summary, profile, members, treasure box, chat log, GvG
 * event state and a member campaign check in one batched call. If the event status is non-zero,
 * the guild point info is fetched in a second request and its callback runs Setup; otherwise Setup
 * runs at once. Setup fills each screen section from the stored response fields and opens the
 * window the first time only. Later reloads go through the same coroutine. Update meters the
 * reload button cooldown and refetches guild points when the recovery countdown runs out. Button
 * handlers open sibling windows or scenes, and their close callbacks refresh the data or close
 * this window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix {
public class OwnerGuildInformationWindow : AppUIWindow {

	/// <summary>
	/// Passed to Close so the caller can tell why the window closed: a plain return, a return that
	/// also tears down the scene, or a hand-off to another feature.
	/// </summary>
	public enum CloseStatus {
		Normal,
		SceneDestroy,
		GoToExciteMatch,
		OpenEventAllStars
	}

	/// <summary>
	/// Seconds the reload button stays disabled after each data load or manual reload, counted down
	/// in Update.
	/// </summary>
	private const	float UPDATE_BUTTON_INTERVAL_SEC = 5f;

	/// <summary>
	/// Looks up all widgets once, at construction time, so later Open calls only fetch data and
	/// never search the hierarchy again.
	/// </summary>
	public OwnerGuildInformationWindow( AppUIControl parent, GameObject go ) : base ( parent, go, AppUIWindow.Type.None, true, true ) {
		InitializeUI();
	}

	/// <summary>
	/// Disposes the two controllers this window created in InitializeUI and nulls them, so a second
	/// Dispose call skips them, before the base class cleans up.
	/// </summary>
	public override void Dispose() {
		if ( m_gaugeController != null ) {
			m_gaugeController.Dispose();
			m_gaugeController = null;
		}
		if ( m_memberListScrollView != null ) {
			m_memberListScrollView.Dispose();
			m_memberListScrollView = null;
		}
		base.Dispose();
	}

	/// <summary>
	/// Fetches every widget by hierarchy path and wires the click handlers. A path that is not
	/// found leaves its field null; most later uses check for null, but several Set methods
	/// dereference fields directly, so those widgets must exist.
	/// </summary>
	public void InitializeUI() {
		m_goToEventButton					= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/Button_Battle" );

		if ( m_goToEventButton != null ) {
			// Three buttons share OnClickGoToEvent (On, Result and Preparation panels); the
			// handler itself decides whether to act based on the feature control state.
			m_goToEventButton.onClick += OnClickGoToEvent;
		}

		m_goToEventResultButton				= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Result/Button_Result" );
		if (m_goToEventResultButton != null) {
			m_goToEventResultButton.onClick += OnClickGoToEvent;
		}
				
		m_preparationEventButton			= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Preparation/Button_Preparation" );

		if ( m_preparationEventButton != null ) {
			m_preparationEventButton.onClick += OnClickGoToEvent;
		}		

		// Two ready buttons share OnClickReady. SetEventInfo shows the ready buttons when
		// EVENT_GVG is ENABLE and the go-to buttons otherwise, matching the checks inside the two
		// handlers.
		m_readyEventButton					= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/Button_Preparation" );

		if ( m_readyEventButton != null ) {
			m_readyEventButton.onClick += OnClickReady;
		}
		m_readyEventResultButton			= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Result/Button_Preparation" );

		if ( m_readyEventResultButton != null ) {
			m_readyEventResultButton.onClick += OnClickReady;
		}
		
		m_goToMainButton					= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Footer/Button_Main" );

		if ( m_goToMainButton != null ) {
			m_goToMainButton.onClick += OnClickGoToMain;
		}
		m_memberListButton					= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Member_List/Button_Member_List" );

		if ( m_memberListButton != null ) {
			m_memberListButton.onClick += OnClickMemberList;
		}

		m_gvgEventResultButton				= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Off/Button_Result" );

		if ( m_gvgEventResultButton != null ) {
			m_gvgEventResultButton.onClick += OnClickGvGEventResult;
		}

		m_treasureBoxDetailButton			= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Button_Detail" );

		if ( m_treasureBoxDetailButton != null ) {
			m_treasureBoxDetailButton.onClick += OnClickTreasureBoxDetail;
		}

		m_controlButton						= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Button_Control" );

		if ( m_controlButton != null ) {
			m_controlButton.onClick += OnClickControl;
		}

		m_bbsButton							= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/BBS_Log/Button_BBS" );

		if ( m_bbsButton != null ) {
			m_bbsButton.onClick += OnClickBBS;
		}

		m_updateButton						= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Button_Reload" );

		if ( m_updateButton != null ) {
			m_updateButton.onClick += OnClickUpdate;
		}

		m_gvgDetailButton					= GetButton( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Button_Detail" );

		if ( m_gvgDetailButton != null ) {
			m_gvgDetailButton.onClick += OnClickGvgDetail;
		}

		m_guildNameLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Plofile/Label_Guild_Name" );

		m_memberListLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Plofile/Label_Member" );

		m_playTime1Label					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Activity_Time/Label_Time_1" );

		m_playTime2Label					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Activity_Time/Label_Time_2" );

		m_guildCommentLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Introduction/Label_Comment" );

		m_treasureLimitLabel				= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Label_Time" );

		m_treasureLvLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Label_Lv" );

		m_treasureGaugeLabel				= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Label_Gauge" );

		m_eventTermLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/Label_Term" );
		m_preparationEventTermLabel			= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Preparation/Label_Term" );
		
		m_gpNumLabel						= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/GP/Label_GP_Numerator" );

		m_gpMaxLabel						= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/GP/Label_GP_Denominator" );

		m_gpRecoverTimerLabel					= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/GP/Label_Time" );

		m_yellGpLabel							= GetLabel( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On/GP/Label_Yell_GP" );

		// The countdown component is attached to the label's own object, so Update can read the
		// remaining time and hiding the label also marks the countdown as done.
		if ( m_gpRecoverTimerLabel != null ) {
			m_gpRecoverTimer		= m_gpRecoverTimerLabel.gameObject.AddComponent<CountDownTimer>();
		}

		GameObject go;

		if ( ( go = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Icon" ) ) != null ) {
			m_spriteTreasure = go.GetComponent<UISprite>();
		}
		if ( ( go = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Name/Label" ) ) != null ) {
			m_treasureItemNamelabel = go.GetComponent<UILabel>();
		}

		m_eventOnGameObject						= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/On" );

		m_eventOffGameObject					= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Off" );

		m_eventResultGameObject					= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Result" );

		m_eventPreparationGameObject			= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Event_Allstars/Preparation" );

		m_bbdBadgeGameObject					= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/BBS_Log/Button_BBS/Count" );

		// The badge label is looked up only under the badge object; if the badge is missing,
		// m_bbsBadgeLabel stays null.
		if ( m_bbdBadgeGameObject != null ) {

			if ( ( go = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/BBS_Log/Button_BBS/Count/Label" ) ) != null ) {
				m_bbsBadgeLabel = go.GetComponent<UILabel>();
			}
		}
				
		if ( ( go = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Plofile/Team_Logo" ) ) != null ) {
			m_teamLogoTexture = go.GetComponent<UITexture>();
		}
		if ( ( go = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/ Treasure_Chest/Gauge" ) ) != null ) {
			m_gaugeController = new AppUIGaugeController( go, true );
		}

		// Keys are the eventDegree values from the guild play style; the scene's
		// SetEventPlayStyleIcon picks the icon object by this key, so the key-to-object pairs set
		// which icon each value shows.
		m_dicEventPlayStyleIcon 		= new Dictionary<int, GameObject>();
		m_dicEventPlayStyleIcon.Add(1,	GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Event/Style_1" ) );
		m_dicEventPlayStyleIcon.Add(2,	GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Event/Style_3" ) );
		m_dicEventPlayStyleIcon.Add(3,	GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Event/Style_2" ) );
		m_dicEventPlayStyleIcon.Add(4,	GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/Event/Style_4" ) );

		// Keys are the chatStyle values passed to SetBBSStyleIcon.
		m_dicBBSStyleIcon 				= new Dictionary<int, GameObject>();
		m_dicBBSStyleIcon.Add(1,		GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/BBS/Style_1" ) );
		m_dicBBSStyleIcon.Add(2,		GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/BBS/Style_2" ) );
		m_dicBBSStyleIcon.Add(3,		GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Playstyle/BBS/Style_3" ) );
		
		GameObject memberListPrefab = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Member_List/Scroll View" );

		GameObject scrollBarPrefab = GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Member_List/Scroll Bar" );

		// Created unconditionally, so SetMemberList can call RemoveAll and AddItem on it without a
		// null check.
		m_memberListScrollView = new AppUIScrollViewController( memberListPrefab, scrollBarPrefab, false );

		// Three comment slots, in top-to-bottom order; the slot count also sets how many log
		// entries CoRequestGetInformation asks the server for.
		for( int i=1; i<=3; i++ ) {
			m_bbsLogGameObjectList.Add( GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/BBS_Log/Comment_" + i ) );
		}

		m_badgeGameObject					= GetGameObjectFromPath( "Panel_Guild_Infomation_Control/Guild_Information/Guild_Profile/Button_Control/Batch" );
	}

	/// <summary>
	/// Does nothing beyond the base update until Setup has opened the window, because the timers
	/// and response fields are only filled after the first successful load.
	/// </summary>
	public override void Update( float elapsedTime ) {

		base.Update( elapsedTime );

		if ( !m_isOpened ) {
			return;
		}

		// Counts the cooldown down by frame time; at 60 frames per second each step is about
		// 0.0167, so the 5-second value reaches zero after about 300 frames and the button is
		// enabled again exactly once.
		if ( m_updateButtonTimer > 0f ) {

			m_updateButtonTimer -= elapsedTime;

			if ( m_updateButtonTimer <= 0f ) {
				m_updateButton.Enabled = true;
			}
		}

		// Unity's implicit bool conversion makes this false when the component was never added or
		// has been destroyed.
		if ( m_gpRecoverTimer ) {

			System.TimeSpan ts = m_gpRecoverTimer.GetTimeSpan();

			// While the span is zero or positive the label is refreshed every frame with the
			// formatted time inserted into the localized template.
			if ( ts.TotalSeconds >= 0 ) {

				if ( m_gpRecoverTimerLabel != null ) {

					string timeString = TimeUtility.TimeSpanToStr( ts, false, false, false );

					Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>() { { TextWildCard.EventGvGGPRecoverTime, timeString } };
					m_gpRecoverTimerLabel.Text = GetText( TextId.EVENT_GVG_GP_RECOVER_TIME, wildCardValues );
				}
			} else {

				// A negative span means the countdown is past its end; the active check plus
				// hiding the label below makes the refetch fire once, not on every following
				// frame. The response callback runs Setup, which restarts the timer from the new
				// recoverySec.
				if ( m_gpRecoverTimerLabel.gameObject.activeSelf == true ) {

					GetGuildPointInfo service = new GetGuildPointInfo();

					service.request.eventId = m_getGvgEventInfoResponse.eventId;

					service.onReceiveResponse += OnReceiveGetGuildPoint;

					ProtocolManager.Request( service, -1 );

					m_gpRecoverTimerLabel.gameObject.SetActive( false );
				}
			}
		}
	}

	/// <summary>
	/// Expects args to be an object array of a boxed long guild id and a boxed bool; other types
	/// throw on the casts.
	/// </summary>
	public override void Open( System.Object args ) {

		object[] openArgs = ( object[] )args;

		m_guildId				= ( long )openArgs[0];
		m_isCloseAndSceneDestroy= ( bool )openArgs[1];

		// Cleared so that Update stays idle and Setup calls base.Open again once the fresh data
		// arrives.
		m_isOpened				= false;

		MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoRequestGetInformation() );
	}

	/// <summary>
	/// Sends all requests as one batch and then checks each response in a fixed order; the first
	/// failing one shows an error dialog and stops, so no section is drawn from a partial set of
	/// data.
	/// </summary>
	IEnumerator CoRequestGetInformation(){

		ProtocolServiceList serviceList = new ProtocolServiceList();		

		GetGuildSummaryInfo getGuildSummaryInfo	= new GetGuildSummaryInfo();
		getGuildSummaryInfo.request.teamId		= MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
		serviceList.Add( getGuildSummaryInfo );

		GetGuildInfo getGuildInfo	 = new GetGuildInfo();
		getGuildInfo.request.guildId = m_guildId;
		serviceList.Add( getGuildInfo );

		GetGuildMembers getGuildMembers	= new GetGuildMembers();
		getGuildMembers.request.guildId	= m_guildId;
		serviceList.Add( getGuildMembers );

		GetGuildTresureBox getGuildTresureBox = new GetGuildTresureBox();
		serviceList.Add( getGuildTresureBox );

		GetGuildChatLog getGuildChatLog	= new GetGuildChatLog();
		// Asks for as many log entries as there are comment slots, three here, which SetChatLog
		// relies on when indexing the slots.
		getGuildChatLog.request.logNum	= m_bbsLogGameObjectList.Count;
		// The sender type filter follows the user's message filter preference: 1 when the filter
		// is on, 0 when off.
		getGuildChatLog.request.senderType = MonoBehaviourSingleton<PrefsManager>.Instance.MessageFilterEnabled == true ? 1 : 0;
		serviceList.Add( getGuildChatLog );

		GetGvgEventInfo getGvgEventInfo	= new GetGvgEventInfo();
		serviceList.Add( getGvgEventInfo );

		CheckGuildMemberCampaign checkGuildMemberCampaign	= new CheckGuildMemberCampaign();
		checkGuildMemberCampaign.request.guildId			= m_guildId;
		serviceList.Add( checkGuildMemberCampaign );

		// The coroutine waits on the batch task; if the batch as a whole fails it ends silently,
		// leaving the window in its previous state.
		ExecMultiApi multiApi = ProtocolManager.RequestMulti( serviceList, false );

		yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask( multiApi );

		if( multiApi.isSuccess == false ){
			yield break;
		}

		// GetGuildSummaryInfo
        GetGuildSummaryInfo.Response setPlayStyleResponse = serviceList.GetServiceResponse<GetGuildSummaryInfo>() as GetGuildSummaryInfo.Response;

		// For the core guild data, an error status closes the window with SceneDestroy once the
		// user dismisses the dialog.
		if ( setPlayStyleResponse.status != (int) StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(( StatusCode )setPlayStyleResponse.status, s => {
				Close(CloseStatus.SceneDestroy);
			});

			yield break;
		}

		// Stored globally; SetMemberList and SetChatLog later read leaderTeamId and guildNoticeNum
		// from this object rather than from the per-window responses.
		MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo = setPlayStyleResponse;

		// GetGuildInfo
		m_getGuildInfoResponse = serviceList.GetServiceResponse<GetGuildInfo>() as GetGuildInfo.Response;

		if ( m_getGuildInfoResponse.status != ( int )StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(( StatusCode )m_getGuildInfoResponse.status, s => {
				Close(CloseStatus.SceneDestroy);
			});

			yield break;
		}

		// GetGuildMembers
		m_getGuildMembersReponse =  serviceList.GetServiceResponse<GetGuildMembers>() as GetGuildMembers.Response;

		if ( m_getGuildMembersReponse.status != ( int )StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(( StatusCode )m_getGuildMembersReponse.status, s => {
				Close(CloseStatus.SceneDestroy);
			});

			yield break;
		}

		// GetGuildTresureBox
		m_getGuildTresureBoxResponse =  serviceList.GetServiceResponse<GetGuildTresureBox>() as GetGuildTresureBox.Response;

		if ( m_getGuildTresureBoxResponse.status != ( int )StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(( StatusCode )m_getGuildTresureBoxResponse.status, s => {
				Close(CloseStatus.SceneDestroy);
			});

			yield break;
		}

		// GetGuildChatLog
		m_getGuildChatLogResponse =  serviceList.GetServiceResponse<GetGuildChatLog>() as GetGuildChatLog.Response;

		if ( m_getGuildChatLogResponse.status != ( int )StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(( StatusCode )m_getGuildChatLogResponse.status, s => {
				Close(CloseStatus.SceneDestroy);
			});

			yield break;
		}

		// GetGvgEventInfo
		m_getGvgEventInfoResponse =  serviceList.GetServiceResponse<GetGvgEventInfo>() as GetGvgEventInfo.Response;

		// The two event-missing statuses are accepted without a dialog, so the screen still loads;
		// any other non-success status closes with SceneDestroy.
		if ( m_getGvgEventInfoResponse.status == (int)StatusCode.Error_Guild_GvgInfo_NotExist || m_getGvgEventInfoResponse.status == (int)StatusCode.Error_Guild_GvgInfo_OutPeriod ){
			// NOP
		} else if ( m_getGvgEventInfoResponse.status != ( int )StatusCode.Success ) {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )m_getGvgEventInfoResponse.status, s =>{
				Close( CloseStatus.SceneDestroy );
			});
			yield break;
		}

		// CheckGuildMemberCampaign
		CheckGuildMemberCampaign.Response checkGuildMemberCampaignResponce =  serviceList.GetServiceResponse<CheckGuildMemberCampaign>() as CheckGuildMemberCampaign.Response;			
		// Unlike the others, this failure shows the dialog with no close callback and skips Setup,
		// so on first open the window is never shown.
		if( checkGuildMemberCampaignResponce.status != (int)StatusCode.Success ){
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )checkGuildMemberCampaignResponce.status, null );
			yield break;
		}

		// 開催中ならギルドポイントを取る

		if ( m_getGvgEventInfoResponse.eventStatus != 0 ) {

			// SetEventInfo reads m_getGuildPointInfo, so when the event status is non-zero Setup
			// is deferred to OnReceiveGetGuildPoint instead of running here.
			GetGuildPointInfo service = new GetGuildPointInfo();

			service.request.eventId = m_getGvgEventInfoResponse.eventId;

			service.onReceiveResponse += OnReceiveGetGuildPoint;

			ProtocolManager.Request( service, -1 );
			if ( m_gvgDetailButton != null ) {
				// The detail button is shown only when the event response flags the detail period
				// as open (value 1); any other value hides it.
				if ( m_getGvgEventInfoResponse.isDetailOpenPeriod == 1 ) {
					NGUITools.SetActive( m_gvgDetailButton.gameObject, true );
				} else {
					NGUITools.SetActive( m_gvgDetailButton.gameObject, false );
				}
			}

		} else {
			if ( m_gvgDetailButton != null ) {
				NGUITools.SetActive( m_gvgDetailButton.gameObject, false );
			}
			// With event status 0, SetEventInfo returns before touching guild point fields, so
			// Setup can run without the second request.
			Setup();		
		}
	}

	/// <summary>
	/// Shared by the initial load and by Update's refetch when the GP countdown expires; a success
	/// redraws every section via Setup, an error closes with Normal.
	/// </summary>
	private	void OnReceiveGetGuildPoint( ProtocolServiceBase res ) {

		m_getGuildPointInfo = res.responseObject as GetGuildPointInfo.Response;

		if ( m_getGuildPointInfo == null ) {
			return;
		}

		if ( m_getGuildPointInfo.status == ( int )StatusCode.Success ) {
			Setup();
		} else {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )m_getGuildPointInfo.status, s => {
				Close( CloseStatus.Normal );
			});
		}
	}
	
	/// <summary>
	/// Runs after all needed responses are stored. Every reload redraws all sections and restarts
	/// the reload cooldown; the opening block runs only on the first load after Open, so a reload
	/// does not reopen the window or restart the music.
	/// </summary>
	private void Setup() {
		OwnerGuildSceneManager scene = ( OwnerGuildSceneManager )ParentScene;
		if ( scene != null ) {
			m_treasureBoxDetailWindow			= scene.GetWindow( OwnerGuildSceneManager.WindowType.TreasureBoxDetail );

			m_controlWindow						= scene.GetWindow( OwnerGuildSceneManager.WindowType.Control );
		}

		SetGuildInfo();

		SetEventInfo();

		SetTreasureBoxInfo();

		SetMemberList();

		SetChatLog();

		// Both the first load and each reload end here, so the reload button is always disabled
		// for 5 seconds after fresh data is drawn.
		m_updateButtonTimer = UPDATE_BUTTON_INTERVAL_SEC;
		m_updateButton.Enabled = false;

		if ( m_isOpened == false ) {
			m_isOpened = true;

			base.Open();

			MonoBehaviourSingleton<BgmSelector>.Instance.ChangeBgm(BgmSelector.Bgm.Guild);
			SeHandler.Play( 3 );
		}
	}

	/// <summary>
	/// Reads from m_getGuildInfoResponse; activeTimes must hold at least two entries, and
	/// m_badgeGameObject must exist because it is used without a null check.
	/// </summary>
	private void SetGuildInfo() {

		var scene = ( OwnerGuildSceneManager )ParentScene;

		if ( scene == null ) {
			return;
		}

		if ( m_teamLogoTexture != null && MonoBehaviourSingleton<TeamLogoManager>.IsExist ) {
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( m_teamLogoTexture, m_getGuildInfoResponse.guildInfo.leaderTeamLogo );
		}
		if ( m_guildNameLabel != null ) {
			m_guildNameLabel.Text = m_getGuildInfoResponse.guildInfo.guildName;
		}
		
		if ( m_playTime1Label != null ) {
			scene.SetPlayTime( m_playTime1Label, m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[0] );
		}
		if ( m_playTime2Label != null ) {
			scene.SetPlayTime( m_playTime2Label, m_getGuildInfoResponse.guildInfo.playStyle.activeTimes[1] );
		}
		if ( m_guildCommentLabel != null ) {
			m_guildCommentLabel.Text = m_getGuildInfoResponse.guildInfo.profile;
		}
		
		scene.SetEventPlayStyleIcon( m_dicEventPlayStyleIcon, m_getGuildInfoResponse.guildInfo.playStyle.eventDegree );

		scene.SetBBSStyleIcon( m_dicBBSStyleIcon, m_getGuildInfoResponse.guildInfo.playStyle.chatStyle );

		// The control button badge is shown whenever at least one join request is unconfirmed, for
		// example 1 or more shows it and 0 hides it.
		if ( m_getGuildInfoResponse.unconfirmedJoinRequestNum > 0 ) {
			m_badgeGameObject.SetActive( true );
		} else {
			m_badgeGameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Selects one of four panels (On, Off, Result, Preparation) by event status and the EVENT_GVG
	/// feature control state, then fills the guild point fields. Status 0 or a null response shows
	/// only Off and returns; 1 shows On when the feature is ENABLE, otherwise Preparation; 2 shows
	/// On; 3 shows Result. Within On and Result, ENABLE shows the ready button and hides the go-to
	/// button, and any other state does the opposite. Other status values change no panel but still
	/// fill the GP fields.
	/// </summary>
	private void SetEventInfo() {	

		// The early return is what keeps the GP code below from running when no guild point info
		// was requested.
		if ( m_getGvgEventInfoResponse == null || m_getGvgEventInfoResponse.eventStatus == 0 ) {

			m_gpRecoverTimerLabel.gameObject.SetActive( false );

			m_eventOnGameObject.SetActive( false );

			m_eventOffGameObject.SetActive( true );

			m_eventResultGameObject.SetActive( false );

			m_eventPreparationGameObject.SetActive( false );

			return;

		} else if (  m_getGvgEventInfoResponse.eventStatus == 1 ) {

			// Status 1 never shows the go-to button: with the feature enabled only the ready
			// button appears, otherwise the Preparation panel replaces the On panel.
			if ( MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.EVENT_GVG ) == FunctionControl.Controlstate.ENABLE )
			{
				m_eventOnGameObject.SetActive( true );

				m_eventOffGameObject.SetActive( false );

				m_eventResultGameObject.SetActive( false );

				m_eventPreparationGameObject.SetActive( false );

				m_goToEventButton.Visible		= false;

				m_readyEventButton.Visible		= true;
			}
			else
			{
				m_gpRecoverTimerLabel.gameObject.SetActive( false );
				
				m_eventOnGameObject.SetActive( false );
				
				m_eventOffGameObject.SetActive( false );
				
				m_eventResultGameObject.SetActive( false );

				m_eventPreparationGameObject.SetActive( true );
			}

		} else if (  m_getGvgEventInfoResponse.eventStatus == 2 ) {			

			// Status 2 always shows the On panel, and only the visible button varies.
			m_eventOnGameObject.SetActive( true );

			m_eventOffGameObject.SetActive( false );

			m_eventResultGameObject.SetActive( false );

			m_eventPreparationGameObject.SetActive( false );

			if ( MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.EVENT_GVG ) == FunctionControl.Controlstate.ENABLE )
			{
				m_goToEventButton.Visible		= false;

				m_readyEventButton.Visible		= true;
			}
			else
			{
				m_goToEventButton.Visible		= true;

				m_readyEventButton.Visible		= false;
			}

		} else if (  m_getGvgEventInfoResponse.eventStatus == 3 ) {

			// Status 3 uses the Result panel's own pair of buttons instead of the On panel's pair.
			m_eventOnGameObject.SetActive( false );

			m_eventOffGameObject.SetActive( false );

			m_eventResultGameObject.SetActive( true );

			m_eventPreparationGameObject.SetActive( false );

			if ( MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.EVENT_GVG ) == FunctionControl.Controlstate.ENABLE )
			{
				m_goToEventResultButton.Visible		= false;
				
				m_readyEventResultButton.Visible	= true;
			}
			else
			{
				m_goToEventResultButton.Visible		= true;
				
				m_readyEventResultButton.Visible	= false;
			}
		}

		if ( m_gpNumLabel != null ) {

			m_gpNumLabel.Text	= m_getGuildPointInfo.gp.ToString();

			// Points above the maximum get the over color; for gp 12 and maxGp 10 the label turns
			// the over color, while 10 of 10 stays default.
			if( m_getGuildPointInfo.gp > m_getGuildPointInfo.maxGp ){
				m_gpNumLabel.SetColor( EventAllStarsSceneManager.m_colorGpOver);
			}else{
				m_gpNumLabel.SetColor( EventAllStarsSceneManager.m_colorGpDefault );
			}
		}
		if ( m_gpMaxLabel != null ) {
			m_gpMaxLabel.Text	= m_getGuildPointInfo.maxGp.ToString();
		}

		// recoverySec is whole seconds; for 125 the span is 00:02:05, and its string form is what
		// the countdown receives below.
		m_gpRecoverTimeSpan		= new System.TimeSpan( 0, 0, m_getGuildPointInfo.recoverySec );

		if ( m_gpRecoverTimer != null ) {

			// A zero or negative recovery time hides the timer label, which also stops Update's
			// refetch branch from firing.
			if ( m_getGuildPointInfo.recoverySec > 0 ) {

				string timeString = m_gpRecoverTimeSpan.ToString();

				m_gpRecoverTimer.SetEndTime( timeString, false, true, true );

				m_gpRecoverTimerLabel.gameObject.SetActive( true );

			} else {
				m_gpRecoverTimerLabel.gameObject.SetActive( false );
			}
		}

		if ( m_yellGpLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.EventGvGYellGp		, m_getGuildPointInfo.yellGp			.ToString() },
				{ TextWildCard.EventGvGYellGpMax	, m_getGuildPointInfo.maxYellGp			.ToString() }
			};	
			m_yellGpLabel.Text = GetText( TextId.EVENT_GVG_YELL_GP, wildCardValues );
		}

		if ( m_eventTermLabel != null ) {
		
			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.EventGvGStartDate, m_getGvgEventInfoResponse.startAt },
				{ TextWildCard.EventGvGEndDate	, m_getGvgEventInfoResponse.endAt	}
			};
			m_eventTermLabel.Text = GetText( TextId.EVENT_GVG_GUILD_EVENT_TERM, wildCardValues );
		}

		if ( m_preparationEventTermLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.EventGvGStartDate, m_getGvgEventInfoResponse.startAt },
				{ TextWildCard.EventGvGEndDate	, m_getGvgEventInfoResponse.endAt	}
			};
			m_preparationEventTermLabel.Text = GetText( TextId.EVENT_GVG_GUILD_EVENT_TERM, wildCardValues );
		}

		// Registers a local notification for GP recovery using the recovery seconds and the event
		// end time, so it is refreshed on every load that reaches this point.
		MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set
		(	LocalNotificationHelper.NotifyKey.GP,
			m_getGuildPointInfo.recoverySec,
			m_getGvgEventInfoResponse.endAt,
			GetText( TextId.OPTION_NOTICE_GP_RECOVERY )
		);
		
	}

	/// <summary>
	/// Fills the member count label and rebuilds the scroll list. The count label uses the members
	/// returned here against maxMember from the scene's common guild info.
	/// </summary>
	private void SetMemberList() {

		OwnerGuildSceneManager scene = ParentScene as OwnerGuildSceneManager;

		if ( scene  == null ) {
			return;
		}

		GetCommonGuildInfo.Response commonGuild = scene.GetCommonGuildInfoResponse();
		
		if ( m_memberListLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string> {
				{ TextWildCard.GuildMemberListMemberAll,	m_getGuildMembersReponse.members.Count.ToString()	},
				{ TextWildCard.GuildMemberListMemberNum,	commonGuild.maxMember.ToString()					}
			};
			m_memberListLabel.Text = GetText( TextId.GUILD_LIST_CELL_MEMBER, wildCardValues );
		}

		GameObject cellPrefab = scene.GetPrefabFromName( "memberlist" );

		if ( cellPrefab == null ) {
			return;
		}

		// Clears old cells first so a reload does not stack a second copy of the list; if no
		// prefab was found above, the old cells stay.
		m_memberListScrollView.RemoveAll();

		// Builds the display order: leader first, then the viewing team if it is not the leader,
		// then the rest in response order. For members [A, Me, Leader] the result is [Leader, Me,
		// A].
		List<GuildMemberInfo> memberListSort = new List<GuildMemberInfo>();

		// ギルドマスターを先頭にする

		GuildMemberInfo guildMaster = m_getGuildMembersReponse.members.Find( s => s.teamId == m_getGuildInfoResponse.guildInfo.leaderTeamId );

		// If the leader is not among the returned members, the list starts with the viewing team
		// or the others.
		if ( guildMaster != null ) {

			memberListSort.Add( guildMaster );
		}

		// 自分が2番目

		GuildMemberInfo myMemberInfo = m_getGuildMembersReponse.members.Find( s => s.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId 
												                                   && s.teamId != m_getGuildInfoResponse.guildInfo.leaderTeamId );

		// The own-team search excludes the leader, so a leader viewing its own guild is listed
		// once, in first place.
		if ( myMemberInfo != null ) {

			memberListSort.Add( myMemberInfo );
		}

		// 他メンバー
		foreach( var member in m_getGuildMembersReponse.members ) {

			// Skips both ids already placed above so no member appears twice.
			if( ( member.teamId != m_getGuildInfoResponse.guildInfo.leaderTeamId )
			&&	( member.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId ) ) {

				memberListSort.Add( member );
			}
		}
		
		foreach( var member in memberListSort ) {

			GameObject item = m_memberListScrollView.AddItem( cellPrefab );

			if ( item == null ) {
				continue;
			}

			GameObject go;
			
			// ロゴ

			if ( ( go = item.FindChildPath( "Team_Logo" ) ) != null ) {

				UITexture texture = go.GetComponent<UITexture>();

				if ( texture != null ) {

					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( texture, member.teamLogo );

				}
			}
			
			// 名前

			if ( ( go = item.FindChildPath( "Label_Owner_Name" ) ) != null ) {

				UITeamName labelTeamName = go.AddComponent<UITeamName>();

				if ( labelTeamName != null ) {

					labelTeamName.Set( member.ownerName, member.teamId);
					labelTeamName.labelTeamName.NoLocalize();

				}
			}

			// チーム名

			if ( ( go = item.FindChildPath( "Label_Team_Name" ) ) != null ) {

				UILabel labelTeamName = go.GetComponent<UILabel>();

				if ( labelTeamName != null ) {

					labelTeamName.text = member.teamName;
					labelTeamName.NoLocalize();

				}
			}
				
			// リーダーアイコン

			if ( ( go = item.FindChildPath( "Icon_Leader" ) ) != null ) {
				// The leader mark compares against the summary stored in ApplicationModel, not
				// against m_getGuildInfoResponse used for sorting above.
				if( member.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.leaderTeamId ){
					go.SetActive( true );
				} else {
					go.SetActive( false );
				}
			}
			
		}

		// Opened after all cells are added so the scroll view lays out the full list.
		m_memberListScrollView.Open();
	}

	/// <summary>
	/// Draws the treasure box section from m_getGuildTresureBoxResponse; also called by
	/// OnCloseTreasureBoxDetail after that field is replaced. rewards must hold at least one entry,
	/// and the gauge controller must exist.
	/// </summary>
	private void SetTreasureBoxInfo() {

		if ( m_spriteTreasure != null ) {

			m_spriteTreasure.spriteName = m_getGuildTresureBoxResponse.assetName;
		}

		if ( m_treasureItemNamelabel != null ) {

			// Only the first reward's type, id and count are shown as the item name.
			m_treasureItemNamelabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName( ( CommonDefine.PresentType )m_getGuildTresureBoxResponse.rewards[0].type,
			                                                                                               m_getGuildTresureBoxResponse.rewards[0].id,
			                                                                                               m_getGuildTresureBoxResponse.rewards[0].num );
		}
		
		if ( m_treasureLimitLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.GuildTopTreasureBoxEndDTime, m_getGuildTresureBoxResponse.endAt }
			};
			m_treasureLimitLabel.Text = GetText( TextId.GUILD_TOP_TREASURE_BOX_END_TIME, wildCardValues );
		}

		if ( m_treasureLvLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.GuildTopTreasureLv, m_getGuildTresureBoxResponse.level.ToString() }
			};
			m_treasureLvLabel.Text = GetText( TextId.GUILD_TOP_TREASURE_BOX_LV, wildCardValues );
		}

		if ( m_treasureGaugeLabel != null ) {

			Dictionary<TextWildCard, string> wildCardValues = new Dictionary<TextWildCard, string>
			{   { TextWildCard.GuildTopTreasureProgress, m_getGuildTresureBoxResponse.progress.ToString() },
				{ TextWildCard.GuildTopTreasureProgressMax, m_getGuildTresureBoxResponse.progressMax.ToString() },
			};
			m_treasureGaugeLabel.Text = GetText( TextId.GUILD_TOP_TREASURE_BOX_GAUGE_TEXT, wildCardValues );
		}

		// Gauge fill follows progress over progressMax, for example 30 of 120 fills a quarter.
		m_gaugeController.Set( m_getGuildTresureBoxResponse.progress, m_getGuildTresureBoxResponse.progressMax );
	}

	/// <summary>
	/// Fills the comment slots from the chat log response in order and shows the notice badge.
	/// </summary>
	private	void SetChatLog() {

		// All slots and the badge are hidden first, so a reload with fewer logs leaves no stale
		// slots from the previous draw.
		m_bbdBadgeGameObject.SetActive( false );

		foreach( var log in m_bbsLogGameObjectList ) {
			log.SetActive( false );
		}

		// With no logs the method returns here, so the notice badge stays hidden even when
		// guildNoticeNum is above zero.
		if ( m_getGuildChatLogResponse.logs == null || m_getGuildChatLogResponse.logs.Count == 0 ) {
			return;
		}

		// 数に制限があり、先頭のみに入れるのでindexでループ

		int setCount = 0;

		foreach( var log in m_getGuildChatLogResponse.logs ) {

			// Slots are filled by index, so the response must hold no more logs than slots; the
			// request's logNum asks for exactly that many.
			GameObject logGameObject	= m_bbsLogGameObjectList[setCount];

			logGameObject.SetActive( true );

			GameObject go;

			if ( ( go = logGameObject.FindChildPath( "Team_Logo" ) ) != null ) {

				// Sender type 1 shows the team logo and team name; any other value shows the
				// Secretary image and the system name instead.
				if ( log.senderType == 1 ) {

					UITexture texture = go.GetComponent<UITexture>();

					if ( texture != null ) {
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( texture, log.teamIcon );
					}
					go.SetActive( true );

				} else {
					go.SetActive( false );
				}
			}
			
			if ( ( go = logGameObject.FindChildPath( "Secretary" ) ) != null ) {

				if ( log.senderType == 1 ) {
					go.SetActive( false );
				} else {
					go.SetActive( true );
				}
			}
			
			if ( ( go = logGameObject.FindChildPath( "Label_Owner_Name" ) ) != null ) {

				if ( log.senderType == 1 ) {

					UITeamName nameLabel = go.GetComponent<UITeamName>();

					if ( nameLabel == null ) {
						nameLabel = go.AddComponent<UITeamName>();
					}

					if ( nameLabel != null ) {
						nameLabel.Set( log.teamName, log.teamId );
					}
					// Names of teams other than the viewer's are drawn white; the viewer's own
					// name keeps the colour UITeamName sets.
					if ( log.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId ) {

						nameLabel.labelTeamName.color = BBSSceneManager.m_whiteColor;
						nameLabel.SetDefaultColor( BBSSceneManager.m_whiteColor );
					}

				} else {

					// For system entries a UITeamName left on the label from an earlier draw is
					// disabled, so it does not show over the system name.
					UITeamName nameLabel = go.GetComponent<UITeamName>();

					if ( nameLabel != null ) {
						nameLabel.Enabled( false );
					}

					UILabel systemNameLabel = go.GetComponent<UILabel>();

					if ( systemNameLabel != null ) {

						systemNameLabel.text = GetText( TextId.GUILD_CHAT_SYSTEM_NAME );
						systemNameLabel.color = BBSSceneManager.m_whiteColor;
					}
				}
			}

			if ( ( go = logGameObject.FindChildPath( "Label_Comment" ) ) != null ) {

				UILabel commentLabel = go.GetComponent<UILabel>();

				if ( commentLabel != null ) {
					// The message text is cut to 20 characters with the abridgement word appended
					// when longer; deleted entries are coloured differently.
					commentLabel.text = TextManager.GetShorteningString(GetChatString(log), 20, GetText( TextId.COMM_ABRIDGEMENT_WORD ));

					if ( log.deletedFlag != 0 ) {
						commentLabel.color = BBSSceneManager.m_deleteColor;
					} else {
						commentLabel.color = BBSSceneManager.m_balckColor;
					}
				}
			}

			if ( ( go = logGameObject.FindChildPath( "Label_Time" ) ) != null ) {

				UILabel dateTimeLabel = go.GetComponent<UILabel>();

				if ( dateTimeLabel != null ) {

					var sendTime = BBSSceneManager.GetUniversalTime( log.timestamp );

					dateTimeLabel.text = sendTime.ToString( "MM/dd HH:mm:ss" );
				}
			}

			setCount++;
		}

		// The badge count comes from the summary stored in ApplicationModel, not from the chat log
		// response.
		if ( MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildNoticeNum > 0 ) {

			m_bbdBadgeGameObject.SetActive( true );

			m_bbsBadgeLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.guildInfo.guildNoticeNum.ToString();
		}
	}

	/// <summary>
	/// Picks the text for one log entry. Precedence is deletedFlag 1, then deletedFlag 2, then a
	/// stamp, then the raw message; if the guild spec or stamp spec is missing, that case falls
	/// through to the next.
	/// </summary>
	private string GetChatString( GuildChatLog log ) {

		// For deletedFlag 1 the text comes from the guild spec's delete comment id; a null spec
		// goes on to the checks below.
		if ( log.deletedFlag == 1 ) {

			GuildSpec guildSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildSpec();

			if ( guildSpec != null ) {
				return GetText( guildSpec.ChatDeleteComment );
			}
		}
		if ( log.deletedFlag == 2 ) {
			return GetText( TextId.GUILD_CHAT_COMMON_DELETE_LEADER );
		}
		// Stamp entries are shown as the stamp's text; a missing stamp spec falls back to the raw
		// message.
		if ( log.stampId > 0 ) {

			GuildChatStampSpec guildStampSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatStmpSpec( log.stampId );

			if ( guildStampSpec != null ) {
				return GetText( guildStampSpec.Text );
			}
		}

		return log.message;

	}


	/// <summary>
	/// Redraws only the guild profile section from a single GetGuildInfo response; an error status
	/// closes with Normal.
	/// </summary>
	private void OnReceiveGetGuildInfo( ProtocolServiceBase res ) {

		m_getGuildInfoResponse = res.responseObject as GetGuildInfo.Response;

		if ( m_getGuildInfoResponse == null ) {
			return;
		}

		if ( m_getGuildInfoResponse.status == ( int )StatusCode.Success ) {

			SetGuildInfo();

		} else {
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( StatusCode )m_getGuildInfoResponse.status, s => {
				Close( CloseStatus.Normal );
			});
		}
	}
		
	/// <summary>
	/// Acts only when the EVENT_GVG feature state is DISABLE, the state in which SetEventInfo makes
	/// the go-to buttons visible.
	/// </summary>
	void OnClickGoToEvent( object sender, object args ) {
		if ( MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.EVENT_GVG ) == FunctionControl.Controlstate.DISABLE )
		{
			Close( CloseStatus.OpenEventAllStars );
		}
	}

	/// <summary>
	/// Acts only when EVENT_GVG is ENABLE; the left dialog button opens the feature's web URL when
	/// one is set, and the right button only closes the dialog.
	/// </summary>
	void OnClickReady( object sender, object args ) {
		if ( MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlStatus( FunctionControl.Functiontype.EVENT_GVG ) == FunctionControl.Controlstate.ENABLE )
		{
			string title	= GetText( TextId.COMM_CONFIRM );
			string message	= GetText( TextId.EVENT_GVG_PREPARATION_DIALOG );
			string left		= GetText( TextId.COMM_GO_WEB );
			string right	= GetText( TextId.COMM_CLOSE );
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton( title, message, left, right, s => {
				
				if( s == SystemDialogManager.Button.Left ) {
					
					string url = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFunctionControlUrl( FunctionControl.Functiontype.EVENT_GVG );
					
					if ( url != null ) {
						
						WebViewHelper.Open( url, useWebView : true );
					}
				}
				
			});   
		}

	}

	/// <summary>
	/// Uses the flag given to Open to choose between a plain close and a close that also destroys
	/// the scene.
	/// </summary>
	void OnClickGoToMain( object sender, object args ) {
		if ( m_isCloseAndSceneDestroy ) {
			Close( CloseStatus.SceneDestroy );
		} else {
			Close( CloseStatus.Normal );
		}
	}

	void OnClickMemberList( object sender, object args ) {
		OwnerGuildSceneManager scene = ( OwnerGuildSceneManager )ParentScene;
		if ( scene != null ) {
			AppUIWindow window = scene.GetWindow( OwnerGuildSceneManager.WindowType.MemberList );
			if ( window != null ) {
				// The member list window expects this array order: guild id, leader team id, then
				// the view-only mode.
				object[] windowArgs = new object[] { m_guildId, m_getGuildInfoResponse.guildInfo.leaderTeamId, OwnerGuildMemberListWindow.OpeStatus.View };
				window.Open( windowArgs );
			}
		}

	}

	/// <summary>
	/// Passes the guild id boxed as the open argument of the GvG result window.
	/// </summary>
	void OnClickGvGEventResult( object sender, object args ) {
		OwnerGuildSceneManager scene = ( OwnerGuildSceneManager )ParentScene;
		if ( scene != null ) {
			AppUIWindow window = scene.GetWindow( OwnerGuildSceneManager.WindowType.GvGResult );
			if ( window != null ) {
				window.Open( m_guildId );
			}
		}		
	}
	
	/// <summary>
	/// Subscribes before each open; OnCloseTreasureBoxDetail removes the handler, so repeated opens
	/// keep a single subscription.
	/// </summary>
	void OnClickTreasureBoxDetail( object sender, object args ) {
		if ( m_treasureBoxDetailWindow != null ) {
			m_treasureBoxDetailWindow.onClose += OnCloseTreasureBoxDetail;
			m_treasureBoxDetailWindow.Open( null );
		}
	}

	/// <summary>
	/// Same subscribe-on-open, unsubscribe-on-close pattern as the treasure box detail window.
	/// </summary>
	void OnClickControl( object sender, object args ) {
		if ( m_controlWindow != null ) {
			m_controlWindow.onClose += OnCloseControl;
			m_controlWindow.Open( m_guildId );
		}
	}

	/// <summary>
	/// Disables this window while the chat scene is created; OnInitializedBBS enables it again once
	/// the scene is ready.
	/// </summary>
	void OnClickBBS( object sender, object args ) {
		AppUISystem uiSytem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
		if ( uiSytem != null ) {
			Enabled = false;
			m_bbsSceneManager = BBSSceneManager.CreateSceneManager();
			uiSytem.AddUIScene( m_bbsSceneManager );
			m_bbsSceneManager.onInitialized += OnInitializedBBS;
			m_bbsSceneManager.onClosed += OnClosedBBS;
		}
	}

	/// <summary>
	/// Restarts the cooldown at once so a second tap cannot start another fetch before data
	/// returns; Setup resets it again on success.
	/// </summary>
	void OnClickUpdate( object sender, object args ) {
		m_updateButtonTimer = UPDATE_BUTTON_INTERVAL_SEC;
		m_updateButton.Enabled = false;

		MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoRequestGetInformation() );
	}

	void OnClickGvgDetail( object sender, object args ) {
		MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoRequestGetGvgDetail() );
	}
	
	/// <summary>
	/// Chooses how to show event details from detailOpenStatus: WEB opens the event URL if set, APP
	/// fetches four score and dialog responses and opens the event info scene. Other values do
	/// nothing.
	/// </summary>
	IEnumerator CoRequestGetGvgDetail() {		

		switch ( m_getGvgEventInfoResponse.detailOpenStatus ){

		case (int)GvgDefine.OpenStatus.WEB:
			{
				if( m_getGvgEventInfoResponse.webUrl != null ){
					WebViewHelper.Open( m_getGvgEventInfoResponse.webUrl, useWebView : true );
				}				
			}
			break;

		case (int)GvgDefine.OpenStatus.APP:
			{
				ProtocolServiceList serviceList = new ProtocolServiceList();		

				GetGvgTeamScore getGvgTeamScore	= new GetGvgTeamScore();
				getGvgTeamScore.request.eventId = m_getGvgEventInfoResponse.eventId;
				serviceList.Add( getGvgTeamScore );

				GetGvgGuildMiddleScore getGuildMiddleScore	= new GetGvgGuildMiddleScore();
				getGuildMiddleScore.request.eventId			= m_getGvgEventInfoResponse.eventId;
				serviceList.Add( getGuildMiddleScore );

				GetGvgGuildScore getGvgGuildFinalScore		= new GetGvgGuildScore();
				getGvgGuildFinalScore.request.eventId		= m_getGvgEventInfoResponse.eventId;
				serviceList.Add( getGvgGuildFinalScore );

				GetGvgDialogInfo getGvgDialogInfo	= new GetGvgDialogInfo();
				getGvgDialogInfo.request.eventId	= m_getGvgEventInfoResponse.eventId;
				serviceList.Add( getGvgDialogInfo );

				ExecMultiApi multiApi = ProtocolManager.RequestMulti( serviceList, false );

				yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask( multiApi );

				// In the APP path any failure, batch or single response, ends silently with no
				// dialog and no scene.
				if( multiApi.isSuccess == false ){
					yield break;
				}

				// GetGvgTeamScore
				GetGvgTeamScore.Response teamScoreResponse = serviceList.GetServiceResponse<GetGvgTeamScore>() as GetGvgTeamScore.Response;
				if ( teamScoreResponse.status != (int)StatusCode.Success ) {
					yield break;
				}

				// GetGvgGuildMiddleScore
				GetGvgGuildMiddleScore.Response guildMiddleScoreResponse = serviceList.GetServiceResponse<GetGvgGuildMiddleScore>() as GetGvgGuildMiddleScore.Response;
				if ( guildMiddleScoreResponse.status != (int)StatusCode.Success ) {
					yield break;
				}

				// GetGvgGuildScore
				GetGvgGuildScore.Response guildFinalScoreResponse = serviceList.GetServiceResponse<GetGvgGuildScore>() as GetGvgGuildScore.Response;
				if ( guildFinalScoreResponse.status != (int)StatusCode.Success ) {
					yield break;
				}

				// GetGvgDialogInfo
				GetGvgDialogInfo.Response dialogInfoResponse = serviceList.GetServiceResponse<GetGvgDialogInfo>() as GetGvgDialogInfo.Response;
				if ( dialogInfoResponse.status != (int)StatusCode.Success ) {
					yield break;
				}

				AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if ( uiSystem != null ) {

					// The scene is added first, and the data is handed over only when it reports
					// initialized.
					InfoEventAllStarsSceneManager sceneManager = InfoEventAllStarsSceneManager.CreateSceneManager( null, InfoEventAllStarsTopWindow.ActiveInfoTab.Overview );
					uiSystem.AddUIScene( sceneManager );
					// The lambda looks up the scene via the UI system and passes the five
					// responses in a fixed order, which the receiving Start must match.
					sceneManager.onInitialized += ( s, a) => {

						InfoEventAllStarsSceneManager sceneTop = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventAllStarsSceneManager>();

						object[] args = new object[] {
							m_getGvgEventInfoResponse,
							dialogInfoResponse,
							teamScoreResponse,
							guildMiddleScoreResponse,
							guildFinalScoreResponse
						};
						sceneTop.Start( args );
					};
				}
			}
			break;
		}
	}

	/// <summary>
	/// Handles the treasure box detail window's close. A null args closes this window with
	/// SceneDestroy; otherwise args is an array of a boxed int close status and the refreshed
	/// treasure box response.
	/// </summary>
	void OnCloseTreasureBoxDetail( object sender, object args ) {

		if ( m_treasureBoxDetailWindow != null ) {
			m_treasureBoxDetailWindow.onClose -= OnCloseTreasureBoxDetail;
		}

		object[] openArgs = ( object[] )args;

		if ( openArgs == null ) {

			Close( CloseStatus.SceneDestroy );

		} else {

			// The boxed value is unboxed to int first and then cast to the enum, so the status
			// must be sent as an int.
			OwnerGuildTreasureBoxDetailWindow.CloseStatus status = ( OwnerGuildTreasureBoxDetailWindow.CloseStatus )( int )openArgs[0];

			m_getGuildTresureBoxResponse = openArgs[1] as GetGuildTresureBox.Response;

			// The section is redrawn before any close so the stored response and display match
			// either way.
			SetTreasureBoxInfo();

			if ( status == OwnerGuildTreasureBoxDetailWindow.CloseStatus.GoToExciteMatch ) {
				Close( CloseStatus.GoToExciteMatch );
			}

		}
	}

	/// <summary>
	/// Unsubscribes first so the start runs once, then starts the chat scene with the origin and
	/// this guild's info and enables this window again.
	/// </summary>
	void OnInitializedBBS( object sender, object args ) {

		m_bbsSceneManager.onInitialized -= OnInitializedBBS;

		object[] startArgs = new object[] {
			CommonDefine.GuildChatFrom.Guild,
			m_getGuildInfoResponse.guildInfo
		};

		m_bbsSceneManager.Start( startArgs );

		Enabled = true;
	}
	
	/// <summary>
	/// args must be a boxed int: 1 closes this window with SceneDestroy, and any other value
	/// reloads all data with the reload cooldown restarted.
	/// </summary>
	void OnClosedBBS( object sender, object args ) {

		m_bbsSceneManager.onClosed -= OnClosedBBS;

		if ( ( int )args == 1 ) {
			Close( CloseStatus.SceneDestroy );

		} else {

			m_updateButtonTimer = UPDATE_BUTTON_INTERVAL_SEC;
			m_updateButton.Enabled = false;

			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoRequestGetInformation() );
		}
	}

	/// <summary>
	/// args must be a boxed int matching the control window's close status. GoToMain closes the
	/// same way as the main button, Update reloads all data, and any other status leaves the window
	/// as it is.
	/// </summary>
	void OnCloseControl( object sender, object args ) {


		if ( m_controlWindow != null ) {
			m_controlWindow.onClose -= OnCloseControl;
		}

		OwnerGuildControlWindow.CloseStatus status = ( OwnerGuildControlWindow.CloseStatus )( int )args;

		if ( status == OwnerGuildControlWindow.CloseStatus.GoToMain ) {

			if ( m_isCloseAndSceneDestroy ) {

				Close( CloseStatus.SceneDestroy );

			} else {

				Close( CloseStatus.Normal );
			}

		} else if ( status == OwnerGuildControlWindow.CloseStatus.Update ) {

			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoRequestGetInformation() );

		}
	}

	/// <summary>
	/// Set by Open and used for every guild-specific request and for the sub-windows opened from
	/// here.
	/// </summary>
	private long				m_guildId;
	/// <summary>
	/// Set by Open; decides whether the main button and the control window's GoToMain close with
	/// SceneDestroy or Normal.
	/// </summary>
	private bool				m_isCloseAndSceneDestroy;

	private AppUIButton			m_goToEventButton;
	private AppUIButton			m_goToEventResultButton;
	private AppUIButton			m_readyEventButton;
	private AppUIButton			m_readyEventResultButton;		
	private AppUIButton			m_preparationEventButton;
	private AppUIButton			m_goToMainButton;
	private AppUIButton			m_memberListButton;
	private AppUIButton			m_gvgEventResultButton;
	private AppUIButton			m_treasureBoxDetailButton;
	private AppUIButton			m_controlButton;
	private AppUIButton			m_bbsButton;
	private AppUIButton			m_updateButton;
	private AppUIButton			m_gvgDetailButton;

	private AppUILabel			m_guildNameLabel;
	private AppUILabel			m_memberListLabel;
	private AppUILabel			m_playTime1Label;
	private AppUILabel			m_playTime2Label;
	private AppUILabel			m_guildCommentLabel;
	private AppUILabel			m_treasureLimitLabel;
	private AppUILabel			m_treasureLvLabel;
	private AppUILabel			m_treasureGaugeLabel;
	private AppUILabel			m_eventTermLabel;
	private AppUILabel			m_preparationEventTermLabel;
	private AppUILabel			m_gpNumLabel;
	private AppUILabel			m_gpMaxLabel;
	private AppUILabel			m_gpRecoverTimerLabel;
	private AppUILabel			m_yellGpLabel;
	private UILabel				m_bbsBadgeLabel;
	private UILabel				m_treasureItemNamelabel;
	private UISprite			m_spriteTreasure; 
	private AppUIWindow			m_treasureBoxDetailWindow;
	private AppUIWindow			m_controlWindow;

	private AppUIGaugeController		m_gaugeController;
	private AppUIScrollViewController	m_memberListScrollView;
	/// <summary>
	/// Holds the last recovery time built in SetEventInfo; its string form is what the countdown is
	/// set from.
	/// </summary>
	private System.TimeSpan				m_gpRecoverTimeSpan;

	/// <summary>
	/// Component added to the GP timer label's object; Update reads its remaining time every frame.
	/// </summary>
	private CountDownTimer				m_gpRecoverTimer;

	private BBSSceneManager				m_bbsSceneManager;

	private UITexture			m_teamLogoTexture;

	private GameObject			m_eventOnGameObject;
	private GameObject			m_eventOffGameObject;
	private GameObject			m_eventResultGameObject;
	private GameObject			m_eventPreparationGameObject;
	/// <summary>
	/// Notice badge on the chat button, shown by SetChatLog when notices exist.
	/// </summary>
	private GameObject			m_bbdBadgeGameObject;
	/// <summary>
	/// Badge on the control button, shown while join requests are unconfirmed.
	/// </summary>
	private GameObject			m_badgeGameObject;
	/// <summary>
	/// Comment slots in display order, filled by index in SetChatLog.
	/// </summary>
	private List<GameObject>	m_bbsLogGameObjectList = new List<GameObject>();

	private Dictionary<int, GameObject>	m_dicEventPlayStyleIcon;
	private Dictionary<int, GameObject>	m_dicBBSStyleIcon;

	private GetGuildInfo.Response		m_getGuildInfoResponse;

	private GetGuildMembers.Response	m_getGuildMembersReponse;

	private GetGuildTresureBox.Response	m_getGuildTresureBoxResponse;

	private GetGuildChatLog.Response	m_getGuildChatLogResponse;
	
	private GetGvgEventInfo.Response 	m_getGvgEventInfoResponse;

	/// <summary>
	/// Null until the first guild point response arrives; SetEventInfo reads it only for non-zero
	/// event status, when Setup waits for this response.
	/// </summary>
	private GetGuildPointInfo.Response	m_getGuildPointInfo;
	
	/// <summary>
	/// False from Open until the first Setup; gates Update and makes base.Open, the music change
	/// and the sound effect run once per Open.
	/// </summary>
	private bool						m_isOpened;

	/// <summary>
	/// Remaining cooldown seconds for the reload button; zero or below means no cooldown is
	/// running.
	/// </summary>
	private float				m_updateButtonTimer;
}
}
