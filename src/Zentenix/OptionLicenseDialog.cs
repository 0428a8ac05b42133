/*
 * Shows a scrollable license text panel. SetParameter loads a license list asset from Resources,
 * indexes it by platform, and displays the entry for platform 3. It also resets the scroll and
 * pushes a help-button entry on the top bar. OnClose plays the close tween, hides the panel and
 * pops that help-button entry, so the push and pop stay paired.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;

namespace Zentenix
{
	public class OptionLicenseDialog : UIElement
	{
		//ライセンステキスト
		public UILabel LicenseText;

		//クローズボタン
		public UIButtonCustom CloseButton;

		/// <summary>ライセンス情報テキストリスト</summary>
		[SerializeField]
		private List<LicenseDataSpec> licenseDataSpec;

		/// <summary>ライセンス情報テキスト辞書</summary>
		private Dictionary<int, LicenseDataSpec> licenseDataSpecDic;

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		//
		//初期設定
		//

		//スタート
		private void Start()
		{
			//クローズボタン処理作成
			EventDelegate.Add(CloseButton.onClick, this.OnClose);
			Basic.AllowInput = true;
		}
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//パネルクローズ
		private IEnumerator PanelClose(GameObject obj)
		{
			yield return StartCoroutine(CoActionTween(obj, null));

			//非アクティヴ終了
			NGUITools.SetActive(gameObject, false);

			yield return new WaitForEndOfFrame();
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		/// <summary>
		/// パラメータ設定
		/// </summary>
		public IEnumerator SetParameter(Action onAction = null)
		{
			//ライセンス情報取得
			AssetLoader assetLoader = new AssetLoader(AssetLoader.LoaderMode.Resources);
			yield return assetLoader.LoadAsync<LicenseDataSpecList>(AssetLoader.Type.Common, "LicenseDataSpecList");
			LicenseDataSpecList licenseDataSpecList = assetLoader.GetAsset<LicenseDataSpecList>();
			licenseDataSpec = licenseDataSpecList.list;
			licenseDataSpecDic = new Dictionary<int, LicenseDataSpec>();
			foreach (LicenseDataSpec spec in licenseDataSpec) {
				// Entries that share a Platform value overwrite each other, so the last one in the
				// list wins.
				licenseDataSpecDic[spec.Platform] = spec;
			}
			assetLoader.UnLoadAll();
			assetLoader = null;

			// Throws KeyNotFoundException when no entry has Platform 3.
			LicenseText.text = licenseDataSpecDic[3].Text;
			//スクロール初期化
			UIScrollView scrollView = LicenseText.gameObject.GetComponentInParent<UIScrollView>();
			// Moves the scroll view back to its start so that newly set text is shown from the
			// top.
			scrollView.ResetPosition();

			//戻るボタン設定を行う
			TopBarSceneWorker info = SceneManager.FindWorker<TopBarSceneWorker>();

			if(info != null)
			{
				// This Push is matched by the Pop in OnClose.
				info.HelpButton.Push(UnifiedUrl.Id.Null);

				//ライセンス情報
				info.HelpButton.SetSceneId(UnifiedUrl.Id.AppTopInfo2);
			}

			if (onAction != null)
			{
				// Invoked only after the text, scroll position and help button are all set.
				onAction();
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－

		//クローズ
		private void OnClose()
		{
			StartCoroutine(PanelClose(CloseButton.gameObject));

			//効果音
			SeHandler.Instance.Play(SystemSeID.Cancel);

			//戻るボタン
			TopBarSceneWorker info = SceneManager.FindWorker<TopBarSceneWorker>();
			
			if(info != null)
			{
				info.HelpButton.Pop();
			}
		}

		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－
	}
}
