/*
 * Runs the login-time version check. When a service server URL is set, it queries the server with
 * the client version and parses the JSON reply. It then either stops on a bad reply, an outdated
 * version, maintenance or suspended service, or copies the returned URLs, timeouts and feature
 * flags into SystemSetting and several managers, then calls OnFinished. With no URL it finishes at
 * once. An unreachable network offers a retry that loops inside CoCheckVersion. A timeout or
 * transport error hands control to CoReceiveNotServiceStatus, and the sequence then ends without
 * calling OnFinished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Zentenix.Define;

namespace Zentenix.LoginNew.Sequence
{
	[System.Serializable]
	public class VersionCheckSequence : SequenceBase
	{
		/// <summary>
		/// Fields mirror the JSON keys read by ParseApiResponse. When result is not 0, only result
		/// is filled and every other field keeps its default.
		/// </summary>
		public class VersionInfoApiResponse
		{
			public int result = 0;
			public string version;
			public string api_url;
			public string match_api_url;
			public string asset_url;
			public int timeout_api = 0;
			public int timeout_api_max = 0;
			public int timeout_asset = 0;
			public int timeout_asset_max = 0;
			public int timeout_http = 0;
			public int timeout_http_max = 0;
			public int maintenance = 0;
			public int apple_mode = 0;
			public int web_mode = 0;
			public string asset_ver;
			public int localnotification_mode = 0;
			public int eventskip_mode = 0;
			public int matchpreview_mode = 0;
			public int charge_mode = 0;
			public int service_mode = 0;
		}

		/// <summary>
		/// The request URL is ServiceServerUrl followed by this string and then
		/// SystemSetting.ClientVersion.
		/// </summary>
		private const string GetVersionInfoApiParam = "?ver=";
		public UILabel ClientVersion;

		protected override void Awake ()
		{
			Id = Sequences.VersionCheck;
			base.Awake ();
		}

		protected void Start()
		{
			// Builds the version label by substituting SystemSetting.DisplayClientVersion into the
			// TITLE_VERSION_NUMBER wildcard of the localized text.
			ClientVersion.text = MonoBehaviourSingleton<TextManager>.Instance.GetText ( TextId.TITLE_VERSION_NUMBER, new Dictionary<TextWildCard, string> {
					{ TextWildCard.TITLE_VERSION_NUMBER, SystemSetting.DisplayClientVersion },
				});
		}

		protected override void StartSequence ()
		{
			base.StartSequence ();

			if (!string.IsNullOrEmpty (MonoBehaviourSingleton<SystemSetting>.Instance.ServiceServerUrl)) {
				StartCoroutine (CoCheckVersion ());
			} else {
				// サービスサーバーのURLが未設定ならバージョンチェック処理をスキップして次のシーケンスへ
				OnFinished ();
			}
		}

		/// <summary>
		/// Overridden with an empty body, so tween completion does nothing here; the sequence
		/// advances only through OnFinished.
		/// </summary>
		public override void startPlayTween_onFinished() {}

		// コルーチン
		private IEnumerator CoCheckVersion ()
		{
			// サーバへバージョンをチェックするリクエストを送る

			// アプリのバージョンとサーバからのバージョンが違ったら、ダイアログの表示、ストアへの誘導を行い、アプリを終了する
			// 同じだったら、サーバから受け取った設定を反映してから、次のSequenceに移行する
			// サーバとの通信に失敗した場合は、ダイアログを表示する

			VersionInfoApiResponse versionInfo = null;
			// Loops again only when the reachability dialog returns retry. Every other path leaves
			// through yield break or through the break after the settings are applied.
			while (true) {
				bool retry = false; // ダイアログでリトライを選択したか

				// 通信できない時に表示するダイアログ
				if (!ApplicationCore.IsReachableInternet()) {
					// Records the connectivity error code under this class's name before the retry
					// dialog is shown.
					MonoBehaviourSingleton<PrefsManager>.Instance.SaveHttpError( 200000, GetType().Name );
					// リトライ待ち
					yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowRetryDialog(200000, (ret) => retry = ret);
					if (!retry) {
						// リトライ時でなければリセットして
						SceneManager.ResetScene(ScenePattern.Login);
						yield break;
					} else {
						// リトライを選択していたらやり直し
						continue;
					}
				}

				SystemSetting systemSetting = MonoBehaviourSingleton<SystemSetting>.Instance;
				string api = systemSetting.ServiceServerUrl + GetVersionInfoApiParam + SystemSetting.ClientVersion;
				WWWExtend api_www = new WWWExtend(api);
				// Polls once per frame. A timeout abandons the request and goes to the
				// not-in-service dialog instead of offering a retry.
				while (!api_www.isDone) {
					if (api_www.IsTimeout()) {
						yield return StartCoroutine(CoReceiveNotServiceStatus());
						yield break;
					}
					yield return null;
				}
				// Any transport error takes the same not-in-service path as a timeout.
				if(!string.IsNullOrEmpty(api_www.error))
				{
					yield return StartCoroutine(CoReceiveNotServiceStatus());
					yield break;
				}
				else
				{
					versionInfo = ParseApiResponse (api_www.text);
						
					// 応答内容不正
					if( versionInfo == null ) {
						// ParseApiResponse has already shown a critical error when it returns
						// null, so the coroutine just stops and the sequence never finishes.
						yield break;
					}
					else if(MonoBehaviourSingleton<SystemSetting>.Instance.isServiceSuspended)
					{
						yield return StartCoroutine(CoReceiveNotServiceStatus());
						yield break;
					}
					else
					{
						// Only 0 (success) and -1 (outdated, handled next) are accepted; any other
						// result is treated as a protocol error.
						if( versionInfo.result != 0 && versionInfo.result != -1 ) {
							// 不明なエラー...?
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowCriticalError( MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.ERROR_PROTOCOL_GENERAL ) );
							yield break;
						}
						
						// VersionInfoAPIでクエリに指定したバージョンが古かったら、ダイアログだして、ストアへ行ってもらうように誘導して、
						// アプリをここで終わらせる
						if( versionInfo.result == -1 || versionInfo.version != SystemSetting.ClientVersion ) {
							// Also reached when result is 0 but the returned version string
							// differs from ClientVersion, so any mismatch counts as outdated.
							LoginNewSceneWorker.ShowOldVersionErrorDialog();
							yield break;
						}

						// A nonzero maintenance value shows a status error whose button opens the
						// support page and quits the app.
						if (versionInfo.maintenance != 0)
						{
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(ErrorCode.StatusCode.Service_Fail, (Button) =>
							{
								WebViewHelper.Open("https://support.example/", false, null, false);
								ApplicationCore.Quit();
							}, false);
							yield break;
						}

						// 設定
						systemSetting.domain = versionInfo.api_url;
						MonoBehaviourSingleton<ProtocolManager>.Instance.SetHostPattern( ProtocolManager.HostPattern.ExciteMatch, versionInfo.match_api_url );
						// In LocalAssetBundle mode the asset domain is left unchanged.
						if( systemSetting.LoadAssetMode != SystemSetting.LoadAssetModeType.LocalAssetBundle ) {
							systemSetting.AssetBundleDomain = versionInfo.asset_url;
						}
						// Timeout values come straight from the reply. ParseApiResponse reads them
						// as required keys, so a missing one fails the parse rather than falling
						// back to a default.
						ProtocolManager.TimeoutSecondDefault = versionInfo.timeout_api;
						ProtocolManager.TimeoutSecondMax = versionInfo.timeout_api_max;
						AssetBundleManager.TimeoutSecondDefault = versionInfo.timeout_asset;
						AssetBundleManager.TimeoutSecondMax = versionInfo.timeout_asset_max;
						WWWExtend.TimeoutSecondDefault = versionInfo.timeout_http;
						WWWExtend.TimeoutSecondMax = versionInfo.timeout_http_max;
						systemSetting.isAppleVersion = ( versionInfo.apple_mode != 0 );
						// web_mode is a bit field. Bit 1 turns on web cooperation, which also
						// switches on all three features below; bits 2, 4 and 8 each turn on one
						// feature. For example, 6 enables support and chiebukuro but not the
						// bulletin board, while 1 enables all three.
						systemSetting.isWebCooperation = ( ( versionInfo.web_mode & 1 ) != 0 );
						systemSetting.isSupportActive = ( ( ( ( versionInfo.web_mode & 2 ) != 0 ) || systemSetting.isWebCooperation ) );
						systemSetting.isChiebukuroActive = ( ( versionInfo.web_mode & 4 ) != 0 ) || systemSetting.isWebCooperation;
						systemSetting.isBulletinBoardActive = ( ( versionInfo.web_mode & 8 ) != 0 ) || systemSetting.isWebCooperation;
						// These modes count as active only when exactly 1. ParseApiResponse
						// defaults them to 1 when the key is absent, so a reply without the key
						// leaves them on.
						systemSetting.isLocalNotificationActive = ( (int)versionInfo.localnotification_mode == 1 );
						systemSetting.isEventSkipActive = ( (int)versionInfo.eventskip_mode == 1 );
						systemSetting.isPreviewMatchActive = ( (int)versionInfo.matchpreview_mode == 1 );
						systemSetting.isPurchaseActive = ((int)versionInfo.charge_mode == 1);
						systemSetting.ServiceMode = versionInfo.service_mode;

						// プリファレンスにアセットバージョン情報を更新
						MonoBehaviourSingleton<PrefsManager>.Instance.AssetVersion = versionInfo.asset_ver;
						// Leaves the outer loop; this is the only path that reaches OnFinished.
						break;
					}
				}
			}

			// 終了
			OnFinished();
		}

		/// <summary>
		/// Returns null after showing a critical error when the body is not JSON, or when a
		/// required key is missing or has the wrong type. The mode keys read through GetIntValue
		/// fall back to defaults instead.
		/// </summary>
		private VersionInfoApiResponse ParseApiResponse(string responseBody)
		{
			// json にパースしてVersionInfoApiResponseにして返す
			try
			{
				JsonData json = JsonMapper.ToObject(responseBody);

				VersionInfoApiResponse response = new VersionInfoApiResponse();
				// result is read first. For any nonzero result no other key is read, so an error
				// reply needs only this field.
				response.result	= (int)json["result"];

				if (response.result == 0) {
					response.version = (string)json["version"];
					response.api_url = (string)json["api_url"];
					response.match_api_url = (string)json["match_api_url"];
					response.asset_url = (string)json["asset_url"];
					response.timeout_api = (int)json["timeout_api"];
					response.timeout_api_max = (int)json["timeout_api_max"];
					response.timeout_asset = (int)json["timeout_asset"];
					response.timeout_asset_max = (int)json["timeout_asset_max"];
					response.timeout_http = (int)json["timeout_http"];
					response.timeout_http_max = (int)json["timeout_http_max"];
					response.maintenance = (int)json["maintenance"];
					response.apple_mode = (int)json["apple_mode"];
					response.web_mode = (int)json["web_mode"];
					response.asset_ver = (string)json["asset_ver"];
					response.localnotification_mode = GetIntValue(json, "localnotification_mode", 1 );
					response.eventskip_mode = GetIntValue(json, "eventskip_mode", 1 );
					response.matchpreview_mode = GetIntValue(json, "matchpreview_mode", 1 );
					response.charge_mode = GetIntValue(json, "charge_mode", 1 );
					response.service_mode = GetIntValue(json, "service_mode", 0 );
				}
				return response;
			} 
			catch (Exception e)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowCriticalError( MonoBehaviourSingleton<TextManager>.Instance.GetText ( TextId.ERROR_PROTOCOL_GENERAL ) );
			}

			return null;
		}


		// json からキーを指定して値を取得する、エラーならdefaultValue
		private int GetIntValue(JsonData json, string key, int defaultValue ) {
			// A missing key or a value that does not cast to int both land on defaultValue. For
			// example, a reply without charge_mode yields 1.
			try {
				JsonData value = json[ key ];
				return (int)value;
			} catch (Exception e) {
			}

			return defaultValue;
		}

		/// <summary>
		/// Hides the Check_Client child, then shows the not-in-service dialog in a loop. Left opens
		/// the support page and reshows the dialog after 0.3 s. Right opens the license scene when
		/// the UI system exists, waits for that scene to close, then reshows. Center quits the app.
		/// The coroutine returns only when a press leaves isContinue false.
		/// </summary>
		private IEnumerator CoReceiveNotServiceStatus()
		{
			var go = UnityExtention.FindChild(this.gameObject, "Check_Client", true);
			go.SetActive(false);

			bool isContinue;
			bool isWating;
			while (true)
			{
				// Both flags are reset on each pass so that a previous button press cannot carry
				// over.
				isContinue = false;
				isWating = false;
				var title = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.NOTSERVICE_TITLE);
				var message = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.NOTSERVICE_MESSAGE);
				var leftButtonStr = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.NOTSERVICE_WEB);
				var centerButtonStr = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.NOTSERVICE_CLOSE);
				var rightButtonStr = MonoBehaviourSingleton<TextManager>.Instance.GetText (TextId.NOTSERVICE_LICENSE);
				yield return (MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowNotServiceDialog (title, message, 
					leftButtonStr, centerButtonStr, rightButtonStr, (SystemDialogManager.Button button) =>
					{
						if(button == SystemDialogManager.Button.Left)
						{
							isContinue = true;
							WebViewHelper.Open("https://support.example/", false, null, false);
						}
						else if(button == SystemDialogManager.Button.Center)
						{
							ApplicationQuitUtility.Quit();
						}
						else if(button == SystemDialogManager.Button.Right)
						{
							isContinue = true;
							//ゲーム内ライセンス
							var manager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
							if(manager != null)
							{
								// isWating stays true until the license scene's closeHandler
								// fires, which holds the loop at the wait below.
								isWating = true;
								var scene = LicenseSceneManager.CreateSceneManager(null);
								scene.closeHandler += (object sender, object args) =>
									{
										isWating = false;
									};
								manager.AddUIScene(scene);
							}
						}
					}));

				while(isWating)
				{
					yield return null;
				}

				if(!isContinue)
				{
					yield break;
				}

				// Short pause before the dialog is shown again.
				yield return new WaitForSeconds(0.3f);
			}
		}
	}
}
