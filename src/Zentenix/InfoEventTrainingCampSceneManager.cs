/*
 * Builds and runs a UI scene for an info screen. The factory lists the root prefab and the
 * list-item prefabs to load. The base class loads them and raises asset initialization, which
 * hides the scene's own camera, builds the top window on a named panel set and raises
 * onInitialized. Start uses the top window, so it can only work after that step has created it.
 * When the top window closes, the scene removes itself from the app UI system and then raises
 * onClosed.
 */
namespace Zentenix
{
	using System;
	using UnityEngine;

	public class InfoEventTrainingCampSceneManager : AppUIScene
	{
		/// <summary>
		/// CreateSceneManager spells these names as literals instead of using these constants, so a
		/// changed name must be changed in both places.
		/// </summary>
		public const string m_uiRootInfoEventTrainingCampPrefabName = "ui_root_infoeventtrainingcamp";

		public const string m_uiListitem_Title = "listitem_title";

		public const string m_buttonHowtoplay = "buttonhowtoplay";

		public const string m_uiLabel_Listitem_ExplanatoryText = "label_listitem_explanatorytext";

		public const string m_uiListitem_TicketGrant = "listitem_ticketgrant";

		public const string m_uiListitem_Table_Reward_Marathon_RewardListTitle = "listitem_table_reward_marathon_rewardlisttitle";

		public const string m_uiListitem_Table_Reward_Achieved_PickupTitle = "listitem_table_reward_achieved_pickuptitle";

		public const string m_uiListitem_Table_Reward_Achieved_Title = "listitem_table_reward_achieved_title";

		public const string m_uiListitem_Table_Reward_Achieved = "listitem_table_reward_achieved";

		public const string m_uiListitem_Set_PageButton = "listitem_set_pagebutton";

		public const string m_uiListitem_Blank_60 = "listitem_blank_60";

		public const string m_uiListitem_Blank_24 = "listitem_blank_24";

		public GameObject m_miniCardPrefab;

		private InfoEventTrainingCampTopWindow m_topWindow;

		private InfoEventTrainingCampTopWindow.ActiveInfoTab m_activeInfoTab;

		public InfoEventTrainingCampSceneManager(GameObject go)
			: base(go)
		{
		}
		/// <summary>
		/// Only this constructor subscribes to asset initialization, so only scenes built through
		/// it ever create a top window.
		/// </summary>
		public InfoEventTrainingCampSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			base.onAssetInitialized += OnAssetInitialized;
		}

		public event AppUIEventHandler onInitialized;

		public event AppUIEventHandler onClosed;

		public static InfoEventTrainingCampSceneManager CreateSceneManager(GameObject parentObject, InfoEventTrainingCampTopWindow.ActiveInfoTab activeTab)
		{
			string[] etcPrefabNameList = new string[]
			{
				"ui_root_infoeventtrainingcamp",
				"listitem_title",
				"buttonhowtoplay",
				"label_listitem_explanatorytext",
				"listitem_ticketgrant",
				"listitem_table_reward_marathon_rewardlisttitle",
				"listitem_table_reward_achieved_pickuptitle",
				"listitem_table_reward_achieved_title",
				"listitem_table_reward_achieved",
				"listitem_set_pagebutton",
				"listitem_blank_60",
				"listitem_blank_24"
			};
			// The object initializer stores the tab after the base constructor runs; InitializeUI
			// later passes it to the top window.
			return new InfoEventTrainingCampSceneManager(parentObject, AssetLoader.Type.InfoEventTrainingCamp, "ui_root_infoeventtrainingcamp", etcPrefabNameList)
			{
				m_activeInfoTab = activeTab
			};
		}

		public void Start(object args)
		{
			m_topWindow.Open(args);
		}

		public override void Dispose()
		{
			UnityEngine.Object.Destroy(base.SceneRoot);
			base.Dispose();
		}

		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		private void InitializeUI()
		{
			GameObject gameObject = UnityExtention.FindChildPath(base.SceneRoot, "Camera");
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
			// If the panel set is missing, m_topWindow stays null, so a later Start call throws,
			// yet onInitialized is still raised.
			GameObject panelSetObject = base.GetPanelSetObject("Panel_Set_InfoEventTrainingCamp");
			if (panelSetObject != null)
			{
				m_topWindow = new InfoEventTrainingCampTopWindow(this, panelSetObject, m_activeInfoTab);
				m_topWindow.onClose += OnCloseTop;
			}
			if (this.onInitialized != null)
			{
				this.onInitialized.Invoke(this, null);
			}
		}

		private void OnAssetInitialized(object sender, object args)
		{
			// The cast throws InvalidCastException if args is anything other than a GameObject or
			// null; null skips UI setup.
			GameObject gameObject = (GameObject)args;
			if (gameObject != null)
			{
				InitializeUI();
			}
		}

		private void OnCloseTop(object sender, object args)
		{
			// The scene is unregistered before onClosed fires, so handlers see it already removed.
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (appUISystem != null)
			{
				appUISystem.RemoveUIScene(this);
			}
			if (this.onClosed != null)
			{
				this.onClosed(this, args);
			}
		}
	} 
}
