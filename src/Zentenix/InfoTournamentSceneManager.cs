/*
 * Builds and runs the tournament-info UI scene: a static factory names the root prefab and the
 * other prefabs to load, and the base scene class loads them. When loading ends, the asset-loaded
 * handler hides the scene camera, wraps the panel set in a top window and loads a mini-card prefab
 * asynchronously, raising onInitialized only once that prefab arrives. Start opens the top window,
 * which exists only after asset loading. Closing the top window removes this scene from the UI
 * system and then raises onClosed, while Dispose destroys the scene root before base cleanup.
 */
using System;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 大会情報画面のシーン管理.
    /// PopupとPanel以外のゲームオブジェクトの解放はSceneManagerで行う.
    /// </summary>
    public class InfoTournamentSceneManager : AppUIScene
    {
        public const string m_uiRootInfoTournamentPrefabName = "ui_root_infotournament";
        /// <summary>
        /// Each of these names is passed to the loader by CreateSceneManager, so a new prefab name
        /// must also be added to that array.
        /// </summary>
        public const string m_uiListitem_Title = "listitem_title";
        public const string m_uiListitem_Title_small = "listitem_title_small";
        public const string m_uiListitem_Set_Player = "listitem_set_player";
        public const string m_uiListitem_Set_Manager = "listitem_set_manager";
        public const string m_uiListitem_Set_Omake = "listitem_set_omake";
        public const string m_uiListitem_Table_Reward_Title = "listitem_table_reward_title";
        public const string m_uiListitem_Table_Reward_S = "listitem_table_reward_s";
        public const string m_uiListitem_Table_Reward_M = "listitem_table_reward_m";
        public const string m_uiListitem_Table_Reward_L = "listitem_table_reward_l";
        public const string m_uiListitem_Table_Conditions_Title = "listitem_table_conditions_title";
        public const string m_uiListitem_Table_Conditions = "listitem_table_conditions";
        public const string m_uiListitem_Table_NumPlayer_Title = "listitem_table_numplayer_title";
        public const string m_uiListitem_Table_NumPlayer = "listitem_table_numplayer";
        public const string m_uiListitem_Blank_24 = "listitem_blank_24";
        public const string m_uiListitem_Blank_60 = "listitem_blank_60";
        public const string m_uiLabel_Listitem_ExplanatoryText = "label_listitem_explanatorytext";

        /// <summary>ミニカード生成用プレハブ</summary>
        public GameObject m_miniCardPrefab;

        /// <summary>トップUI</summary>
        InfoTournamentTopWindow m_topWindow;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public InfoTournamentSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
            : base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
        {
            // Only this constructor subscribes OnAssetInitialized; an instance made with the
            // GameObject-only constructor never runs InitializeUI, so m_topWindow stays null and
            // onInitialized is never raised.
            onAssetInitialized += this.OnAssetInitialized;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public InfoTournamentSceneManager(GameObject go) : base(go)
        {
        }

        /// <summary>
        /// AssetBundle及びPrefab、ミニカード用プレハブのロード完了イベント.
        /// </summary>
        public event AppUIEventHandler onInitialized;

        /// <summary>
        /// 終了イベント.
        /// </summary>
        public event AppUIEventHandler onClosed;

        /// <summary>
        /// SceneManagerを作成する.
        /// </summary>
        public static InfoTournamentSceneManager CreateSceneManager(GameObject parentObject)
        {
            // 読み込み対象のプレハブ一覧.
            string[] etcPrefab = new string[] {
                m_uiRootInfoTournamentPrefabName,
                m_uiListitem_Title,
                m_uiListitem_Title_small,
                m_uiListitem_Set_Player,
                m_uiListitem_Set_Manager,
                m_uiListitem_Set_Omake,
                m_uiListitem_Table_Reward_Title,
                m_uiListitem_Table_Reward_S,
                m_uiListitem_Table_Reward_M,
                m_uiListitem_Table_Reward_L,
                m_uiListitem_Table_Conditions_Title,
                m_uiListitem_Table_Conditions,
                m_uiListitem_Table_NumPlayer_Title,
                m_uiListitem_Table_NumPlayer,
                m_uiListitem_Blank_24,
                m_uiListitem_Blank_60,
                m_uiLabel_Listitem_ExplanatoryText,
            };

            // The root prefab name goes in both as the scene prefab and as the first entry of the
            // etc list.
            InfoTournamentSceneManager manager = new InfoTournamentSceneManager(
                parentObject, AssetLoader.Type.InfoTournament, m_uiRootInfoTournamentPrefabName, etcPrefab);
            return manager;
        }


        /// <summary>
        /// 大会情報トップを開く.
        /// </summary>
        public void Start(object args)
        {
            // m_topWindow is null until InitializeUI finds the panel set, so calling this before
            // assets load, or when that panel is absent, throws a NullReferenceException.
            m_topWindow.Open(args);
        }


        /// <summary>
        /// 破棄する.
        /// </summary>
        public override void Dispose()
        {
            // シーンのルートを破棄.
            UnityEngine.Object.Destroy(SceneRoot);
            // The scene root is destroyed first, then the base class releases the rest.
            base.Dispose();
        }

        /// <summary>
        /// 更新.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            // Adds nothing to the base update; per-frame work lives in the base class.
            base.Update(elapsedTime);
        }

        //-------------------------------------------------
        // init.
        //-------------------------------------------------

        /// <summary>
        /// AssetBundle及びPrefabのロード完了.
        /// </summary>
        void OnAssetInitialized(object sender, object args)
        {
            // The loader hands the scene root in args; a null root skips all UI setup, so
            // onInitialized is never raised.
            GameObject sceneRoot = (GameObject)args;
            if (sceneRoot != null)
            {
                InitializeUI();
            }
        }


        /// <summary>
        /// 子オブジェクトを生成する.
        /// </summary>
        void InitializeUI()
        {
            // カメラ類は非表示に.
            GameObject cameraObject;
            // The lookup is assigned inside the condition, so a missing Camera child is simply
            // ignored.
            if ((cameraObject = SceneRoot.FindChildPath("Camera")) != null) { cameraObject.SetActive(false); }

            // トップ
            GameObject topUI;
            // If the panel set is missing, no top window or close handler is created and Start
            // will fail.
            if ((topUI = GetPanelSetObject("Panel_Set_InfoTournament")) != null)
            {
                m_topWindow = new InfoTournamentTopWindow(this, topUI);
                // Closing the top window routes through OnCloseTop, which tears down this whole
                // scene.
                m_topWindow.onClose += this.OnCloseTop;
            }

            //カードの背景切り抜き生成
            MiniCardUtility.LoadAsync((GameObject g) => {
				// The loaded mini-card prefab is kept for later card creation and moved to the
				// NGUI UITop layer so it draws with this UI.
				m_miniCardPrefab = g;
				NGUITools.SetLayer(m_miniCardPrefab, LayerMask.NameToLayer("NGUI : UITop"));
                // Invoke is called without a null check, so this throws if nobody has subscribed
                // to onInitialized, unlike onClosed below.
                onInitialized.Invoke(this, null);
            });
        }



        /// <summary>
        /// トップを閉じるボタンのイベントハンドラ.
        /// </summary>
        void OnCloseTop(object sender, object args)
        {
            // シーンを破棄する.
            AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            if (appUISystem != null)
            {
                // The scene is removed from the UI system before listeners hear about the close,
                // so handlers of onClosed see it already detached.
                appUISystem.RemoveUIScene(this);
            }

            if (onClosed != null)
            {
                onClosed(this, args);
            }
        }
    }
}
