/*
 * Manages the open-source license scene. The constructor asks the base to load the license root
 * prefab from Resources with no extra prefabs, and onAssetInitialized calls InitializeUI once the
 * prefab is loaded. InitializeUI creates and opens the LicenseWindow and raises the top bar depth.
 * When the window closes, OnClose removes the scene from the UI system, restores the depth and
 * raises closeHandler with the window's sender and args. Dispose destroys the scene root before
 * the base disposal.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// オープンソースライセンス画面を制御するSceneManager
    /// </summary>
    public class LicenseSceneManager : AppUIScene
    {
        public const string prefabName = "ui_root_license";
        public event AppUIEventHandler closeHandler;
        LicenseWindow licenseWindow;

        //コンストラクタ(ui_root_license用)
        public LicenseSceneManager(GameObject parentObject)
            : base(parentObject, AssetLoader.Type.Common, AssetLoader.LoaderMode.Resources, prefabName, null)
        {
            onAssetInitialized += OnAssetInitialized;
        }

        static public LicenseSceneManager CreateSceneManager(GameObject parentObject)
        {
            return new LicenseSceneManager(parentObject);
        }

        void OnAssetInitialized(object sender, object args)
        {
            // A null prefab skips InitializeUI, so no window is created and OnClose never runs.
            GameObject prefab = (GameObject)args;
            if (prefab != null)
            {
                InitializeUI();
            }
        }

        public override void Dispose()
        {
            Object.Destroy(SceneRoot);
            base.Dispose();
        }

        /// <summary>
        /// UIの初期化.
        /// </summary>
        public void InitializeUI()
        {

            //各ウィンドウイベント登録
            GameObject panelSetObj = null;
            // Without this panel set no window exists, and the top bar depth is never changed.
            if ((panelSetObj = GetPanelSetObject("Panel_Set_OpenSourceLicense")) != null)
            {
                licenseWindow = new LicenseWindow(this, panelSetObj);
                licenseWindow.onClose += OnClose;
                licenseWindow.Open();
                WindowManager.ChangeTopBarDepth(1000, false);
            }
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// クローズイベント
        /// </summary>
        private void OnClose(object sender, object args)
        {
            AppUISystem uiSys = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            if (uiSys != null)
            {
                uiSys.RemoveUIScene(this);
            }

            // This pairs with the ChangeTopBarDepth call in InitializeUI.
            WindowManager.UndoTopBarDepth();

            if (closeHandler != null)
            {
                closeHandler(sender, args);
            }
        }
    }
}
