/*
 * Wraps a UI scene root. When built from a prefab name, it loads the scene in stages driven by
 * ExecuteSystem, and each frame the state machine issues at most one load request. The asset
 * manager's completion callback instantiates the scene prefab inactive and indexes its top-level
 * "Panel_Set" children. It then either finishes or queues the extra prefabs. Per-frame control
 * updates run only once loading is done, and onAssetInitialized then activates the root and passes
 * it to listeners. The constructor that takes an existing root skips loading and indexes that root
 * at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class AppUIScene : AppUIControl
	{
		
		// シーンで使用しているアセットの読み込み状態
		private enum AssetState
		{
			/// <summary>
			/// LoadScenePrefab and LoadEtcPrefab each mean a request is due on the next
			/// ExecuteSystem. WaitingAssetLoad holds until the completion callback moves the state
			/// on.
			/// </summary>
			Idle = 0,
			WaitingAssetLoad,
			LoadScenePrefab,
			LoadEtcPrefab,
		}
		
		private enum LoadingAssetType
		{
			None = 0,
			UIRootPrefab,
			EtcPrefab,
		}
		
		private GameObject							m_sceneRoot		= null;
		private GameObject							m_parentObject	= null;
		
		private AssetLoader.Type					m_assetType			= AssetLoader.Type.None;
		private string								m_scenePrefabName	= null;
		private string[]							m_etcPrefabNameList	= null;
		
		private AppUIAssetManager					m_assetManager				= null;
		private AppUIScene.AssetState				m_assetState				= AssetState.Idle;
		private AppUIScene.LoadingAssetType			m_loadingAssetType			= LoadingAssetType.None;
		
		// シーン構築前提条件
		private bool								m_isAssetLoaded				= true;		// UI構成アセットが確保済みであることを示すフラグ
		
		/// <summary>
		/// Raised once loading completes, with the scene root as its argument.
		/// </summary>
		public event AppUIEventHandler 				onAssetInitialized = null;
		
		public GameObject							SceneRoot		{ get { return m_sceneRoot; } }
		
		// Panel_Set名接頭部
		private static readonly string 					PANEL_SET_NAME_PREFIX = "Panel_Set";
		
		// Panel_Set名辞書
		private Dictionary<string,GameObject>		m_nameToPanelSetObjectTbl = new Dictionary<string,GameObject>();
		
		// 既にアタッチされているシーンを使用する場合のコンストラクタ
		public AppUIScene( GameObject sceneRoot ) : base( sceneRoot )
		{
			m_sceneRoot = sceneRoot;
			setupPanelSetObjectTbl( sceneRoot );
		}
		
		// プレファブインスタンスを構築する場合のコンストラクタ
		public AppUIScene( GameObject parentObject, AssetLoader.Type asssetType, string scenePrefabName, string[] itemPrefabNameList ) : base()
		{
			m_parentObject				= parentObject;
			// Set to false so ExecuteFrameUpdate stays blocked until every loading stage
			// completes.
			m_isAssetLoaded				= false;
			
			m_assetType					= asssetType;
			m_scenePrefabName			= scenePrefabName;
			m_etcPrefabNameList			= itemPrefabNameList;
			
			m_assetManager				= new AppUIAssetManager();
			m_assetManager.onLoadCompleted	+= onLoadAssetCompleted;
			
			// Nothing is requested yet; the first ExecuteSystem call issues the scene prefab
			// request.
			m_assetState				= AssetState.LoadScenePrefab;
		}
		
		/// <summary>
		/// Same as the constructor above, except that loaderMode is passed to the asset manager.
		/// </summary>
		public AppUIScene( GameObject parentObject, AssetLoader.Type asssetType, AssetLoader.LoaderMode loaderMode, string scenePrefabName, string[] itemPrefabNameList ) : base()
		{
			m_parentObject				= parentObject;
			m_isAssetLoaded				= false;
			
			m_assetType					= asssetType;
			m_scenePrefabName			= scenePrefabName;
			m_etcPrefabNameList			= itemPrefabNameList;
			
			m_assetManager				= new AppUIAssetManager(loaderMode);
			m_assetManager.onLoadCompleted	+= onLoadAssetCompleted;
			
			m_assetState				= AssetState.LoadScenePrefab;
		}
		
		// シーンで使用している資源の破棄
		public override void Dispose()
		{
			// After Dispose, GetPrefabFromName returns null and ExecuteSystem no longer drives
			// loading.
			if ( m_assetManager != null ) {
				m_assetManager.Dispose();
				m_assetManager = null;
			}
			
			m_sceneRoot				= null;
			
			base.Dispose();
		}
		
		public AppUIAssetManager GetAssetManager()
		{
			return m_assetManager;
		}
		
		public GameObject GetPrefabFromName( string name )
		{
			if ( m_assetManager != null ) {
				return m_assetManager.GetPrefabFromName( name );
			}
			
			return null;
		}
		
		// アセットマネージャの実行
		public void ExecuteSystem( float elapsedTime )
		{
			if ( m_assetManager != null ) {
				executeSceneAssetLoad( elapsedTime );
				m_assetManager.ExecuteFrameUpdate( elapsedTime );
			}
			
			// For a scene wrapped around an existing root, this flag is true from the start, so
			// updates run immediately.
			if ( m_isAssetLoaded ) {
				ExecuteFrameUpdate( this, elapsedTime );
			}
		}

		private void executeSceneAssetLoad( float elapsedTime )
		{
			switch ( m_assetState ) {
			case AssetState.Idle:
				break;
			case AssetState.WaitingAssetLoad:
				break;
			case AssetState.LoadScenePrefab:
				m_assetManager.LoadRequestAssets( m_assetType, new string[] { m_scenePrefabName } );
				m_loadingAssetType = LoadingAssetType.UIRootPrefab;
				m_assetState = AssetState.WaitingAssetLoad;
				break;
			case AssetState.LoadEtcPrefab:
				m_assetManager.LoadRequestAssets( m_assetType, m_etcPrefabNameList );
				m_loadingAssetType = LoadingAssetType.EtcPrefab;
				m_assetState = AssetState.WaitingAssetLoad;
				break;
			default:
				break;
			}
		}
		
		// アセット読み込み完了コールバック
		private void onLoadAssetCompleted( object sender, object args )
		{
			// Expects an object[] of an int result followed by a name. Null or shorter arguments
			// are ignored, and the name is read but not used.
			object[] _args = (object[])args;
			
			if ( _args != null && _args.Length >= 2 ) {
				int		result		= (int)_args[0];
				string	loadName	= (string)_args[1];
				
				if ( m_loadingAssetType == LoadingAssetType.UIRootPrefab ) {
					GameObject	prefabObject = m_assetManager.GetPrefabFromName( m_scenePrefabName );
					if ( prefabObject != null ) {
						GameObject	sceneObject = UnityEngine.Object.Instantiate(prefabObject) as GameObject;
						if ( sceneObject != null ) {
							// The instance is kept inactive, so it stays hidden until loading
							// finishes and a listener activates it.
							sceneObject.SetActive( false );
							
							InitializeSceneRoot( sceneObject );

							if ( m_parentObject != null ) {
								sceneObject.transform.parent = m_parentObject.transform;
							}
						}
						// The prefab is dropped from the asset manager once it has been
						// instantiated.
						m_assetManager.RemovePrefab( m_scenePrefabName );
					}
					
					// 子アセットがない場合は、ここでコールバック
					if ( PrimitiveExtension.IsNullOrEmpty( m_etcPrefabNameList ) ) {
						m_assetState		= AssetState.Idle;
						m_isAssetLoaded		= true;
						m_loadingAssetType	= LoadingAssetType.None;
						
						if ( onAssetInitialized != null ) {
							// The root is activated and the event raised only when a handler is
							// subscribed. With none, the loaded flag is still set but the root
							// stays inactive.
							m_sceneRoot.SetActive( true );
							onAssetInitialized( this, m_sceneRoot );
						}
					} else {
						m_assetState = AssetState.LoadEtcPrefab;
					}
				}
				else if ( m_loadingAssetType == LoadingAssetType.EtcPrefab ) {
					// 子アセット読み込み完了
					if ( result >= m_etcPrefabNameList.Length - 1 ) {
						m_assetState		= AssetState.Idle;
						m_isAssetLoaded		= true;
						m_loadingAssetType	= LoadingAssetType.None;

						if ( onAssetInitialized != null ) {
							m_sceneRoot.SetActive( true );
							onAssetInitialized( this, m_sceneRoot );
						}
					}
				}
				else {
				}
			}
		}
		
		public GameObject GetPanelSetObject( string name )
		{
			GameObject	panelSetObject = null;
			
			// An unknown name returns null.
			if ( m_nameToPanelSetObjectTbl.ContainsKey(name) ) {
				panelSetObject = m_nameToPanelSetObjectTbl[name];
			} else {
			}
			
			return panelSetObject;
		}

		public GameObject GetPrefabObject( string name )
		{
			if ( m_assetManager != null ) {
				return m_assetManager.GetPrefabFromName( name );
			}
			return null;
		}
		
		private void setupPanelSetObjectTbl( GameObject sceneRoot )
		{
			if ( sceneRoot == null ) {
				return;
			}
			
			// Only direct children whose names begin with "Panel_Set" are indexed. A repeated name
			// keeps the last child, and entries from an earlier call are never removed.
			foreach ( Transform transform in sceneRoot.transform ) {
				if ( transform.name.IndexOf(PANEL_SET_NAME_PREFIX) == 0 ) {
					m_nameToPanelSetObjectTbl[transform.name] = transform.gameObject;
				}
			}
		}
		
		public void InitializeSceneRoot( GameObject sceneRoot )
		{
			// The load path also calls this after instantiating the prefab, so any root passed
			// here is indexed the same way.
			m_sceneRoot = sceneRoot;
			
			setupPanelSetObjectTbl( sceneRoot );
		}
		
		// push help
		protected void PushHelp(Zentenix.Define.UnifiedUrl.Id sceneId)
		{
			// Does nothing when no TopBarSceneWorker is found; PopHelp behaves the same way.
			var top_bar	= SceneManager.FindWorker<TopBarSceneWorker>();
			if ( top_bar != null ) {
				top_bar.HelpButton.Push( sceneId );
			}
		}

		// pop help
		protected void PopHelp()
		{
			var top_bar	= SceneManager.FindWorker<TopBarSceneWorker>();
			if ( top_bar != null ) {
				top_bar.HelpButton.Pop();
			}
		}
	}
}
