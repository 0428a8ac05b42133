/*
 * Starts the owner info scene. After assets load it rewinds the open tweens and waits for an
 * UpdateUserStatus round trip. It then makes sure a top bar exists in preview mode, sets the top
 * bar depth, fills the info panel and plays the open tweens forward. When the side panel finishes
 * closing, onCloseFinish terminates the scene.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class OwnerInfoSceneWorker : SceneWorker
	{
		public GameObject SidePanel;
		public GameObject OpenWindowObject;
		public GameObject OwnerInfomationPanel;

		IEnumerator Start()
		{
			yield return WaitForLoadAsset();

			var tweens = OpenWindowObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				// Rewinds each tween so that the Play(true) at the end runs from the start.
				tween.ResetToBeginning(tween.tweenTarget, tween.tweenGroup);
			}

			//サーバからデータ取得
			bool isLoaded = false;
			// The callback runs on success and on error alike, so the scene carries on even after
			// a server error dialog.
			RequestUpdateUserStatus(s => { isLoaded = true; });
			while (!isLoaded) yield return null;

			// SceneExploreからこっちに飛んできているのでTopBarを生成しておかないと削除されてしまう
			if (isPreview)
			{
				var topBar = SceneManager.FindWorker<TopBarSceneWorker>();
				if (topBar == null)
				{
					// プレビューの場合は自分でトップバーを作成する
					SceneManager.AddScene(ScenePattern.TopBar);
				}
			}
			// トップバーのDepth設定
			WindowManager.ChangeTopBarDepth(20, false);

			// プロフィール初期化
			var beController = OwnerInfomationPanel.GetComponent<OwnerInfoPanel>();
			beController.SetParameter();

			// サイドメニューのイベントを設定
			var ownerInfoSidePanel = SidePanel.GetComponent<UIElement>();
			// Termination waits until the side panel's close has finished, not just until the
			// button is pressed.
			ownerInfoSidePanel.onCloseFinish += OnCloseFinish;

			var tweens2 = OpenWindowObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens2)
			{
				tween.Play(true);
			}
		}

		public void GoToMain()
		{
			// 閉じる時のアニメーション終了後無号化
			TerminateScene();
		}

		/// 戻るボタン押された
		void OnCloseFinish(UIElement element, object arg)
		{
			GoToMain();
		}

		/// <summary>
		/// サーバからユーザ情報取得 
		/// </summary>
		void RequestUpdateUserStatus(Action<ProtocolService.UpdateUserStatus.Response> onAction)
		{
			// For status 0 the handler stores userInfo and teamInfo in ApplicationModel; otherwise
			// it shows a server error. In both cases it then calls onAction with the response.
			var request = new ProtocolService.UpdateUserStatus();
			ProtocolManager.Request(request);
			request.onReceiveResponse += (s) =>
			{
				var response = s.responseObject as ProtocolService.UpdateUserStatus.Response;
				if (response.status == 0)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo = response.userInfo;
					MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo = response.teamInfo;
				}
				else
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				if (onAction != null) onAction(response);
			};
		}
	}
}
