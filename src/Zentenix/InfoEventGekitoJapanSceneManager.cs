/*
 * Builds and runs a UI scene for an info event. A static factory passes the root prefab name and a
 * list of extra list-item prefabs to the base scene, and stores the tab to show first. When the
 * base reports its assets are initialized with a non-null object, InitializeUI hides the scene
 * camera, wraps a named panel in a top window and loads a mini card prefab asynchronously.
 * onInitialized fires only after that load completes, and Start opens the top window. Closing the
 * top window removes the scene from the app UI system and then raises onClosed.
 */
using UnityEngine;

namespace Zentenix
{
	public class InfoEventGekitoJapanSceneManager : AppUIScene
	{
		public enum WindowType
		{
			Top = 0,
		}
	
		// Gui root prefab name :
	
		public const string m_uiRootInfoEventGekitoJapanPrefabName	= "ui_root_infoeventgekitojapan";
	
		// 遊び方
		public const string m_uiLabel_Listitem_ExplanatoryText	= "label_listitem_explanatorytext";
		public const string m_uiButtonHowtoplay					= "buttonhowtoplay";
	
		// 登録端末台数ランキング
		public const string m_uiListitem_Rank		= "listitem_rank";
	
	
		// 開催期間
		public const string m_uiListitem_EventLimit		= "listitem_EventLimit";
	
	
		//パネル配置
		public const string m_uiListitem_Set_Manager		= "listitem_set_manager";
		public const string m_uiListitem_Set_Omake			= "listitem_set_omake";
		public const string m_uiListitem_Set_Player			= "listitem_set_player";
		public const string m_uiListitem_Set_PageButton		= "listitem_set_pagebutton";
	
		// 限界突破キャンペーンタイトル OMAKE・MANAGERのアイテム
		public const string m_uiListitem_Title			= "listitem_title";
		public const string m_uiListitem_Title_mid		= "listitem_title_mid";
		public const string m_uiListitem_Title_small	= "listitem_title_small";
	
		// 限界突破キャンペーン list
		public const string m_uiListitem_Table_BP		= "listitem_table_bp";
		public const string m_uiListitem_Table_BP_Title	= "listitem_table_bp_title";
	
		public const string m_uiListitem_Table_Reward_Marathon		= "listitem_table_reward_marathon";
		public const string m_uiListitem_Table_Reward_Marathon_PickupTitle	= "listitem_table_reward_marathon_pickuptitle";
		public const string m_uiListitem_Table_Reward_Marathon_RewardListTitle	= "listitem_table_reward_marathon_rewardlisttitle";
		public const string m_uiListitem_Table_Reward_Marathon_Title	= "listitem_table_reward_marathon_title";
		
		//ランキング報酬
		public const string m_uiListitem_Table_Reward_Rank		= "listitem_table_reward_rank";
		public const string m_uiListitem_Table_Reward_Rank_Title	= "listitem_table_reward_rank_title";

		// 隙間アイテム
		public const string m_uiListitem_Blank_24		= "listitem_blank_24";
		public const string m_uiListitem_Blank_60		= "listitem_blank_60";

		/// <summary>
		/// Raised from the mini card load callback, after the top window has been built and the
		/// card prefab stored.
		/// </summary>
		public event AppUIEventHandler onInitialized = null;
		/// <summary>
		/// Raised only after this scene has already been removed from the app UI system.
		/// </summary>
		public event AppUIEventHandler onClosed      = null;

		/// <summary>
		/// This constructor does not subscribe OnAssetInitialized, so InitializeUI is not run
		/// automatically for scenes built this way.
		/// </summary>
		public InfoEventGekitoJapanSceneManager( GameObject go ) : base( go ) {}

		public InfoEventGekitoJapanSceneManager(	GameObject		parentObject,
												 AssetLoader.Type	assetType,	
												 string				scenePrefabName,
												 string[]			etcPrefabNameList )
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			// This subscription is what makes InitializeUI run once the base has loaded the scene
			// assets.
			this.onAssetInitialized += OnAssetInitialized;
		}
		
		// -------------------------------------------------- //
		// public methods

