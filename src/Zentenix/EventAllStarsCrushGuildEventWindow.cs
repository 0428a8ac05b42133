/*
 * Shows an opponent guild's crush bonus: the guild logo, up to twelve team logos and the defeat
 * bonus points, all taken from a GetGvgOpponentGuildInfo response. Open keeps the response,
 * creates a 3D camera and runs CoOpen on the ApplicationCore singleton. CoOpen fills the widgets
 * and waits each frame until every logo load has called back, then plays the bonus sound and opens
 * the window. A window click during the opening stops the sound and skips it, and Close destroys
 * the camera made in Open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
public class EventAllStarsCrushGuildEventWindow : AppUIWindow
{
	private GetGvgOpponentGuildInfo.Response opponentGuildInfo;

	private ButtonGroup buttons = new ButtonGroup();
	private WidgetGroup widgets = new WidgetGroup();
	/// <summary>
	/// Holds the widgets whose logo load is still pending. LoadLogo adds each widget and its
	/// callback removes it, and CoOpen holds the opening until the list is empty.
	/// </summary>
	private List<UIWidget> loadWaitList = new List<UIWidget>();

	private class ButtonGroup
	{
		public AppUIButton Close;
	}

	private class WidgetGroup
	{
		public UILabel Point;
		public LogoSet GuildLogoSets;
		public List<LogoSet> TeamLogoSets = new List<LogoSet>();
	}

	private class LogoSet
	{
		public GameObject Root;
		public UITexture Logo;
	}

	private Camera windowCamera;

	public EventAllStarsCrushGuildEventWindow( AppUIControl parent, GameObject go )
		: base( parent, go, AppUIWindow.Type.None, true, true )
	{
		this.InitializeUI();
	}

	public void InitializeUI()
	{
		this.buttons.Close = this.GetButton( "Panel_Event_Crush_Guild/Button_Close" );
		this.buttons.Close.onClick += OnClick;

		this.widgets.Point = gameObject.Find<UILabel>( "Panel_Event_Crush_Guild/Bonus_Point/Label_Pt" );

		// The guild logo texture sits under a child named Guild_Logo, while every team slot uses
		// the default Team_Logo child.
		this.widgets.GuildLogoSets = this.AttachLogoSet( "Panel_Event_Crush_Guild/Guild_Logo_Root", "Guild_Logo" );

		// The twelve slots are added in order, six under each team row. SetupUI fills them by
		// index, so slot 0 is Team_Logo_1/1 and receives the leader team.
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/1" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/2" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/3" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/4" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/5" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_1/6" ) );

		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/1" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/2" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/3" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/4" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/5" ) );
		this.widgets.TeamLogoSets.Add( this.AttachLogoSet( "Panel_Event_Crush_Guild/Team_Logo_2/6" ) );

		this.onOpen += this.OnOpened;
		this.onClickWindow += this.OnClickWindow;
	}

	private LogoSet AttachLogoSet( string path, string logoPath = "Team_Logo" )
	{
		var root = gameObject.FindGo( path );

		return new LogoSet
		{
			Root = root,
			Logo = root.Find<UITexture>( logoPath )
		};
	}

	public override void Open( object args )
	{
		this.opponentGuildInfo = ( GetGvgOpponentGuildInfo.Response )args;
		windowCamera = EventAllStarsAppearanceGuildEvent.Create3DCamera( this.gameObject );
		MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoOpen() );
	}

	IEnumerator CoOpen()
	{
		this.SetupUI();

		// The close button stays hidden through the load and the opening; OnOpened shows it.
		this.buttons.Close.Visible = false;

		// Polls once per frame until every LoadLogo callback has run, so the sound and the opening
		// start only once all logos are in place.
		while( loadWaitList.Count > 0 )
		{
			yield return null;
		}

		SeHandler.Play(SeDefine.SE_ID.GVG_CRUSH_BONUS);
		base.Open();
		// Window clicks, which skip the opening through OnClickWindow, are turned on only 0.2 s
		// after the opening starts; OnOpened turns them off again.
		yield return new WaitForSeconds( 0.2f );

		this.m_enableWindowClick = true;
	}

	private void OnClick( object sender, object args )
	{
		this.Close();
	}

	public override void Close()
	{
		base.Close();
		// The camera is created on each Open, so each Close destroys it.
		GameObject.Destroy( this.windowCamera.gameObject );
	}

	private void OnOpened( object sender, object args )
	{
		this.m_enableWindowClick = false;
		this.buttons.Close.Visible = true;
	}

	private void OnClickWindow( object sender, object args )
	{
		SeHandler.Stop( Zentenix.SeDefine.SE_ID.GVG_CRUSH_BONUS );
		this.SkipOpen();
	}

	private void SetupUI()
	{
		// Copies the members so that reordering leaves the response list untouched.
		var memberInfo = new List<OpponentGuildMemberInfo>( opponentGuildInfo.opponentGuildMembers );
		var leaderInfo = memberInfo.Find( i => i.member.isLeaderTeam == 1 );

		// Moves the leader team to index 0 so it takes the first slot; its logo also becomes the
		// guild logo.
		memberInfo.Remove( leaderInfo );
		memberInfo.Insert( 0, leaderInfo );

		LoadLogo( this.widgets.GuildLogoSets.Logo, leaderInfo.member.teamLogo );

		var teamSetMax = this.widgets.TeamLogoSets.Count;
		// Example: 8 members with 12 slots gives loopMax 8, so slots 0 to 7 are shown and loaded,
		// and slots 8 to 11 are hidden.
		var loopMax = Mathf.Min( memberInfo.Count, teamSetMax );

		for( var i = 0 ; i < loopMax ; i++ )
		{
			NGUITools.SetActive( this.widgets.TeamLogoSets[i].Root, true );
			// Clears the previous texture so an old logo is not shown while the new one loads.
			this.widgets.TeamLogoSets[i].Logo.mainTexture = null;
			LoadLogo( this.widgets.TeamLogoSets[i].Logo, memberInfo[i].member.teamLogo );
		}

		for( var i = loopMax ; i < teamSetMax ; i++ )
		{
			NGUITools.SetActive( this.widgets.TeamLogoSets[i].Root, false );
			this.widgets.TeamLogoSets[i].Logo.mainTexture = null;
		}

		this.widgets.Point.text = opponentGuildInfo.defeatBonus.ToString();
	}

	private void LoadLogo( UIWidget widget, int logoId )
	{
		loadWaitList.Add( widget );
		MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogo( widget.gameObject, logoId, false, () =>
			{
				loadWaitList.Remove( widget );
			}
		);
	}
}
}
