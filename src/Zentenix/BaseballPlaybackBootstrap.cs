/*
 * Loads the stadium scene for a baseball playback, then destroys itself. Start waits for the
 * application core and clears cached team logos. It builds the asset bundle and scene names from
 * the settings, then loads the scene from a bundle or directly, depending on the load mode. On a
 * download error it shows a dialog and resets to login.
 */
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class BaseballPlaybackBootstrap : MonoBehaviour
	{
		IEnumerator Start ()
		{
			// core initialize
			yield return StartCoroutine(CoSetupSystem());

			if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
			{
				TeamLogoManager.Instance.CacheClear();
			}

			// preload stadium
			DontDestroyOnLoad(gameObject);

			var stadiumLevel = BaseballSettingsProxy.StadiumLevel;
			var sceneName = string.Empty;
			var assetBundle = string.Empty;

			// night
			var useNightStadium = BaseballSettingsProxy.IsNightGame && (BaseballSettingsProxy.StadiumLevel != 5);//夜スタジアムチェック

			// Example: level 3 on a night game in the mobile branch gives bundle
			// baseballstadiumlv3mobile_night and scene BaseballStadiumLv3Mobile_night. Level 5
			// never takes the night variant.
			if (BaseballPlatform.UseMobileStadium)
			{
				if (useNightStadium)
				{
					assetBundle = string.Format("baseball/stadium/baseballstadiumlv{0}mobile_night", stadiumLevel);
					sceneName = string.Format("BaseballStadiumLv{0}Mobile_night", stadiumLevel);
				}
				else
				{
					assetBundle = string.Format("baseball/stadium/baseballstadiumlv{0}mobile", stadiumLevel);
					sceneName = string.Format("BaseballStadiumLv{0}Mobile", stadiumLevel);
				}
			}
			else
			{
				if (useNightStadium)
				{
					assetBundle = string.Format("baseball/stadium/baseballstadiumlv{0}_night", stadiumLevel);
					sceneName = string.Format("BaseballStadiumLv{0}_night", stadiumLevel);
				}
				else
				{
					assetBundle = string.Format("baseball/stadium/baseballstadiumlv{0}", stadiumLevel);
					sceneName = string.Format("BaseballStadiumLv{0}", stadiumLevel);
				}
			}

			// enqueue character AssetBundles
			BaseballAssetBundleManager.SetupCharacterAssetBundle();

			// start loading
			ProgressHelper.BeginTips();
			ProgressHelper.BeginLoading(false);
			bool downloadError = false;
			var loadFromAssetBundle = (SystemSetting.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.ServerAssetBundle ||
			                           SystemSetting.Instance.LoadAssetMode == SystemSetting.LoadAssetModeType.LocalAssetBundle);
			if (loadFromAssetBundle)
			{
				var loader = AssetBundleManager.Instance.LoadLevelAsync(assetBundle, sceneName, false);
				StartCoroutine(loader);
				ProgressHelper.Instance.ShowLoading();
				ProgressHelper.InitProgressBar(100, 1);
				// The loader runs as its own coroutine while this loop polls it each frame.
				// Progress is scaled from 0–1 to 0–100, so 0.42 shows as 42.
				while (!loader.IsDone())
				{
					var async = loader.GetAsyncOperation();
					if (async != null)
					{
						ProgressHelper.SetProgressBarValue((int)(async.progress * 100), 0);
					}
					yield return null;
				}
				ProgressHelper.SetProgressBarValue(100, 1);
				yield return null;
				ProgressHelper.Instance.HideLoading();
				// A non-empty downloading error marks the load as failed. The bundle is unloaded
				// either way.
				downloadError = !string.IsNullOrEmpty(loader.DownloadingError());
				AssetBundleManager.UnloadAssetBundle(assetBundle);
			}
			else
			{
				yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			}
			ProgressHelper.EndLoading();

			// destroy bootstrap
			Debug.Log("Destroy BaseballPlaybackBootstrap.");
			if (downloadError)
			{
				// The dialog callback clears isBusy. The loop below waits frame by frame until the
				// button is pressed, then returns to login.
				var isBusy = true;
				var title = TextManager.Instance.GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
				var message = TextManager.Instance.GetText(TextId.ERROR_PROTOCOL_TIMEOUT);
				var buttonStr = TextManager.Instance.GetText(TextId.ERROR_BUTTON_GOTO_TITLE);
				SystemDialogManager.Instance.ShowErrorDialog_OneButton(title, message, buttonStr, (button) => {
					isBusy = false;
				}, false, false);
				while (isBusy) yield return null;
				SceneManager.ResetScene(ScenePattern.Login);
			}
			Destroy(gameObject);
		}
		
		/// <summary>
		/// Adds the application core scene only when no ApplicationCore singleton exists, then
		/// waits until its data is ready.
		/// </summary>
		IEnumerator CoSetupSystem()
		{
			if (!MonoBehaviourSingleton<ApplicationCore>.IsExist)
			{
				SceneManager.AddScene(ScenePattern.ApplicationCore);
			}
			while(!ApplicationCore.dataReady)
			{
				yield return null;
			}
		}
	}
}
