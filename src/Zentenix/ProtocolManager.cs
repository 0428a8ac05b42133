using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Ionic.Zlib;
using MsgPack;
using UnityEngine;
using Zentenix.LoginNew;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// Kept alive across scene loads; every static entry point goes through Instance and does
	/// nothing, or returns null, when no instance exists.
	/// </summary>
	public class ProtocolManager : MonoBehaviourSingleton<ProtocolManager>
	{
		public enum HostPattern
		{
			Default,
			ExciteMatch,
		}

		#region プロパティ
		/// <summary>
		/// 通信に使用するGUID.
		/// </summary>
		private String sessionId;
		
		/// <summary>
		/// プレイヤーID.
		/// </summary>
		private String userId;

		/// <summary>
		///n秒かかるリクエストを待たせるためのキュー.
		/// </summary>
		private Queue<object> _waitQueue;

		/// <summary>
		/// 順番が来てから通信の準備を始めるまでの待機時間.
		/// </summary>
		private const float QueuingWaitSecond = 0.1f;

		/// <summary>
		/// リクエスト完了時からn秒後にローディングアイコンを消去するための待機時間.
		/// </summary>
		private const float HideProgresssWaitSecond = 0.05f;

		/// <summary>
		/// タイムアウト時間(秒)
		/// </summary>
		public static float TimeoutSecondDefault = 60.0f;

		/// <summary>
		/// タイムアウト時間の最大値(秒)
		/// </summary>
		public static float TimeoutSecondMax = 60.0f;

		private ErrorRequest errorRequest = new ErrorRequest();

		/// <summary>
		/// mockを表示するクラス.
		/// </summary>
		private ProtocolMock mock = new ProtocolMock();

		/// <summary>
		/// Maps server result codes 1 to 6 to text ids for ErrorMessage; any other code falls back
		/// to E_NG there.
		/// </summary>
		private Dictionary<Int32, String> resultDict = new Dictionary<Int32, String>()
												{
													{1, TextId.E_NG},
													{2, TextId.E_MAINTENANCE},						//	メンテナンス中
													{3, TextId.E_VERSION_INVALID},					//	古いバージョン
													{4, TextId.E_SESSION_NG},						//	セッションID不正
													{5, TextId.E_SESSION_TIMEOUT},
													{6, TextId.E_NG},
												};


		/// <summary>
		/// リトライ時呼ぶ関数
		/// </summary>
		private Dictionary<ProtocolServiceBase, Action<ProtocolServiceBase>> retryCallbackTable = new Dictionary<ProtocolServiceBase, Action<ProtocolServiceBase>>();

		/// <summary>
		/// ドメインの書式.
		/// </summary>
		private readonly String domainFomat = "https://#";


		/// <summary>
		/// Built lazily by SetHostPattern or GetHostPattern, which both seed Default with
		/// SystemSetting's domain when the dictionary is null.
		/// </summary>
		public Dictionary<HostPattern, String> URLDic;

		#endregion

		#region クラスメソッド.



		/// <summary>
		/// The queue must exist before any CoRequest runs, since every request enqueues into it.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

			// シーン遷移で破棄されないようにする.
			DontDestroyOnLoad(this.gameObject);

			// キューを生成.
			_waitQueue = new Queue<object>();

			// リクエストの初期値をセットする
			SetDefaultRequestParameter();
		}

		#region インターフェース.
		/// <summary>
		/// A timeout of zero or less becomes TimeoutSecondDefault; for example, the default -1
		/// turns into 60 with the initial values.
		/// </summary>
		static public Coroutine Request(ProtocolServiceBase service, float timeout = -1f)
		{
			if(timeout <= 0.0f)
			{
                timeout = TimeoutSecondDefault;
			}

			if (Instance)
			{
				return Instance.StartCoroutine(Instance.CoRequest(service, timeout, false));
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Same as Request, but passes isBackground = true to the progress indicator.
		/// </summary>
		static public Coroutine RequestBackground(ProtocolServiceBase service, float timeout = -1f)
		{
			if(timeout <= 0.0f)
			{
                timeout = TimeoutSecondDefault;
			}

			if (Instance)
			{
				return Instance.StartCoroutine(Instance.CoRequest(service, timeout, true));
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 通信結果失敗時に、OK表示のみの通信結果ダイアログを表示する。
		/// </summary>
		static public T RequestUsual<T>(T service, Action<T> onAction = null) where T : ProtocolServiceBase
		{
			Request(service);

			// The handler is attached after the coroutine starts, which still works because the
			// coroutine yields at least once before it can reach the success path. Only a non-OK
			// status shows the server error dialog.
			service.onReceiveResponse += (ProtocolServiceBase s) =>
			{
				if (service.statusCode == ProtocolStatusCode.OK)
				{
					onAction.Call<T>(service);
				}
				else
				{
					SystemDialogManager.Instance.ShowServerError((int)service.statusCode);
				}
			};

			return service;
		}

		/// <summary>
		/// Unlike RequestUsual, the callback runs whatever the status, so the caller must check the
		/// result itself.
		/// </summary>
		static public T RequestSimple<T>(T service, Action<T> onAction = null) where T : ProtocolServiceBase
		{
			Request(service);
			service.onReceiveResponse += (ProtocolServiceBase s) => { onAction.Call<T>(service); };
			return service;
		}

		#endregion

		/// <summary>
		/// レスポンスがOKとなる条件を記述する.
		/// </summary>
		static private Boolean IsResultOk(Int32 code)
		{
			// Only 0 and 7 count as success; every other code, including the client-side ErrorCode
			// values, goes down the error path in CoRequest.
			switch (code)
			{
				case 0:             // Success
				case 7:				// 通信成功だけど非同期処理.
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Runs a single request to completion, including retries, and sets service.isDone last, so
		/// callers can poll that flag.
		/// </summary>
		private IEnumerator CoRequest(ProtocolServiceBase service, float timeout, bool isBackground)
		{
			// ログイン時以外でユーザーIDがなかったら.
			if (!(service is LoginService) && String.IsNullOrEmpty(userId))
			{
				// 裏ログインを行う.
				Instantiate(QuickLoginTaskPrefab);

				// A non-login request with no user id first waits until a background login clears
				// QuickLoginTask.IsWorking; this happens before queueing, so the login's own
				// request is not blocked behind this one.
				while (QuickLoginTask.IsWorking)
				{
					yield return null;
				}
			}

			// キューに格納.
			object taskKey = new object();
			_waitQueue.Enqueue(taskKey);

			// 自分の順番でなければ、待機する.
			if (_waitQueue.Peek() != taskKey)
			{
				// Only the coroutine whose key is at the head proceeds, and the head is removed
				// only when that request finishes, so sends never overlap.
				while (_waitQueue.Peek() != taskKey)
				{
					yield return 0;
				}

				// この後で通信の準備を始めると、その間に次の順番のタスクがキューを取得する処理をする可能性がある.
				// それを防ぐために、準備が終わるまでの待機時間を取る.
				yield return new WaitForSeconds(QueuingWaitSecond);
			}

			taskKey = null;
			SystemDialogManager.Instance.ShowCommunicationProgress(isBackground, service.url);

			//urlをホスト名とAPIに分離
			String domain = GetHostPatternFromApiName(service.url);
			// The base URL for the API's host pattern is prefixed to service.url, so the stored
			// URL must already end where the API path begins.
			String url = domain + service.url;

			Boolean _isErrorDefault = false;

			// The default error handler is attached when the service has no error handler. It is
			// also attached for an ExecMultiApi with exactly one, which is the handler
			// RequestMulti adds. _isErrorDefault also turns on the retry and maintenance handling
			// below.
			if (!service.IsExistReceiveResponseError() || service is ExecMultiApi && service.ReceiveResponseErrorCount() == 1)
			{
				_isErrorDefault = true;
				service.onReceiveResponseError += OnReceiveResponseErrorDefault;
			}

			ObjectPacker packer = new ObjectPacker();
			WWW www = null;

			ProtocolRequest request = null;
			byte[] request_msg = null;

			float elapsedTime = 0.0f;
			int retryCount = 0;
			byte[] tmp_request_msg=null;
			bool isReset = false;

			// リクエストを作り直すかどうか.
			bool isRepack = true;

			while (true)
			{
				// Repacking happens on the first pass and after a retry callback. A plain retry
				// resends the same bytes and keeps retryCount.
				if (isRepack)
				{
					isRepack = false;
					request = service.requestObject;
					request_msg = null;
					elapsedTime = 0.0f;
					retryCount = 0;
					tmp_request_msg = null;
					try
					{
						// tmp_request_msg keeps the plain packed bytes, before encryption and
						// compression, for the hash.
						request_msg = tmp_request_msg = packer.Pack(request);
						if (SystemSetting.Instance.Crypto)
						{
							request_msg = AssetManager.Instance.Encrypt(request_msg);
						}

						if(SystemSetting.Instance.AcceptGZip)
						{
							request_msg = GZipStream.CompressBuffer(request_msg);
						}
					}
					catch (Exception e)
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_REQUEST_PACK;
						service.errorMessage = e.ToString();
						goto Exit;
					}
				}

				yield return 0;

				// Clearing the ids before a login send keeps the login request free of User-Id and
				// Session-Id headers.
				if (service is LoginService)
				{
					// ログイン送信時は情報をクリア
					userId = null;
					sessionId = null;
				}

				// 通信時刻があってから判定
				DateTime sendTime = RealServerTime.GetCurrentRealTime();

				// When an update is detected, the request is not sent: the dialog sends the user
				// back to the login scene and the loop ends without any response callback.
				if (ApplicationModel.Instance.CheckUpdate(sendTime))
				{
					yield return SystemDialogManager.Instance.ShowErrorDialog_OneButton(
						GetText(TextId.FUNC_CAUTION_CAPTION),
						GetText(TextId.ERROR_NEW_ASSET_BUNDLE),
						GetText(TextId.ERROR_BUTTON_GOTO_TITLE),
						delegate(SystemDialogManager.Button button)
						{
							SceneManager.ResetScene(ScenePattern.Login);
						}, false, false);

					break;
				}

				var headers = CreateHeader();
				if(SystemSetting.Instance.AcceptGZip)
				{
					// Headers are rebuilt on every pass, so a retry carries the session id from
					// the most recent reply.
					headers["Accept-Encoding"] = "gzip";	// WWWクラスが"Accept-Encoding" ヘッダーの値として"gzip" だけの場合はクライアント側で展開処理を行うらしい
				}
				else
				{
					headers["Accept-Encoding"] = string.Empty;
				}

				// hashを計算する対象を整列する
				List<byte> hashList = new List<byte>();
				//ProtocolRequest request_msg を 一時的に byte []　に直すことで
				//暗号化をしていようがいまいが同じハッシュ値が生成できるように取得する　
				foreach (var v in tmp_request_msg)
				{
					hashList.Add(v);
				}
				// The hash input is the plain packed request followed by the UTF-8 session id when
				// one is sent, so it does not depend on the Crypto or AcceptGZip settings.
				if(headers.ContainsKey("Session-Id"))
				{
					byte[] sessionIdbytes = Encoding.UTF8.GetBytes(headers["Session-Id"]);
					foreach (var v in sessionIdbytes)
					{
						hashList.Add(v);
					}
				}

				byte[] hashArray = hashList.ToArray();
				string sha1Str = GetSHA1String(hashArray);

				headers.Add("Hash-Val",sha1Str);

				// The request start time, used for the stall timeout.
				float requestTime = ApplicationCore.SinceStartup;
				float progress = 0.0f;
				try
				{
					if (! ApplicationCore.IsReachableInternet())
					{
						// 到達不可能なインターネットに繋がっているのであればリクエストを出さずエラー
						service.resultCode =
							(Int32)ProtocolServiceBase.ErrorCode.ERROR_INTERNET_UNREACHABLE_PRIOR_REQUEST;
						errorRequest.service = service;
						goto Exit;
					}
					www = new WWW(url, request_msg, headers);
				}
				catch (Exception e)
				{
					service.resultCode = (int)ProtocolServiceBase.ErrorCode.ERROR_WWW_INSTANCE_DROP;
					service.errorMessage = e.ToString();

					goto Exit;
				}

				// A frame where progress changed skips the timeout check. Otherwise elapsed time
				// is measured from requestTime, the send moment, and the loop stops once it
				// reaches timeout.
				while (www.isDone == false)
				{
					yield return 0;

					if (progress != www.progress)
					{
						progress = www.progress;
						elapsedTime = 0.0f;
					}
					else
					{
						elapsedTime = (ApplicationCore.SinceStartup - requestTime);
						if (elapsedTime >= timeout)
						{
							break;
						}
					}
				}

				// The WWW is still running here only after the loop broke on timeout.
				if (www.isDone == false)
				{
					service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_CONNECTION_TIMEOUT;
					service.errorMessage = service.url;
				}
				else if (www.error != null)
				{
					if (www.error == "Empty reply from server")
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_EMPTY_REPLY_FROM_SERVER;
					}
					else
					{
						// HTTP failures map to ERROR_WWW plus the status code; for example, 503
						// gives ERROR_WWW + 503, which the retry range below accepts.
						int statusCode = WWWExtend.GetResponseStatusCode(www);
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_WWW + statusCode;
					}
					service.errorMessage = www.error;
				}
				else
				{
					// リザルトコードが標準.
					ProtocolResponse response = null;
					byte [] bytes = www.bytes;

					try
					{
						// Undone in the reverse order of packing: first decompress, then decrypt.
						if(SystemSetting.Instance.AcceptGZip)
						{
							bytes = GZipStream.UncompressBuffer(bytes);
						}

						if (SystemSetting.Instance.Crypto)
						{
							bytes = AssetManager.Instance.Decrypt(bytes);
						}
					}
					catch(Ionic.Zlib.ZlibException e)
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_ZLIB_UNCOMPRESS;
						if(bytes == null)
						{
							service.errorMessage = string.Format("{0} {1} {2}", service.url, "null", e.ToString());
						}
						else
						{
							// At most the first 32 bytes of the body go into the message as hex; a
							// 10-byte body is copied whole.
							int pickupLength = Math.Min(bytes.Length, 32);
							byte[] pickupBuffer = new byte[pickupLength];
							Array.Copy(bytes, pickupBuffer, pickupLength);
							service.errorMessage = string.Format("{0} {1} {2}", service.url, pickupBuffer.ToHexString(), e.ToString());
						}
						goto Exit;
					}
					catch(Exception e)
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_RESPONSE_CONVERT_TO_NON_COMPRESSED;
						if(bytes == null)
						{
							service.errorMessage = string.Format("{0} {1} {2}", service.url, "null", e.ToString());
						}
						else
						{
							int pickupLength = Math.Min(bytes.Length, 32);
							byte[] pickupBuffer = new byte[pickupLength];
							Array.Copy(bytes, pickupBuffer, pickupLength);
							service.errorMessage = string.Format("{0} {1} {2}", service.url, pickupBuffer.ToHexString(), e.ToString());
						}
						goto Exit;
					}
					try
					{
						// The unpack target type comes from the existing responseObject, so each
						// service must preset it to an instance of its response type.
						response = (ProtocolResponse)packer.Unpack(service.responseObject.GetType(), bytes);

						service.responseObject = response;
						ProtocolMock.ModifyResponce(service);
						service.resultCode = response.result;

						// The ids are stored after any reply that unpacks, whatever its result
						// code, and later requests send them as headers.
						userId = response.userId;
						sessionId = response.session;
					}
					catch (System.FormatException afe)		// ZlibException : A generic exception class for when something goes wrong in the zlib stream.    というエラーがでたのでキャッチして見ました 以前はFormatExceptionとExceptionだけだった
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_RESPONSE_CONVERT_TO_OBJECT;
						service.errorMessage = afe.ToString();

						goto Exit;
					}
					catch (Exception e)
					{
						service.resultCode = (Int32)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_RESPONSE_CONVERT_TO_OBJECT;
						service.errorMessage = e.ToString();
						goto Exit;
					}

					yield return 0;
				}

				// Every path reaches here with resultCode set, whether by goto from a failure or
				// by falling through after a reply.
				Exit:
				string elapsed = string.Empty;
				if (IsResultOk(service.resultCode))
				{
					service.isSuccess = true;
					bool doUpdate = false;
					try
					{
						doUpdate = ApplicationModel.Instance.CheckUpdate(RealServerTime.GetCurrentRealTime());
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}

					// The update check is repeated after a successful reply; when it fires,
					// ReceiveResponse is skipped.
					if (doUpdate)
					{
						yield return SystemDialogManager.Instance.ShowErrorDialog_OneButton(
							GetText(TextId.FUNC_CAUTION_CAPTION),
							GetText(TextId.ERROR_NEW_ASSET_BUNDLE),
							GetText(TextId.ERROR_BUTTON_GOTO_TITLE),
							delegate(SystemDialogManager.Button button)
							{
								SceneManager.ResetScene(ScenePattern.Login);
							}, false, false);

						break;
					}
					service.ReceiveResponse();
				}
				else
				{
					service.isSuccess = false;

					if (_isErrorDefault)
					{
						bool doRetry = false;

						switch (service.resultCode)
						{
							case (int)ProtocolServiceBase.ErrorCode.ERROR_CONNECTION_TIMEOUT:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_WWW_INSTANCE_DROP:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_EMPTY_REPLY_FROM_SERVER:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_RESPONSE_CONVERT_TO_OBJECT:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_REQUEST_PACK:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_ZLIB_UNCOMPRESS:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_MSGPACK_RESPONSE_CONVERT_TO_NON_COMPRESSED:
							case (int)ProtocolServiceBase.ErrorCode.ERROR_INTERNET_UNREACHABLE_PRIOR_REQUEST:
							// Client-side transport, pack and unpack failures, and server code 5,
							// offer a retry.
							case 5:		// セッションタイムアウト
								doRetry = true;
								break;
							// Maintenance shows a dialog whose button opens the maintenance page
							// and quits. The one-second wait follows, doRetry stays false, so the
							// error callbacks still run.
							case 2:		// メンテナンス中
								DebugOutputRequestDetail(service);
								DebugOutputResponseDetail(service);
								yield return SystemDialogManager.Instance.ShowStatusErrorDialog(Define.ErrorCode.StatusCode.DialogMaintenance, c => {
									WebViewHelper.Open(Define.UnifiedUrl.Id.Maintenance, null);
									ApplicationCore.Quit();
								}, false);
								yield return new WaitForSeconds(1.0f); // ダイアログ出るまで少し待たないとウィンドウフォーカスフリーズに引っかかる
								break;
							default:
								// Any ERROR_WWW + status value below ERROR_WWW + 10000 is also
								// retryable.
								if ((int) ProtocolServiceBase.ErrorCode.ERROR_WWW <= service.resultCode &&
								    service.resultCode < (int) ProtocolServiceBase.ErrorCode.ERROR_WWW + 10000)
								{
									doRetry = true;
								}
								break;
						}

						if (doRetry)
						{
							DebugOutputRequestDetail(service);
							DebugOutputResponseDetail(service);

							bool isRetry = false;

							// 通信エラーの保存.
							PrefsManager.Instance.SaveHttpError(service.resultCode, service.errorMessage ?? string.Empty);

							// The dialog sets isRetry through its callback before the yield
							// returns.
							yield return SystemDialogManager.Instance.ShowRetryDialog(service.resultCode,delegate (bool ret) {
								isRetry = ret;
							});

							if (isRetry)
							{
								retryCount++;
								// The timeout grows with retries up to TimeoutSecondMax. With
								// Default 20 and Max 60, the first retry waits 40 and the second
								// 60; with both at the initial 60, every retry waits 60.
								timeout = Math.Min(TimeoutSecondDefault * (retryCount + 1), TimeoutSecondMax);

								// リトライ処理が存在するならば
								Action<ProtocolServiceBase> onRetry = null;
								// A registered retry callback may change service.requestObject,
								// which is why the request is repacked afterwards.
								if (retryCallbackTable.TryGetValue(service, out onRetry))
								{
									// リトライ動作を発動する.
									onRetry.Call<ProtocolServiceBase>(service);
									yield return null;

									// リクエストを作り直してリトライ
									isRepack = true;
									continue;
								}

								// 同じリクエストで再送信
								continue;
							}
							else
							{
								// リトライをしない場合ログインシーンに戻る
								SceneManager.ResetScene(ScenePattern.Login);

								// After a declined retry the scene resets and isReset skips hiding
								// the progress indicator; ReceiveResponseError still runs.
								isReset = true;
							}
						}
					}

					service.ReceiveResponseError();	// エラー動作を行う
				}

				if(www != null)
				{
					www.Dispose();
				}

				// ループを抜ける.
				break;
			}	// リトライループ用

			// キューを終了.
			_waitQueue.Dequeue();

			// When the loop ends, this coroutine's key is at the head of the queue, so the Dequeue
			// above removes its own entry and releases the next waiter. The retry callback is
			// dropped here, so it applies to this request only.
			retryCallbackTable.Remove(service);

			// 規定値秒間待って
			if (!isReset)
			{
				StartCoroutine(CoHideCommunicationProgress());
			}

			// 処理終了.
			service.isDone = true;
		}

		private IEnumerator CoHideCommunicationProgress()
		{
			yield return new WaitForSeconds(HideProgresssWaitSecond);
			// The indicator is hidden only if no other request was queued during the short wait,
			// so back-to-back requests keep it shown.
			if (_waitQueue.Count == 0)
			{
				// 規定値秒経ってもキューがそのままだったらプログレスを消去.
				SystemDialogManager.Instance.HideCommunicationProgress();
			}
		}

		/// <summary>
		/// デフォルトのリクエストパラメータを設定する.
		/// </summary>
		private void SetDefaultRequestParameter()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.WindowsPlayer:
					ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.WINDOWS;
					break;

				case RuntimePlatform.Android:
					ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.ANDROID;
					break;

				case RuntimePlatform.IPhonePlayer:
					ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.IOS;
					break;

				// The Windows editor sends the ANDROID platform value.
				case RuntimePlatform.WindowsEditor:
					ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.ANDROID;
					break;

				default:
					ProtocolRequest.defaultPlatform = ProtocolRequest.Platform.UNKNOWN;
					break;
			}
			ProtocolRequest.defaultAppVersion = SystemSetting.ClientVersionInt;
		}

		/// <summary>
		/// リクエストヘッダを作成する.
		/// </summary>
		private Dictionary<String, String> CreateHeader()
		{
			Dictionary<String, String> headers = new Dictionary<string, string>();

			headers.Add("User-Agent", "YTO3Client");
			headers.Add("Content-Type", "application/octet-stream");

			// ユーザーIDがあれば.
			if (String.IsNullOrEmpty(userId) == false)
			{
				// Each id header is added only when the id is non-empty, so no header exists
				// before the first login reply.
				headers.Add("User-Id", userId);
			}

			// セッションIDがあれば.
			if (String.IsNullOrEmpty(sessionId) == false)
			{
				headers.Add("Session-Id", sessionId);
			}

			return headers;
		}

		/// <summary>
		/// リザルトコードに対応するエラーメッセージを返す.
		/// </summary>
		public string ErrorMessage(int code)
		{
			string key;
			// For example, code 4 selects E_SESSION_NG and code 9 falls back to E_NG; the numeric
			// code fills the Code wildcard in the text.
			string tmp = resultDict.TryGetValue(code, out key) ? key : TextId.E_NG;

			return GetText(tmp, new WildCardValue { { TextWildCard.Code, code.ToString() } });
		}
		/// <summary>
		/// リクエストに対する処理が失敗した際のデフォルトの挙動.
		/// </summary>
		public void OnReceiveResponseErrorDefault(ProtocolServiceBase service)
		{
			if (MonoBehaviourSingleton<ProtocolManager>.IsExist)
			{
				String message = MonoBehaviourSingleton<ProtocolManager>.Instance.ErrorMessage(service.resultCode);

				DebugOutputRequestDetail(service);
				DebugOutputResponseDetail(service);

				// Result code 3 gets the old-version dialog; every other code shows a critical
				// error with the mapped message.
				if (service.resultCode == 3)
				{
					// バージョン違い
					LoginNewSceneWorker.ShowOldVersionErrorDialog();
				}
				else
				{
					SystemDialogManager.Instance.ShowCriticalError(message);
				}
			}
		}

		static public void QuickLogin()
		{
			if (Instance)
			{
				Instance.StartCoroutine(Instance.CoQuickLogin());
			}
		}

		/// <summary>
		/// Starts the same background login as CoRequest and finishes once QuickLoginTask.IsWorking
		/// is false.
		/// </summary>
		private IEnumerator CoQuickLogin()
		{
			// 裏ログインを行う.
			Instantiate(QuickLoginTaskPrefab);

			while (QuickLoginTask.IsWorking)
			{
				yield return null;
			}
		}

		public GameObject QuickLoginTaskPrefab;

		private static void DebugOutputResponseDetail(ProtocolServiceBase service)
		{
			string json;

			if (service.responseObject is GetBaseballSceneInfo.Response)
			{
				// sceneDataを除く
				GetBaseballSceneInfo.Response response = service.responseObject as GetBaseballSceneInfo.Response;
				// sceneData is nulled only while the JSON is built and then restored, so the
				// response object keeps its data.
				byte[] backup = response.sceneData;
				response.sceneData = null;
				json = JsonUtility.ToJson(service.responseObject);
				json += "\n\n※sceneDataはJSONから除外してnull表示になっています。";

				if (backup == null)
				{
					json += "sceneData = null";
				}
				else
				{
					json += "sceneData.length=" + backup.Length;
				}

				response.sceneData = backup;
			}
			else if (service.responseObject is ExecMultiApi.Response)
			{
				return;	// あまりに要素が長いので出力を回避する。
			}
			else
			{
				json = JsonUtility.ToJson(service.responseObject);
			}

			json = JsonUtility.DecodeEncodedNonAsciiCharacters(json);

			int max = 15000;

			if(json.Length < max)
			{
				return;
			}

			int pickup = 0;
			int number = 1;

			while (pickup < json.Length)
			{
				int length = Math.Min(json.Length - pickup, max);

				string part = json.Substring(pickup, length);
				pickup += part.Length;

				++number;
			}
		}

		private static void DebugOutputRequestDetail(ProtocolServiceBase service)
		{
			if (service is ExecMultiApi)
			{
				StringBuilder sb = new StringBuilder();
				ExecMultiApi multiApi = (ExecMultiApi)service;
				foreach (var api in multiApi.request.apiRequest)
				{
					sb.AppendLine("url=" + api.apiName);
					sb.AppendLine(api.apiParam.ToHexString());
				}
			}
			else
			{
				string _requestJson = JsonUtility.ToJson(service.requestObject);
			}
		}

		/// <summary>
		/// Each hash byte becomes two hex digits, then the string is upper-cased; for example, byte
		/// 0x0A gives "0A", and a 20-byte SHA-1 gives 40 characters.
		/// </summary>
		private string GetSHA1String(byte[] messageBytes)
		{
			SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
			byte[] hashBytes = sha1.ComputeHash(messageBytes);
			var s = string.Empty;
			foreach (var b in hashBytes)
			{
				s += string.Format("{0,0:x2}", b);
			}
			if (s == string.Empty)
			{
				return null;
			}

			return s.ToUpper();
		}

		/// <summary>
		/// ホストパターンを指定, 登録.
		/// </summary>
		public void SetHostPattern(HostPattern pattern, string host)
		{
			if (URLDic == null)
			{
				URLDic = new Dictionary<HostPattern, string>();
				URLDic.Add(HostPattern.Default,SystemSetting.Instance.domain);
			}

			// 書式にドメインを挿入してURLを生成. A host that names its scheme is kept as it is.
			string url = host.Contains("://") ? host : domainFomat.Replace("#", host);

			// Registering a pattern again overwrites its URL. A host without "://" replaces the #
			// in domainFomat, so it becomes an https URL.
			if (URLDic.ContainsKey(pattern))
			{
				URLDic[pattern] = url;
			}
			else
			{
				URLDic.Add(pattern, url);
			}
		}

		/// <summary>
		/// 複数ホストの情報をまとめて指定.
		/// </summary>
		public void SetHostPatterns(List<KeyValuePair<HostPattern, string>> hostList)
		{
			// A null or empty list leaves URLDic unchanged, so it is not created either.
			if(hostList == null)
			{
				return;
			}

			if(hostList.Count == 0)
			{
				return;
			}

			foreach(var host in hostList)
			{
				SetHostPattern(host.Key, host.Value);
			}
		}
		

		/// <summary>
		/// パターンを指定して、ホストのURLを取得.
		/// </summary>
		public string GetHostPattern(HostPattern pattern)
		{
			// On first use the configured domain is returned whatever the pattern; afterwards, an
			// unregistered pattern falls back to Default.
			if (URLDic == null)
			{
				string domain = SystemSetting.Instance.domain;
				URLDic = new Dictionary<HostPattern, string>();
				URLDic.Add(HostPattern.Default, domain);

				return domain;
			}

			if (URLDic.ContainsKey(pattern))
			{
				return URLDic[pattern];
			}
			else
			{
				return URLDic[HostPattern.Default];
			}
		}

		/// <summary>
		/// APIからホストパターンからURLを取得.
		/// </summary>
		private string GetHostPatternFromApiName(string url)
		{
			string[] split = url.Split(new char[]{'/'});

			// The second path segment is the lookup key when there is one. For example,
			// "user/login" looks up "login", "/user/login" looks up "user", and "login" looks up
			// itself.
			int type = split.Length >= 2 ? 1 : 0;

			ProtocolHostSpec hostInfo = ApplicationModel.Instance.GetProtocolHostSpec(split[type]);
			HostPattern pattern = HostPattern.Default;

			// An API with no host spec uses the Default host.
			if (hostInfo != null)
			{
				pattern = (HostPattern)hostInfo.HostPattern;
			}

			return GetHostPattern(pattern);
		}

		
		#endregion

		#region マルチガチャ用.

		/// <summary>
		/// 複数リクエスト.
		/// ※重複は除く
		/// </summary>
		public static ExecMultiApi RequestMulti(ProtocolServiceList serviceList, bool isBackground = false)
		{
			List<ApiInfo> requestList = new List<ApiInfo>();

			// リクエスト情報を作成.
			foreach (var service in serviceList)
			{
				// Each sub-request is packed on its own; one that fails to pack is silently left
				// out of the batch.
				try
				{
					ObjectPacker packer = new ObjectPacker();
					byte[] data = packer.Pack(service.requestObject);

					ApiInfo api = new ApiInfo
					{
						apiName = service.url,
						apiParam = data,
					};
					requestList.Add(api);
				}
				catch(Exception)
				{
					continue;
				}
			}

			// リクエストを生成して実行.
			ExecMultiApi multiApi = new ExecMultiApi();
			multiApi.request.apiRequest = requestList;

			// リクエスト成功時コールバック.
			multiApi.onReceiveResponse += (ProtocolServiceBase s) =>
			{
				// Success and error both route to RespondMulti, so each sub-service is updated
				// either way.
				RespondMulti(serviceList, multiApi);
			};

			// エラー時コールバック.
			multiApi.onReceiveResponseError += (ProtocolServiceBase s) =>
			{
				RespondMulti(serviceList, multiApi);
			};

			// Goes straight to CoRequest, so the timeout is always the default and cannot be
			// passed in.
			if (Instance)
			{
				Instance.StartCoroutine(Instance.CoRequest(multiApi, TimeoutSecondDefault, isBackground));
				return multiApi;
			}

			return null;
		}

		private static void RespondMulti(ProtocolServiceList serviceList, ExecMultiApi multiApi)
		{
			// With no response list, for example after a transport failure, no sub-service is
			// marked done.
			var response = multiApi.response.apiResponse;
			if (response == null)
			{
				return;
			}
			//通信結果を各プロトコルに反映させる.
			foreach (var service in serviceList)
			{
				// Matching is by URL, and the first matching entry wins. Two services with the
				// same URL both receive that first entry, and a service with no match is left
				// untouched.
				foreach (var param in response)
				{
					if (service.url != param.apiName)
					{
						continue;
					}

					service.isDone = true;
					try
					{
						ObjectPacker packer = new ObjectPacker();
						var response2 = (ProtocolResponse)packer.Unpack(service.responseObject.GetType(), param.apiParam);
						service.responseObject = response2;
						// isSuccess follows IsResultOk on the sub-response's own result code; a
						// sub-response that fails to unpack is marked unsuccessful.
						service.isSuccess = IsResultOk(response2.result);
						ProtocolMock.ModifyResponce(service);
					}
					catch (Exception)
					{
						service.isSuccess = false;
					}
					break;
				}
			}
		}
		#endregion

		#region コールバック登録関連.

		/// <summary>
		/// Serviceのリトライコールバック関数を登録する.
		/// </summary>
		public static void RegistCallBackOnRetry(ProtocolServiceBase service, Action<ProtocolServiceBase> onRetryService)
		{
			MonoBehaviourSingleton<ProtocolManager>.Instance.registCallBackOnRetry(service, onRetryService);
		}

		private void registCallBackOnRetry(ProtocolServiceBase service, Action<ProtocolServiceBase> onRetryService)
		{
			// One callback per service; registering again replaces the previous one.
			retryCallbackTable[service] = onRetryService;
		}
		#endregion

	}
}
