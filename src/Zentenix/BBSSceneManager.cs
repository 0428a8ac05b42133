/*
 * Builds the BBS UI scene. CreateSceneManager passes the BBS asset type, the root prefab name and
 * the item prefab names to the base scene. When the base reports its assets loaded with a non-null
 * object, InitializeUI builds the top, stamp and drum-roll windows from their panel sets and
 * raises onInitialized. Start has to come after that, because it opens the top window. Closing the
 * top window removes the scene from the app UI system and raises onClosed, and GetWindow maps each
 * WindowType value to its window.
 */
using System;
using UnityEngine;


namespace Zentenix
{
	// BBSシーンマネージャ
	public class BBSSceneManager : AppUIScene
	{
		/// <summary>
		/// These are the keys for GetWindow, which returns null for a window whose panel set was
		/// not found.
		/// </summary>
		public enum WindowType : int
		{
			Top= 0,
			Stamp = 1,
			DrumRoll = 2,
		}

        #region PlayerPrefabName
        public const string m_uiRootBBSPrefabName = "ui_root_bbs";

		public const string m_commentMemberPrefabName = "comment_member";
		public const string m_commentMemberStampPrefabName = "comment_member_stamp";
		public const string m_commentSelfPrefabName = "comment_self";
		public const string m_commentSelfStampPrefabName = "comment_self_stamp";
		public const string m_commentUnreadPrefabName = "unread";

        public const string m_stampListPrefabName = "stamplist";
		
		public const string m_drumRollListPrefabName = "label_1";
        #endregion

        BBSTopWindow m_topWindow;
		BBSStampWindow m_stampWindow;
		OwnerGuildDrumRollWindow m_drumRollWindow;

		#region Color
		public static readonly Color32 m_whiteColor = new Color32( 255, 255, 255, 255 );
		public static readonly Color32 m_balckColor = new Color32( 0, 0, 0, 255 );
		public static readonly Color32 m_orangeColor = new Color32( 255, 164, 56, 255 );
		public static readonly Color32 m_deleteColor = new Color32( 180, 180, 180, 255 );
		#endregion

		private static readonly DateTime UnixEpoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		/// <summary>
		/// Converts Unix seconds to local time, whatever the name says: 60 gives one minute past
		/// the Unix epoch, shown in the device's time zone.
		/// </summary>
		public static DateTime GetUniversalTime( long unixTme ) {
			return UnixEpoch.AddSeconds( unixTme ).ToLocalTime();
		}
		
		public static BBSSceneManager CreateSceneManager( GameObject parentObject = null ) {
			
			// These item prefabs are loaded with the scene, and InitializeUI later fetches the
			// drum-roll one by name to hand to its window.
			string[] etcPrefabNameList = {
				m_commentMemberPrefabName,
				m_commentMemberStampPrefabName,
				m_commentSelfPrefabName,
				m_commentSelfStampPrefabName,
                m_stampListPrefabName,
				m_drumRollListPrefabName,
				m_commentUnreadPrefabName,
            };
			
			BBSSceneManager sceneManager = new BBSSceneManager( parentObject,
			                                                    AssetLoader.Type.BBS,
			                                                    m_uiRootBBSPrefabName,
			                                                    etcPrefabNameList );
			return sceneManager;
		}
		
		public BBSSceneManager( GameObject parentObject,
		                        AssetLoader.Type assetType,
		                        string scenePrefabName,
		                        string[] etcPrefabNameList ) : base( parentObject, assetType, scenePrefabName, etcPrefabNameList )
		{
			// Only this constructor hooks asset loading, so a manager made with the
			// GameObject-only constructor never runs InitializeUI on its own.
			onAssetInitialized += OnAssetInitialized;
		}
		
		public event AppUIEventHandler onInitialized;
		
		public event AppUIEventHandler onClosed;

		public BBSSceneManager( GameObject go ) : base( go )
		{
		}
		
		private void OnAssetInitialized( object sender, object args ) {
			// A null argument skips UI setup, so onInitialized is never raised, and a non-null
			// argument that is not a GameObject makes this cast throw.
			GameObject assetBook = (GameObject)args;
			if( assetBook != null ) {
				InitializeUI();
			}
		}
		
		public override void Dispose()
		{
			// The scene root is destroyed first, then the base disposal runs.
			UnityEngine.Object.Destroy( SceneRoot );
			base.Dispose();
		}
		
		// UI初期化
		public void InitializeUI() {
			// ここで3D的なキャラモデルがついたカメラを検索して非表示にしている
			GameObject go = null;
			if( (go = SceneRoot.FindChildPath( "Camera" ))!= null ) {
				go.SetActive( false );
			}
			
			// Each window is built only if its panel set exists, so any of the three window fields
			// can stay null.
			if( (go = GetPanelSetObject( "Panel_Set_BBS" )) != null ) {
                m_topWindow = new BBSTopWindow( this, go );
                // Only the top window's close is hooked, and that close tears down the whole
                // scene.
                m_topWindow.onClose += OnCloseTop;
            }
            if ((go = GetPanelSetObject("Panel_Set_Stamp_Select")) != null) {
                m_stampWindow = new BBSStampWindow(this, go);
            }
			if( (go = GetPanelSetObject( "Panel_Set_Drumroll_Window" )) != null ) {
                m_drumRollWindow = new OwnerGuildDrumRollWindow( this, go, GetPrefabFromName( m_drumRollListPrefabName ) );
            }
			if( onInitialized != null ) {
				onInitialized( this, null );
			}
		}
		
		public void Start(object args) {
			// InitializeUI must have found the top panel first, or m_topWindow is still null here.
			m_topWindow.Open( args );
		}
		
		public override void Update(float elapsedTime) {
			base.Update(elapsedTime);
		}
		
		private void OnCloseTop( object sender, object args ) {
			{	// UIの破棄
                AppUISystem appUiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if( appUiSystem != null ) {
				    // The scene is detached from the app UI system before the onClosed listeners
				    // are told.
				    appUiSystem.RemoveUIScene( this );
				}
			}
			
			if( onClosed != null ) {
				onClosed( this, args );
			}
		}
		
		public AppUIWindow GetWindow( WindowType type ) {
			AppUIWindow window = null;
			
			switch( type ) {
				case WindowType.Top:		window = m_topWindow;		break;
				case WindowType.Stamp:		window = m_stampWindow;		break;
				case WindowType.DrumRoll:	window = m_drumRollWindow;	break;
			}
			
			return ( window );
		}
	}
}
