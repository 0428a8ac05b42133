/*
 * Manages the item inventory scene. CreateSceneManager builds it from the inventory root prefab
 * plus the list-item prefab, and the base raises onAssetInitialized once they are loaded. When the
 * loaded prefab is non-null, InitializeUI hides the top banner, then creates and opens the
 * ItemInventoryWindow. It also raises the top bar depth and pushes the inventory FAQ help entry.
 * Closing the window undoes these steps: it removes the scene from the UI system, pops the help
 * entry, restores the top bar depth, shows the banner again and raises closeHandler.
 */
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// アイテムインベントリ画面の管理
    /// </summary>
    public class ItemInventorySceneManager : AppUIScene
    {
        public event AppUIEventHandler closeHandler;
        public const string itemInventoryPrefabName = "ui_root_iteminventory";
        /// <summary>
        /// This name must match the one ItemInventoryWindow passes to GetPrefabObject, because this
        /// list decides which extra prefab the base loads with the root.
        /// </summary>
        public const string itemInventoryListItemPrefabName = "iteminventorylistitem";

        ItemInventoryWindow itemInventoryWindow;

        //コンストラクタ
        public ItemInventorySceneManager(GameObject go)
            : base(go)
        {

        }

        //コンストラクタ(ui_root_iteminventory用)
        public ItemInventorySceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList)
            : base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
        {
            onAssetInitialized += OnAssetInitialized;
        }

        static public ItemInventorySceneManager CreateSceneManager(GameObject parentObject)
        {
            return new ItemInventorySceneManager(parentObject, AssetLoader.Type.ItemInventory, itemInventoryPrefabName, new string[] { itemInventoryListItemPrefabName });
        }

        void OnAssetInitialized(object sender, object args)
        {
            // args carries the loaded prefab. A null value skips InitializeUI, so no window is
            // created and OnClose never runs.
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
            if (MonoBehaviourSingleton<CueManager>.IsExist) {
                // The banner hide is posted only when CueManager exists, and OnClose posts the
                // matching show under the same check.
                MonoBehaviourSingleton<CueManager>.Instance.Post (new TopBarCue (Cue.Category.UI, TopBarCue.Id.BannerHide), null);
            }
            GameObject panelSetObj = null;

            if ((panelSetObj = GetPanelSetObject("Panel_Set_ItemInventory")) != null)
            {

                itemInventoryWindow = new ItemInventoryWindow(this, panelSetObj);
                itemInventoryWindow.onClose += OnClose;


                itemInventoryWindow.Open();
                WindowManager.ChangeTopBarDepth(1000, false);




                // This pairs with PopHelp in OnClose, so each open and close of the window leaves
                // the help stack as it was.
                PushHelp(UnifiedUrl.Id.Faq_Inventory);


            }
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        /// <param name="elapsedTime">Elapsed time.</param>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// クローズイベント
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnClose(object sender, object args)
        {
            AppUISystem uiSys = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            if (uiSys != null)
            {
                // The scene is removed before closeHandler runs, so listeners see it already
                // detached.
                uiSys.RemoveUIScene(this);
            }

            PopHelp();

            WindowManager.UndoTopBarDepth();
            if (MonoBehaviourSingleton<CueManager>.IsExist) {
                MonoBehaviourSingleton<CueManager>.Instance.Post (new TopBarCue (Cue.Category.UI, TopBarCue.Id.BannerShow), null);
            }

            if (closeHandler != null)
			{
                // The window's own sender and args are forwarded, so listeners receive the window
                // rather than this manager as sender.
                closeHandler(sender, args);
			}
        }
    }
}
