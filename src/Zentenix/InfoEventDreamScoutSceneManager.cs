/*
 * Builds and runs a Unity info screen for the Dream Scout event. CreateSceneManager lists the
 * prefabs to load and records which tab to show first. When the base scene reports its assets are
 * ready, InitializeUI hides the scene camera, wraps the info panel in a top window and loads the
 * mini card prefab. Only then does onInitialized fire, after which Start may open the window.
 * Closing the window removes the scene from the app UI system and raises onClosed.
 */
using UnityEngine;

namespace Zentenix
{
	public class InfoEventDreamScoutSceneManager : AppUIScene
	{
		public const string m_uiRootInfoEventDreamScoutPrefabName = "ui_root_infoeventdreamscout";
		public const string m_uiLabel_Listitem_ExplanatoryText = "label_listitem_explanatorytext";
		public const string m_uiListitem_EventLimit = "listitem_eventlimit";
		public const string m_uiListitem_Set_12TeamButton = "listitem_set_12teambutton";
		public const string m_uiListitem_Set_Manager = "listitem_set_manager";
		public const string m_uiListitem_Set_Omake = "listitem_set_omake";
		public const string m_uiListitem_Set_Player = "listitem_set_player";
		public const string m_uiListitem_Title = "listitem_title";
		public const string m_uiListitem_Title_mid = "listitem_title_mid";
		public const string m_uiListitem_Title_small = "listitem_title_small";
		public const string m_uiListitem_Table_Reward_HLWin_Title = "listitem_table_reward_hlwin_title";
		public const string m_uiListitem_Table_Reward_HLWin = "listitem_table_reward_hlwin";
		public const string m_uiListitem_Table_Reward_Rank_Title = "listitem_table_reward_rank_title";
		public const string m_uiListitem_Table_Reward_Rank = "listitem_table_reward_rank";
		public const string m_uiListitem_Table_Reward_TotalWin_Title = "listitem_table_reward_totalwin_title";
		public const string m_uiListitem_Table_Reward_TotalWin = "listitem_table_reward_totalwin";
		public const string m_uiListitem_TotalWin = "listitem_totalwin";
		public const string m_uiListitem_Rank = "listitem_rank";
		public const string m_uiListitem_Table_AP_Title = "listitem_table_ap_title";
		public const string m_uiListitem_Table_AP = "listitem_table_ap";
		public const string m_uiListitem_Set_PageButton = "listitem_set_pagebutton";
		public const string m_uiListitem_Blank_24 = "listitem_blank_24";
		public const string m_uiListitem_Blank_60 = "listitem_blank_60";
		public const string m_buttonHowtoplay = "buttonhowtoplay";
		public GameObject m_miniCardPrefab = null;
		private InfoEventDreamScoutTopWindow m_topWindow = null;
		private InfoEventDreamScoutTopWindow.ActiveInfoTab m_activeInfoTab;
		/// <summary>
		/// This constructor does not subscribe OnAssetInitialized, so a manager built with it never
		/// runs InitializeUI and never raises onInitialized.
		/// </summary>
		public InfoEventDreamScoutSceneManager(GameObject go) : base(go)
		{ }

		public InfoEventDreamScoutSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			onAssetInitialized += OnAssetInitialized;
		}

		public event AppUIEventHandler onInitialized = null;
		public event AppUIEventHandler onClosed = null;
		public static InfoEventDreamScoutSceneManager CreateSceneManager(GameObject parentObject,InfoEventDreamScoutTopWindow.ActiveInfoTab activeTab)
		{
			// The root prefab name appears here as well as being passed as the scene prefab, so it
			// is requested in both roles.
			string[] requestSetNames =
			{
				 m_uiRootInfoEventDreamScoutPrefabName
				,m_uiListitem_EventLimit
				,m_uiLabel_Listitem_ExplanatoryText
				,m_uiListitem_Set_12TeamButton
				,m_uiListitem_Set_Manager
				,m_uiListitem_Set_Omake
				,m_uiListitem_Set_Player
				,m_uiListitem_Title
				,m_uiListitem_Title_mid
				,m_uiListitem_Title_small
				,m_uiListitem_Table_Reward_HLWin_Title
				,m_uiListitem_Table_Reward_HLWin
				,m_uiListitem_Table_Reward_Rank_Title
				,m_uiListitem_Table_Reward_Rank
				,m_uiListitem_Table_Reward_TotalWin_Title
				,m_uiListitem_Table_Reward_TotalWin
				,m_uiListitem_TotalWin
				,m_uiListitem_Rank
				,m_uiListitem_Table_AP_Title
				,m_uiListitem_Table_AP
				,m_uiListitem_Set_PageButton
				,m_uiListitem_Blank_24
				,m_uiListitem_Blank_60
				,m_buttonHowtoplay
			};
			var result = new InfoEventDreamScoutSceneManager(
				parentObject
				, AssetLoader.Type.InfoEventDreamScout
				, m_uiRootInfoEventDreamScoutPrefabName
				, requestSetNames);
			// The tab is set after construction, but InitializeUI reads it when the asset event
			// fires, so it only takes effect if that event comes later than this line.
			result.m_activeInfoTab = activeTab;
			return result;
		}
		/// <summary>
		/// m_topWindow is assigned only in InitializeUI and only if the panel is found, so call
		/// Start after onInitialized has fired.
		/// </summary>
		public void Start(object args)
		{
			m_topWindow.Open(args);
		}

		public override void Dispose()
		{
			// The scene root object is destroyed before the base class releases its own resources.
			UnityEngine.GameObject.Destroy(SceneRoot);
			base.Dispose();
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}
		private void InitializeUI()
		{
			// The scene's own camera is turned off; a missing Camera child is simply skipped.
			UnityEngine.GameObject cameraObject = SceneRoot.FindChildPath("Camera");
			if (cameraObject != null)
			{
				cameraObject.SetActive(false);
			}

			UnityEngine.GameObject topWindowRootObject = GetPanelSetObject("Panel_Set_InfoEventDreamScout");
			if (topWindowRootObject != null)
			{
				m_topWindow = new InfoEventDreamScoutTopWindow(this, topWindowRootObject,m_activeInfoTab);
				m_topWindow.onClose += OnCloseTop;
			}

			// onInitialized is raised inside this callback, so subscribers always see
			// m_miniCardPrefab loaded and already on the UITop layer.
			MiniCardUtility.LoadAsync((g) => {
				m_miniCardPrefab = g;
				NGUITools.SetLayer(m_miniCardPrefab, LayerMask.NameToLayer("NGUI : UITop"));
				onInitialized(this, null);
			});
		}

		void OnAssetInitialized(object sender, object args)
		{
			// A non-GameObject argument makes this cast throw. A null root skips InitializeUI, so
			// onInitialized is never raised.
			UnityEngine.GameObject rootObject = (UnityEngine.GameObject)args;
			if (rootObject != null)
			{
				InitializeUI();
			}
		}
		
		private void OnCloseTop(object sender, object args)
		{
			// The scene is removed from the UI system first, and onClosed runs even if no UI
			// system is available.
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (appUISystem != null)
			{
				appUISystem.RemoveUIScene(this);
			}

			if (onClosed != null)
			{
				onClosed(this, args);
			}
		}
	}
}
