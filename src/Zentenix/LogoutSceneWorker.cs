/*
 * Drives the logout confirmation scene. Yes posts DetectedLogout and sends the logout request;
 * once the server answers, it plays a secretary event and then resets to the Login scene. No just
 * ends this scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class LogoutSceneWorker : SceneWorker
    {
        [Serializable]
        public class PrefabGroup
        {
            public GameObject SimpleEventPlayer;
        }

        [Serializable]
        public class WidgetsGroup
        {
            public UIPanel MainPanel;
        }

        public WidgetsGroup Widgets;
        public PrefabGroup Prefabs;

        private SimpleEventPlayer eventPlayer;

        public void OnClick()
        {
            switch (UIButton.current.name)
            {
                case "Button_Yes":
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.DetectedLogout));

                    // The event runs after the logout response whether the request succeeded or
                    // failed.
                    RequestLogout(() =>
		   				{
		   					StartCoroutine(CoProceedEvent());
		   				});
                    break;
                case "Button_No":
                    TerminateScene();
                    break;
            }
        }

        private void Finish()
        {
            SceneManager.ResetScene(ScenePattern.Login);
        }

        private void Start()
        {
			// Plays the dialog open sound as soon as the scene starts.
			SeHandler.Play(SystemSeID.DialogOpen); 
		}

		private IEnumerator CoProceedEvent()
		{
			// Assets are awaited before the event player prefab is created under the main panel,
			// and Finish runs only after the serif set has finished playing.
			yield return WaitForLoadAsset();

			GameObject go = NGUITools.AddChild(Widgets.MainPanel.gameObject, Prefabs.SimpleEventPlayer);
			eventPlayer = go.GetComponent<SimpleEventPlayer>();

			var serifs = TextSecretaryTable.GetSerifSet(20002);
			yield return eventPlayer.Play(serifs, null);

			Finish();
		}

		/// <summary>
		/// ログアウトを送信
		/// </summary>
		private void RequestLogout(Action onAction)
		{
			LogoutService service = new LogoutService();
			ProtocolManager.Request(service);


			// Both handlers call the same action, so an error response leads to the same event and
			// Login reset as a success.
			Action<ProtocolServiceBase> onSucceed = (responseService) => 
				{ 
					onAction.Call();
				};
			Action<ProtocolServiceBase> onError = (responseService) => { onAction.Call(); };
			service.onReceiveResponse += new ProtocolServiceBase.OnReceiveResponse(onSucceed);
			service.onReceiveResponseError += new ProtocolServiceBase.OnReceiveResponse(onError);
		}
    }
}
