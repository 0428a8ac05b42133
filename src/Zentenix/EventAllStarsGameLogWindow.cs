/*
 * Lists a guild's event log in a scroll view. Open keeps the event info response and requests the
 * guild log for its event id. The window itself opens only in Setup, after a response with status
 * 0; any other status shows an error dialog and leaves the window closed. Setup rebuilds the list
 * with one item per log, filling in the team logo, team name, time and a message chosen by log
 * type, and that message uses the kept event name.
 */
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using UnityEngine;

namespace Zentenix
{
public class EventAllStarsGameLogWindow : AppUIWindow
{
	private AppUIButton m_closeButton;
	private AppUIScrollViewController m_scrollViewController;
	/// <summary>
	/// Set in Open and read in Setup for the event name, so Setup depends on Open having run first.
	/// </summary>
	private GetGvgEventInfo.Response m_getGvgEventInfoResponse = null;

	public EventAllStarsGameLogWindow( AppUIControl parent, GameObject go )
		: base( parent, go, AppUIWindow.Type.None, true, true )
	{
		this.InitializeUI();
	}

	public void InitializeUI()
	{
		this.m_closeButton = this.GetButton( "Panel_Game_Log/Button_Close" );
		if( this.m_closeButton != null )
		{
			this.m_closeButton.onClick += this.OnClickClose;
		}

		GameObject scrollView = this.GetGameObjectFromPath( "Panel_Game_Log/Scroll View" );
		GameObject scrollBar = this.GetGameObjectFromPath( "Panel_Game_Log/Scroll Bar" );
		m_scrollViewController = new AppUIScrollViewController( scrollView, scrollBar, false );
	}

	public override void Dispose()
	{
		// Disposes the scroll view controller before the base window and nulls it, so a second
		// Dispose skips it.
		if( m_scrollViewController != null )
		{
			m_scrollViewController.Dispose();
			m_scrollViewController = null;
		}

		base.Dispose();
	}

	public override void Open( object args )
	{
		m_getGvgEventInfoResponse = ( GetGvgEventInfo.Response )args;

		GetGvgGuildLog request = new GetGvgGuildLog();
		request.request.eventId = m_getGvgEventInfoResponse.eventId;

		request.onReceiveResponse += this.OnReceiveResponse;
		ProtocolManager.Request( request );
	}

	public void OnReceiveResponse( ProtocolServiceBase response )
	{
		GetGvgGuildLog.Response data = ( GetGvgGuildLog.Response )response.responseObject;

		if( data.status == 0 )
		{
			Setup( data );
		}
		else
		{
			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( Zentenix.Define.ErrorCode.StatusCode )data.status );
		}
	}

