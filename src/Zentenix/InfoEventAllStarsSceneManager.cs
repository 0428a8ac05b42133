/*
 * Wraps one UI scene that shows the all-stars event info screen, loading a root prefab plus a
 * fixed list of item prefabs through the base scene. Once the base class reports its assets,
 * InitializeUI hides the scene camera, builds the top window on the info panel and loads the mini
 * card prefab asynchronously, raising onInitialized only after that load returns. Start then opens
 * the top window. When that window closes, the scene removes itself from the UI system and raises
 * onClosed.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class InfoEventAllStarsSceneManager : AppUIScene
	{
		/// <summary>
		/// Root prefab passed as the scene prefab name; the constants below are the extra item
		/// prefabs requested alongside it.
		/// </summary>
		public const string m_uiRootInfoEventAllStarsPrefabName = "ui_root_infoeventallstars";

		// UI
		public const string m_uiLabel_Listitem_ExplanatoryText = "label_listitem_explanatorytext";
		public const string m_uiButtonHowtoplay = "buttonhowtoplay";
		public const string m_uiListitem_Rank = "listitem_rank";
		public const string m_uiListitem_Set_Manager = "listitem_set_manager";
		public const string m_uiListitem_Set_Omake = "listitem_set_omake";
		public const string m_uiListitem_Set_Player = "listitem_set_player";
		public const string m_uiListitem_Title = "listitem_title";
		public const string m_uiListitem_Title_Small = "listitem_title_small";
		public const string m_uiListitem_Title_EventStart = "listitem_title_eventstart";
		public const string m_uiListitem_Table_GP = "listitem_table_gp";
		public const string m_uiListitem_Table_GP_Title = "listitem_table_gp_title";
		public const string m_uiListitem_Table_Reward_Marathon = "listitem_table_reward_marathon";
		public const string m_uiListitem_Table_Reward_Marathon_PickupTitle = "listitem_table_reward_marathon_pickuptitle";
		public const string m_uiListitem_Table_Reward_Marathon_RewardListTitle = "listitem_table_reward_marathon_rewardlisttitle";
		public const string m_uiListitem_Table_Reward_Marathon_Title = "listitem_table_reward_marathon_title";
		public const string m_uiListitem_Table_Reward_Rank = "listitem_table_reward_rank";
		public const string m_uiListitem_Table_Reward_Rank_Title = "listitem_table_reward_rank_title";
		public const string m_uiListitem_Blank_24 = "listitem_blank_24";
		public const string m_uiListitem_Blank_60 = "listitem_blank_60";
		public const string m_uiListitem_EventLimit = "listitem_EventLimit";

		private InfoEventAllStarsTopWindow m_topWindow;
		/// <summary>
		/// Tab to show first; CreateSceneManager sets it and InitializeUI reads it when it builds
		/// the top window.
		/// </summary>
		private InfoEventAllStarsTopWindow.ActiveInfoTab m_ActiveInfo;
		/// <summary>
		/// Stays null until the asynchronous mini card load completes, just before onInitialized
		/// fires.
		/// </summary>
		public GameObject m_miniCardPrefab;

		public enum WindowType
		{
			Top,
		}

		public InfoEventAllStarsSceneManager(GameObject go) : base(go) { }

		public InfoEventAllStarsSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
		: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			// Initialization is driven by the base class raising onAssetInitialized; this handler
			// only reacts to it.
			onAssetInitialized += new AppUIEventHandler(OnAssetInitialized);
		}

		public event AppUIEventHandler onInitialized;
		public event AppUIEventHandler onClosed;

		public InfoEventAllStarsTopWindow getGvgInfoWindow
		{
			// Null until InitializeUI finds the info panel.
			get { return m_topWindow; }
		}

		public static InfoEventAllStarsSceneManager CreateSceneManager(GameObject parentObject, InfoEventAllStarsTopWindow.ActiveInfoTab activeTab)
		{
			string[] createUiNameList = new string[] {
				m_uiLabel_Listitem_ExplanatoryText,
				m_uiButtonHowtoplay,
				m_uiListitem_Rank,
				m_uiListitem_Set_Manager,
				m_uiListitem_Set_Omake,
				m_uiListitem_Set_Player,
				m_uiListitem_Title,
				m_uiListitem_Title_EventStart,
				m_uiListitem_Title_Small,
				m_uiListitem_Table_GP,
				m_uiListitem_Table_GP_Title,
				m_uiListitem_Table_Reward_Marathon,
				m_uiListitem_Table_Reward_Marathon_PickupTitle,
				m_uiListitem_Table_Reward_Marathon_RewardListTitle,
				m_uiListitem_Table_Reward_Marathon_Title,
				m_uiListitem_Table_Reward_Rank,
				m_uiListitem_Table_Reward_Rank_Title,
				m_uiListitem_Blank_24,
				m_uiListitem_Blank_60,
				m_uiListitem_EventLimit,
			};

			// The object initializer sets the tab after the constructor has run and subscribed the
			// asset handler.
			return new InfoEventAllStarsSceneManager(parentObject, AssetLoader.Type.InfoEventAllStars, m_uiRootInfoEventAllStarsPrefabName, createUiNameList) { m_ActiveInfo = activeTab };
		}

		private void OnAssetInitialized(object sender, object args)
		{
			GameObject go = (GameObject)args;

			// A null root skips InitializeUI, so onInitialized is never raised and m_topWindow
			// stays null.
			if (go != null) {
				InitializeUI();
			}
		}

		public override void Dispose()
		{
			// Destroys the scene's root object before the base class releases its own state.
			UnityEngine.GameObject.Destroy(SceneRoot);
			base.Dispose();
		}

		/// <summary>
		/// シーン単位のUI
		/// </summary>
		public void InitializeUI( )
		{
			GameObject go;

			go = SceneRoot.FindChildPath("Camera");
			if( go != null ) {
				go.SetActive(false);
			}

			go = GetPanelSetObject("Panel_Set_InfoEventAllStars");

			if (go != null) {
				m_topWindow = new InfoEventAllStarsTopWindow(this, go, m_ActiveInfo);
				// Closing the top window is the only path here that leads to OnCloseTop and so to
				// onClosed.
				m_topWindow.onClose += new AppUIEventHandler(OnCloseTop);
			}

			MiniCardUtility.LoadAsync((miniCardPrefab) => {
				m_miniCardPrefab = miniCardPrefab;
				NGUITools.SetLayer(m_miniCardPrefab, LayerMask.NameToLayer("NGUI : UITop"));
				// Raised only after the prefab has been stored and moved to the NGUI top layer, so
				// listeners can use m_miniCardPrefab at once.
				onInitialized(this, null);
			});
		}

		public void Start( object args )
		{
			// Needs InitializeUI to have created m_topWindow; if it has not run or the panel was
			// not found, this dereferences null.
			m_topWindow.Open( args );
		}

		public override void Update(float elapsedTime)
		{
			base.Update( elapsedTime );
		}

		/// <summary>
		/// インフォイベントオールスター情報画面のクローズ通知.
		/// </summary>
		private void OnCloseTop(object sender, object args)
		{
			AppUISystem appUISystem = ApplicationCore.Instance.GetAppUISystem();
			// The scene is removed from the UI system before onClosed listeners run, and the close
			// arguments are passed on unchanged.
			if (appUISystem != null) {
				appUISystem.RemoveUIScene( this );
			}

			if( onClosed != null ) {
				onClosed(this, args);
			}
		}
	}
}