		public static InfoEventGekitoJapanSceneManager CreateSceneManager(GameObject parentObject, InfoEventGekitoJapanTopWindow.ActiveInfoTab activeTab)
		{
			//表示に必要なパーツをここに登録する。
			string[] etcPrefabNameList =
			{	m_uiLabel_Listitem_ExplanatoryText,
				m_uiButtonHowtoplay,
				m_uiListitem_Rank,
				m_uiListitem_EventLimit,
				m_uiListitem_Set_Manager,
				m_uiListitem_Set_Omake,
				m_uiListitem_Set_Player,
				m_uiListitem_Set_PageButton,
				m_uiListitem_Title,
				m_uiListitem_Title_mid,
				m_uiListitem_Title_small,
				m_uiListitem_Table_BP,
				m_uiListitem_Table_BP_Title,
				m_uiListitem_Table_Reward_Marathon,
				m_uiListitem_Table_Reward_Marathon_PickupTitle,
				m_uiListitem_Table_Reward_Marathon_RewardListTitle,
				m_uiListitem_Table_Reward_Marathon_Title,
				m_uiListitem_Table_Reward_Rank,
				m_uiListitem_Table_Reward_Rank_Title,
				m_uiListitem_Blank_24,
				m_uiListitem_Blank_60
			};

			// Every prefab name in etcPrefabNameList is loaded through the InfoEventGekitoJapan
			// asset loader type along with the root prefab.
			InfoEventGekitoJapanSceneManager sceneManager = new InfoEventGekitoJapanSceneManager(
				parentObject,
				AssetLoader.Type.InfoEventGekitoJapan,
				m_uiRootInfoEventGekitoJapanPrefabName,
				etcPrefabNameList
				);
			// InitializeUI reads this field when it creates the top window, so it has to be set
			// before the asset-initialized event runs InitializeUI.
			sceneManager.m_ActiveInfo = activeTab;
			return sceneManager;
		}

		private void OnAssetInitialized(object sender, object args)
		{
			// A plain cast, so args must be a GameObject or null; any other type throws
			// InvalidCastException.
			GameObject go = (GameObject)args;
			if(go != null)
			{
				InitializeUI();
			}
		}
		//------------------------------------------------------------------------//

		public override void Dispose()
		{
			UnityEngine.Object.Destroy( SceneRoot );	//<- note : onAssetDestoryed を使うと遅いので
			base.Dispose();
		}
		//------------------------------------------------------------------------//
		private InfoEventGekitoJapanTopWindow	m_topWindow = null;
		private InfoEventGekitoJapanTopWindow.ActiveInfoTab	m_ActiveInfo;
		public GameObject m_miniCardPrefab = null;
		//------------------------------------------------------------------------//
		public void InitializeUI()
		{
			//カメラを消します
			GameObject cameraOb = UnityExtention.FindChildPath( SceneRoot, "Camera" );
			// If the scene has no child at the path Camera, the step is skipped and initialization
			// goes on.
			if( cameraOb != null )
			{
				cameraOb.SetActive( false );
			}

			GameObject ob;
			
			// ---------------------------------------------------- //
			// top

			ob = GetPanelSetObject( "Panel_Set_InfoEventGekitoJapan" );
			// If this panel is missing, m_topWindow stays null and no close handler is attached,
			// so Start has no window to open.
			if( ob != null )
			{
				m_topWindow = new InfoEventGekitoJapanTopWindow( this, ob, m_ActiveInfo);
				m_topWindow.onClose += OnCloseTop;
			}
			
			MiniCardUtility.LoadAsync(
				(GameObject g) => 
				{
					m_miniCardPrefab = g;
					// NGUITools.SetLayer applies the layer to the prefab and all its children.
					NGUITools.SetLayer(m_miniCardPrefab, LayerMask.NameToLayer("NGUI : UITop"));
					onInitialized(this, null);
				}
			);
		}
		
		public void Start( object args )
		{
			// Needs InitializeUI to have created the top window; args is handed to Open as is.
			m_topWindow.Open(args);
		}
		//------------------------------------------------------------------------//
		
		public override void Update( float elapsedTime )
		{
			// Adds no behaviour of its own beyond the base update.
			base.Update( elapsedTime );
		}
		
		//------------------------------------------------------------------------//
		private void OnCloseTop( object sender, object args )
		{
			// The UI system is looked up at close time through the application core singleton.
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
		
			if( appUISystem != null )
			{
				// Removal happens before onClosed is raised, so close handlers run against a scene
				// that is no longer registered.
				appUISystem.RemoveUIScene( this );
			}

			if( onClosed != null )
			{
				onClosed( this, args );
			}
		}
		
	}
}