	private void Setup( GetGvgGuildLog.Response response )
	{
		GameObject logParts;
		EventAllStarsSceneManager sceneManager = ( EventAllStarsSceneManager )ParentScene;
		GameObject prefab = sceneManager.GetPrefabFromName( "loglist" );

		// Clears the items from an earlier open so that logs are not added twice.
		m_scrollViewController.RemoveAll();

		// With no logs the scroll view is not opened, but the window below still is.
		if( response.logs.Count > 0 )
		{
			// Walks from the last log to the first, so the last entry of the response list becomes
			// the first item.
			for( int i = response.logs.Count - 1 ; i >= 0 ; i-- )
			{
				GameObject item = m_scrollViewController.AddItem( prefab, false );
				if( item == null )
				{
					// An item that could not be added is skipped, and the loop goes on with the
					// next log.
					continue;
				}

				Zentenix.ProtocolService.Param.GvgGuildLog log = response.logs[i];

				//チームロゴ.
				logParts = UnityExtention.FindChildPath( item, "Team_Logo" );
				if( logParts != null )
				{
					UITexture uiTexture = logParts.GetComponent<UITexture>();
					if( uiTexture != null )
					{
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget( uiTexture, log.teamLogo, false );
					}
				}

				//チーム名.
				logParts = UnityExtention.FindChildPath( item, "Label_TeamName" );
				if( logParts != null )
				{
					UITeamName uiTeamName = logParts.AddComponent<UITeamName>();
					if( uiTeamName != null )
					{
						uiTeamName.Set( log.teamName, log.teamId, true );
						uiTeamName.labelTeamName.NoLocalize();
					}
				}

				//ログの記録時間.
				logParts = UnityExtention.FindChildPath( item, "Time/Label_Caption" );
				if( logParts != null )
				{
					UILabel uiLabel = logParts.GetComponent<UILabel>();
					if( uiLabel != null )
					{
						// The loggedAt value is inserted in its default ToString form into the log
						// time text.
						Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string>() { { TextWildCard.EVENT_GVG_LOG_TIME, log.loggedAt.ToString() } };
						uiLabel.text = GetText( TextId.EVENT_GVG_LOG_TIME, dictionary );
						uiLabel.NoLocalize();
					}
				}

				//ライン3つ.
				logParts = UnityExtention.FindChildPath( item, "Comment_1" );
				if( logParts != null )
				{
					logParts.SetActive( false );
				}
				logParts = UnityExtention.FindChildPath( item, "Comment_3" );
				if( logParts != null )
				{
					logParts.SetActive( false );
				}
				logParts = UnityExtention.FindChildPath( item, "Comment_4" );
				if( logParts != null )
				{
					logParts.SetActive( false );
				}


				// Only Comment_2 is used: its condition icon and second label start hidden, and
				// Label_1 gets the message for the log type.
				logParts = UnityExtention.FindChildPath( item, "Comment_2" );
				if( logParts != null )
				{
					logParts.SetActive( true );
					GameObject iconCondition = UnityExtention.FindChildPath( logParts, "Icon_Condition" );
					iconCondition.SetActive( false );
					GameObject label1 = UnityExtention.FindChildPath( logParts, "Label_1" );
					GameObject label2 = UnityExtention.FindChildPath( logParts, "Label_2" );
					label2.SetActive( false );
					GameObject beforeSprite = UnityExtention.FindChildPath( iconCondition, "Condition_Before" );
					GameObject afterSprite = UnityExtention.FindChildPath( iconCondition, "Condition_After" );
					UISprite UISprit_Before = beforeSprite.GetComponent<UISprite>();
					UISprite UISprit_After = afterSprite.GetComponent<UISprite>();

					UILabel UILabel1 = label1.GetComponent<UILabel>();
					UILabel1.NoLocalize();

					// A log type outside these four cases leaves Label_1 with whatever text the
					// item already had.
					switch( ( CommonDefine.GvgGuildLogType )log.logType )
					{
					case CommonDefine.GvgGuildLogType.EVENT_WIN:			// 対他団結戦クリア成功.
						{
							// A win names the target team, while join and guild bonus entries use
							// the log's own team name.
							Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string>()
							{
								{ TextWildCard.EVENT_NAME, log.targetTeamName },
								{ TextWildCard.EVENT_GVG_NAME, m_getGvgEventInfoResponse.name }
							};
							UILabel1.text = GetText( TextId.EVENT_GVG_LOG_WIN, dictionary, true );
						}
						break;
					case CommonDefine.GvgGuildLogType.EVENT_LOSE:			// 対他団結戦クリア失敗.
						{
							Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string>()
							{
								{ TextWildCard.EVENT_NAME, log.targetTeamName },
								{ TextWildCard.EVENT_GVG_NAME, m_getGvgEventInfoResponse.name }
							};

							// A loss shows the condition icon, with its before and after sprites,
							// only when the scene manager reports that the condition changed;
							// otherwise it uses the plain loss text.
							if( sceneManager.IsConditionChange( ( CommonDefine.TeamCondition )log.beforeCondition,
																( CommonDefine.TeamCondition )log.afterCondition ) == false )
							{
								UILabel1.text = GetText( TextId.EVENT_GVG_LOG_LOSE, dictionary, true );
							}
							else
							{
								UILabel1.text = GetText( TextId.EVENT_GVG_LOG_LOSE_CONDITION, dictionary, true );
								iconCondition.SetActive( true );
								UISprit_Before.spriteName = sceneManager.GetConditionSpriteName( ( CommonDefine.TeamCondition )log.beforeCondition );
								UISprit_After.spriteName = sceneManager.GetConditionSpriteName( ( CommonDefine.TeamCondition )log.afterCondition );
							}
						}
						break;
					case CommonDefine.GvgGuildLogType.EVENT_JOIN:          // 団結戦加入.
						{
							Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string>()
							{
								{ TextWildCard.EVENT_NAME, log.teamName },
								{ TextWildCard.EVENT_GVG_NAME, m_getGvgEventInfoResponse.name }
							};

							UILabel1.text = GetText( TextId.EVENT_GVG_LOG_EVENT, dictionary, true );
						}
						break;
					case CommonDefine.GvgGuildLogType.EVENT_GUILD_BONUS:
						{
							Dictionary<TextWildCard, string> dictionary = new Dictionary<TextWildCard, string>()
							{
								{ TextWildCard.EVENT_NAME, log.teamName },
								{ TextWildCard.EVENT_GVG_NAME, m_getGvgEventInfoResponse.name }
							};
							UILabel1.text = GetText( TextId.EVENT_GVG_LOG_GUILD_BONUS, dictionary, true );
						}
						break;
					};
				}
			}
			// Opens the scroll view only after every item has been added.
			m_scrollViewController.Open( true );
		}
		base.Open();
	}

	private void OnClickClose( object sender, object args )
	{
		// Closing only calls the base Close; the response and the list stay until the next Open
		// rebuilds them.
		base.Close();
	}
}
}
