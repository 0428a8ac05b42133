/*
 * Sets up and opens two shortcut pop-up windows, team strengthening and team organization.
 * InitializeUI hides the scene's Camera child. Then, for each panel set it finds, it hides the
 * Wrap_Content child, creates the window, wires the window's close and scene-change events to this
 * manager, and leaves the inner panel active at alpha 0. The Open methods reactivate the inner
 * panel and pass args to the window. Window events are re-raised as onBack and onGotoAnotherScene
 * with this manager as sender.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ShortCutMenuSceneManager : AppUIScene
	{
		public ShortCutMenuSceneManager( GameObject go ) : base( go ) { }

		public enum WindowType
		{
			TeamStrengthening,
			TeamOrganization,
		}

		//--------------------------------------------------------------------------
		// イベント
		public event AppUIEventHandler	onBack;
		public event AppUIEventHandler	onGotoAnotherScene;

		//--------------------------------------------------------------------------
		// 
		public void InitializeUI()
		{
			// 使用しないカメラの抑止.
			m_cameraObject = UnityExtention.FindChild( SceneRoot, "Camera", true );
			// If the scene has no Camera child, this step is skipped.
			if( null != m_cameraObject )
			{
				m_cameraObject.gameObject.SetActive( false );
			}


			GameObject obj = null;

			// チーム強化窓口.
			if( null != ( obj = GetPanelSetObject("Panel_Set_Shortcut_Team_Strengthening")))
			{
				GameObject content = UnityExtention.FindChild( obj, "Wrap_Content", true );
				NGUITools.SetActive( content, false );
				m_strengtheningWindow = new ShortCutMenuTeamStrengtheningPanel( this, obj );
				m_strengtheningWindow.onClose += OnBack;
				m_strengtheningWindow.onGotoAnotherScene += OnGotoAnotherScene;
				m_strengtheningWindow.WindowType = AppUIWindow.Type.PopUp;

				obj = UnityExtention.FindChild( obj, "Panel_Shortcut_Team_Strengthening", true );
				// Left active but fully transparent, so the panel exists in the scene yet is not
				// visible after setup.
				obj.GetComponent<UIPanel>().alpha = 0.0f;
				NGUITools.SetActive( obj, true );
			}
			// チーム編成窓口.
			if( null != ( obj = GetPanelSetObject("Panel_Set_Shortcut_Team_Organization")))
			{
				GameObject content = UnityExtention.FindChild( obj, "Wrap_Content", true );
				NGUITools.SetActive( content, false );
				m_organizationWindow = new ShortCutMenuTeamOrganizationPanel( this, obj );
				m_organizationWindow.onGotoAnotherScene += OnGotoAnotherScene;
				m_organizationWindow.onClose += OnBack;
				m_organizationWindow.WindowType = AppUIWindow.Type.PopUp;

				obj = UnityExtention.FindChild( obj, "Panel_Shortcut_Team_Organization", true );
				obj.GetComponent<UIPanel>().alpha = 0.0f;
				NGUITools.SetActive( obj, true );
			}
		}
		//--------------------------------------------------------------------------
		// 
		private void FinalizeUI()
		{
		}
		//--------------------------------------------------------------------------
		// 
		public void Start()
		{
			// InitializeUI must run before the Open methods, because it creates the windows they
			// open.
			InitializeUI();
		}
		//--------------------------------------------------------------------------
		// フレーム毎の処理.
		public override void Update( float elapsedTime )
		{
			base.Update( elapsedTime );
		}
		//--------------------------------------------------------------------------
		// 
		public AppUIWindow GetWindow( ShortCutMenuSceneManager.WindowType type )
		{
			AppUIWindow window = null;
			// An enum value without a case returns null.
			switch( type )
			{
			case WindowType.TeamStrengthening: window = m_strengtheningWindow; break;
			case WindowType.TeamOrganization : window = m_organizationWindow; break;
			}

			return window;
		}

		//--------------------------------------------------------------------------
		private void OnBack( object sender, object args )
		{
			// Re-raised with this manager as sender instead of the window that closed.
			onBack( this, args );
		}
		private void OnGotoAnotherScene( object sender, object args )
		{
			onGotoAnotherScene( this, args );
		}

		//--------------------------------------------------------------------------
		// チーム編成窓口ウィンドウを開く.
		public void OpenOrganizationWindow( object sender, object args )
		{
			GameObject obj = GetPanelSetObject("Panel_Set_Shortcut_Team_Organization");
			obj = UnityExtention.FindChild( obj, "Panel_Shortcut_Team_Organization", true );
			// Opening the organization window hides its Wrap_Content again before activating the
			// panel; the strengthening path does not touch its content.
			if( null != obj )
			{
				GameObject content = UnityExtention.FindChild( obj, "Wrap_Content", true );
				NGUITools.SetActive( content, false );
				NGUITools.SetActive( obj, true );
			}
			
			if( null != m_organizationWindow )
			{
				m_organizationWindow.Open( args );
			}
		}
		//--------------------------------------------------------------------------
		// チーム強化窓口ウィンドウを開く.
		public void OpenStrengtheningWindow( object sender, object args )
		{
			GameObject obj = GetPanelSetObject("Panel_Set_Shortcut_Team_Strengthening");
			obj = UnityExtention.FindChild( obj, "Panel_Shortcut_Team_Strengthening", true );
			if( null != obj )
			{
				NGUITools.SetActive( obj, true );
			}
			if( null != m_strengtheningWindow )
			{
				m_strengtheningWindow.Open( args );
			}
		}



		public void SetPlayerInfo( PlayerInfo info )
		{
			// Stored only; this class does not read it except to return it from GetPlayerInfo.
			SelctedPlayerInfo= info;
		}

		public PlayerInfo GetPlayerInfo()
		{
			return SelctedPlayerInfo;
		}


		// 使用しないカメラ.
		GameObject m_cameraObject;

		// 組織強化ウィンドウ.
		ShortCutMenuTeamStrengtheningPanel m_strengtheningWindow = null;

		// 組織編成ウィンドウ.
		ShortCutMenuTeamOrganizationPanel m_organizationWindow = null;

		private PlayerInfo SelctedPlayerInfo = null; 
	}
}
