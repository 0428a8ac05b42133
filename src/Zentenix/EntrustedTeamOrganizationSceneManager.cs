/*
 * Hosts the automatic team organization UI as a scene: it loads the prefab, opens the organization
 * window for the target team, and routes its result through a confirmation window before closing.
 * A result from the organization window fires decideHandler and opens the confirmation. Confirming
 * closes the scene and passes the result to closeHandler, while backing out of the confirmation
 * reopens the organization window. Closing the organization window without a result tears the
 * scene down with a null argument.
 */
using System;
using UnityEngine;
using Zentenix;
using Zentenix.EntrustedTeamOrganizationDefines;
using Zentenix.ProtocolService.Param;

namespace Zentenix{
    public class EntrustedTeamOrganizationSceneManager : AppUIScene
	{
		const string prefabName = "ui_root_automaticorder";

        public event AppUIEventHandler closeHandler;

        public event AppUIEventHandler decideHandler;

        private EntrustedTeamOrganizationWindow entrustedTeamOrganizationWindow;
        private EntrustedTeamOrganizationConfirmWindow entrustedTeamOrganizationConfirmWindow;

        private EntrustedTarget currentTeam;

		public EntrustedTeamOrganizationSceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) 
			: base(parentObject, assetType, scenePrefabName, etcPrefabNameList){
			onAssetInitialized += OnAssetInitialized;
		}

		public static EntrustedTeamOrganizationSceneManager CreateSceneManager(GameObject parentObject, EntrustedTarget team){
            var manager = new EntrustedTeamOrganizationSceneManager(parentObject, AssetLoader.Type.AutomaticOrder, prefabName, null);
            // currentTeam is set after construction and is read by InitializeUI when the loaded
            // asset is reported.
            manager.currentTeam = team;
            return manager;
		}

		void OnAssetInitialized(object sender, object args){
			// args is the loaded root object, and the UI is built only when it is non-null.
			GameObject obj = (GameObject)args;
			if(obj != null){
				InitializeUI();
			}
		}
		public override void Dispose()
		{
            GameObject.Destroy(SceneRoot);
            base.Dispose();
		}

        // UI初期化
        public void InitializeUI()
        {
            GameObject obj;
            if ((obj = UnityExtention.FindChildPath(SceneRoot, "Camera")) != null)
            {
                obj.SetActive(false);
            }

            if ((obj = GetPanelSetObject("Panel_Set_AutomaticOrder")) != null)
            {
                entrustedTeamOrganizationWindow = new EntrustedTeamOrganizationWindow(this, obj);
                entrustedTeamOrganizationWindow.onClose += OnClose;
                entrustedTeamOrganizationWindow.Open(currentTeam);
            }

            if ((obj = GetPanelSetObject("Panel_Set_Confirmation")) != null)
            {
                entrustedTeamOrganizationConfirmWindow = new EntrustedTeamOrganizationConfirmWindow(this, obj);
                entrustedTeamOrganizationConfirmWindow.onClose += OnCloseConfirm;
            }

			// Raises the top bar and pushes help; GotoTeamOrganization undoes both when the scene
			// closes.
			WindowManager.ChangeTopBarDepth(1000, false);

			PushHelp(Zentenix.Define.UnifiedUrl.Id.HELP_AUTOMATIC_ARRANGEMENT);
        }

		public override void Update (float elapsedTime)
		{
			base.Update (elapsedTime);
		}

        void GotoTeamOrganization(object sender, object args)
        {
            var appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
            // The scene is removed before closeHandler is notified, so the listener runs after
            // removal.
            if (appUISystem != null) appUISystem.RemoveUIScene(this);
			PopHelp();
			WindowManager.UndoTopBarDepth();
            if (closeHandler != null) closeHandler(sender, args);
        }

        void OnClose(object sender, object args)
        {
            var result = args as EntrustedResult;
            if (result != null)
            {
                if (decideHandler != null) decideHandler(sender, args);
                // decideHandler runs before the confirmation opens; this call relies on the
                // confirmation panel having been found in InitializeUI.
                entrustedTeamOrganizationConfirmWindow.Open(result);
            }
            else
            {
                // メッセージウィンドウ終了通知
                GotoTeamOrganization(sender, null);
            }

        }

        void OnCloseConfirm(object sender, object args)
        {
            var result = args as EntrustedResult;
            if (result != null)
            {
                GotoTeamOrganization(sender, args);
            }
            else
            {
                // Reopens with the same team so the user can run the organization again.
                entrustedTeamOrganizationWindow.Open(currentTeam);
            }
        }
    }
}
