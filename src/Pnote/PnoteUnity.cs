/*
 * Registers the device with a remote message API and sends message, tag and counter requests, each
 * as a form POST signed with OAuth 1.0 HMAC-SHA1. The Send methods build a sorted parameter set
 * and pass it to AddPostRequest, which signs it immediately and enqueues the url, form and
 * Authorization header. Update dequeues one request only when none is in flight, and
 * SendPostRequest runs it as a coroutine that clears isConnecting when it ends. Nothing leaves the
 * queue until Settings and PlatformUtility are assigned, and an empty device token sets usePnote
 * to false, after which Update discards the queue. A single instance survives scene loads and is
 * exposed through Instance.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Pnote
{
    /// <summary>
    /// Pnote Unity Script
    /// </summary>
    public class PnoteUnity : MonoBehaviour
    {
        private const string BaseUrl = "https://api-pnote.noahapps.jp/";

        /// <summary>
        /// Endpoint paths appended to BaseUrl in AddPostRequest.
        /// </summary>
        private static class API
        {
            public const string DeviceRegist = "device/regist";
            public const string DeviceUnregist = "device/unregist";
            public const string MessageRegist = "message/regist";
            public const string TagRegist = "tag/regist";
            public const string MessageCounter = "message/counter";
        }

        /// <summary>
        /// Form field names shared by several requests; fields used by a single request are written
        /// inline.
        /// </summary>
        private static class APIParam
        {
            public const string DeviceIDKey = "device_id";
            public const string DeviceTokenKey = "device_token";
            public const string GUIDKey = "guid";
            public const string NoahID = "noah_id";
            public const string AppIDKey = "app_id";
            public const string AppVersionKey = "app_version";
            public const string OSKey = "os";
            public const string OSVersionKey = "os_version";
            public const string TimeZoneKey = "timezone";
            public const string LanguageKey = "language";
            public const string APIVersionKey = "api_version";
        }

        /// <summary>
        /// Sent as api_version in every request.
        /// </summary>
        private const string PnoteAPIVersion = "1.8.0";
        /// <summary>
        /// Seconds of real time SendPostRequest waits before abandoning a request.
        /// </summary>
        private const float Timeout = 30.0f;
        private const string LogPrefix = "[Pnote] ";
        [SerializeField]
        private bool usePnote = true;
        [SerializeField]
        private bool outputLog = true;

        private string deviceToken = string.Empty;
        /// <summary>
        /// Set once a non-empty token has been fetched; Start then reads the cached token instead
        /// of registering again.
        /// </summary>
        private bool isDeviceTokenUpdated = false;
        /// <summary>
        /// True while a SendPostRequest coroutine runs, so at most one request is on the network at
        /// a time.
        /// </summary>
        private bool isConnecting = false;

        private static PnoteUnity instance = null;
        public static PnoteUnity Instance { get { return instance; } }

        /// <summary>
        /// First in, first out, so requests go out in the order the Send methods were called.
        /// </summary>
        Queue<RequestParameter> requestParameters = new Queue<RequestParameter>();

        /// <summary>
        /// Holds one already-signed request; its signature and timestamp are fixed when it is
        /// created, not when it is sent.
        /// </summary>
        private class RequestParameter
        {
            private string url;
            private WWWForm form;
            public Dictionary<string, string> headers;

            public RequestParameter(string url, WWWForm form, Dictionary<string, string> headers)
            {
                this.url = url;
                this.form = form;
                this.headers = headers;
            }

            public string Url { get { return this.url; } }

            public WWWForm Form { get { return this.form; } }

            public Dictionary<string, string> Headers { get { return this.headers; } } 
        }

        /// <summary>
        /// The Send methods dereference Settings directly, so it must be assigned before any of
        /// them is called.
        /// </summary>
        public PnoteSettings Settings { get; set; }
        public com.dorbetor.Unity.Utility.ICommonPlatformUtility PlatformUtility { get; set; }

        #region MonoBehaviour

        /// <summary>
        /// Keeps the first instance as the singleton; a later one destroys its own GameObject and
        /// returns before it can overwrite instance.
        /// </summary>
        public void Awake()
        {
            if (instance != null)
            {
                Destroy(this.gameObject);
                return;
            }
            instance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }

        // Use this for initialization
        public void Start()
        {
            // If either dependency is still null at this point, no registration happens here.
            if (this.usePnote && (this.Settings != null) && (this.PlatformUtility != null))
            {
                if (this.isDeviceTokenUpdated)
                {
                    this.deviceToken = this.PlatformUtility.DeviceToken;
                    Log("DeviceToken: " + this.deviceToken);
                }
                else {
                    this.UpdateDeviceToken();
                }
            }
        }

        public void Update()
        {
            // At most one request per frame, and only after the previous coroutine has reset
            // isConnecting.
            if ((this.Settings != null) && (this.PlatformUtility != null) && (this.requestParameters.Count > 0) && !this.isConnecting)
            {
                if (this.usePnote)
                {
                    // Count - 1 is the number still waiting after this dequeue: with 3 queued it
                    // logs 2.
                    Log(string.Format("Send post request. ({0} Requests left)", this.requestParameters.Count - 1));

                    var param = this.requestParameters.Dequeue();
                    StartCoroutine(SendPostRequest(param.Url, param.Form, param.Headers));
                }
                else
                {
                    LogWarning("Pnote connection is disabled.(PnoteUnity.usePnote is false)");
                    // Clears everything queued so requests made while disabled are never sent
                    // later.
                    this.requestParameters.Clear();
                }
            }
        }

        /// <summary>
        /// アプリケーションが一時停止状態になった/アクティブになった時に呼び出される
        /// </summary>
        /// <param name="pause">アプリケーションがポーズ状態になったかどうか</param>
        /// <remarks>一時停止状態になった時点の世界情勢がわからないので、ここではアプリケーションがアクティブになったタイミングで呼び出しを行う。</remarks>
        public void OnApplicationPause(bool pause)
        {
            // Acts on resume only (pause is false), re-fetching the token and re-sending
            // device/regist each time the app returns to the foreground.
            if (this.usePnote && !pause)
            {
                this.UpdateDeviceToken();
            }
        }

        /// <summary>
        /// DeviceTokenの更新と再取得を行う。
        /// </summary>
        private void UpdateDeviceToken()
        {
            // Calls GetDeviceToken here, whereas Start reads the DeviceToken property.
            this.deviceToken = this.PlatformUtility.GetDeviceToken();

            if (!string.IsNullOrEmpty(this.deviceToken))
            {
                this.isDeviceTokenUpdated = true;
                Log("DeviceToken: " + this.deviceToken);

                this.SendDeviceRegist();
            }
            else
            {
                // Disables all later sending; Update will then clear the queue.
                this.usePnote = false;
                LogWarning("DeviceToken IsNullOrEmpty.");
            }
        }
        
        #endregion

        /// <summary>
        /// POST request (device/regist)
        /// </summary>
        private void SendDeviceRegist()
        {
            Log(API.DeviceRegist);

            var settings = this.Settings;
            var reqParams = new SortedDictionary<string, string>();
            reqParams.Add(APIParam.DeviceIDKey, settings.DeviceID);
            reqParams.Add(APIParam.DeviceTokenKey, this.deviceToken);
            reqParams.Add(APIParam.GUIDKey, settings.GUID);
            // noah_id is omitted when NoahID is null, so it is absent from both the form and the
            // signature.
            if (settings.NoahID != null)
            {
                reqParams.Add(APIParam.NoahID, settings.NoahID);
            }
            reqParams.Add(APIParam.AppIDKey, settings.Project.AppID);
            reqParams.Add(APIParam.AppVersionKey, settings.ClientVersion);
            reqParams.Add(APIParam.OSKey, PnoteUtil.PnoteOSType);
            reqParams.Add(APIParam.OSVersionKey, this.PlatformUtility.OsVersion);
            reqParams.Add(APIParam.TimeZoneKey, PnoteUtil.TimeZone);
            reqParams.Add(APIParam.LanguageKey, PnoteUtil.Language);
            reqParams.Add(APIParam.APIVersionKey, PnoteAPIVersion);
            // Enqueued before message/counter below, so the queue sends registration first.
            this.AddPostRequest(API.DeviceRegist, ref reqParams);

            // 他アプリで登録されたActiveDevice情報が端末内に残留しているためmidが存在しているかを問わずdevice/registを送信する。
            // Pnote MIDがあればmessage/counter も送信する
            string mid;
            // The counter request goes out only when a non-empty MID is returned; on Android the
            // lookup also calls the Java clear method after a successful read.
            if (PnoteUtil.TryGetPnoteMID(out mid))
            {
                Log("MID: " + mid);
                this.SendMessageCounter(mid);
            }
        }

        /// <summary>
        /// POST request (device/unregist)
        /// </summary>
        public void SendDeviceUnregist()
        {
            Log(API.DeviceUnregist);

            var settings = this.Settings;
            var reqParams = new SortedDictionary<string, string>();
            // Only three fields are sent, with no device token.
            reqParams.Add(APIParam.DeviceIDKey, settings.DeviceID);
            reqParams.Add(APIParam.AppIDKey, settings.Project.AppID);
            reqParams.Add(APIParam.APIVersionKey, PnoteAPIVersion);
            this.AddPostRequest(API.DeviceUnregist, ref reqParams);
        }

        /// <summary>
        /// POST request (message/regist)
        /// </summary>
        /// <param name="sReceiverId">受信者</param>
        /// <param name="sMessage">メッセージ</param>
        /// <param name="nBadge">バッジ数</param>
        /// <param name="sSound">サウンド設定情報</param>
        /// <param name="sLaunch">起動設定情報</param>
        public void SendMessageRegist(string sReceiverId, string sMessage, int nBadge = 1, string sSound = null, string sLaunch = null)
        {
            Log(API.MessageRegist);

            var settings = this.Settings;
            var reqParams = new SortedDictionary<string, string>();
            reqParams.Add(APIParam.AppIDKey, settings.Project.AppID);
            reqParams.Add(APIParam.APIVersionKey, PnoteAPIVersion);
            reqParams.Add("sender_guid", settings.GUID);
            reqParams.Add("receiver_guids", sReceiverId);
            reqParams.Add("message", sMessage);
            // badge is sent only for values above 1; the default 1, zero and negatives all leave
            // it out.
            if (nBadge > 1)
            {
                reqParams.Add("badge", nBadge.ToString());
            }
            // Null or empty sound and launch values are omitted rather than sent as empty fields.
            if (!string.IsNullOrEmpty(sSound))
            {
                reqParams.Add("sound", sSound);
            }
            if (!string.IsNullOrEmpty(sLaunch))
            {
                reqParams.Add("launch", sLaunch);
            }
            this.AddPostRequest(API.MessageRegist, ref reqParams);
        }

        /// <summary>
        /// POST request (message/counter)
        /// </summary>
        /// <param name="mid">Pnote MID</param>
        private void SendMessageCounter(string mid)
        {
            Log(API.MessageCounter);

            var settings = this.Settings;
            var reqParams = new SortedDictionary<string, string>();
            reqParams.Add(APIParam.AppIDKey, settings.Project.AppID);
            reqParams.Add("mid", mid);
            reqParams.Add(APIParam.OSKey, PnoteUtil.PnoteOSType);
            reqParams.Add(APIParam.APIVersionKey, PnoteAPIVersion);
            reqParams.Add(APIParam.DeviceIDKey, settings.DeviceID);
            this.AddPostRequest(API.MessageCounter, ref reqParams);
        }

        /// <summary>
        /// POST request (tag/regist) for int type
        /// </summary>
        /// <param name="tag1">tag1</param>
        /// <param name="tag2">tag2</param>
        /// <param name="tag3">tag3</param>
        /// <param name="tag4">tag4</param>
        /// <param name="tag5">tag5</param>
        public void SendTagRegist(int? tag1, int? tag2, int? tag3, int? tag4, int? tag5)
        {
            // Joins the five values into one comma list with a slot for each, leaving a slot empty
            // when its value is null: (1, null, 3, null, null) gives "1,,3,,".
            var tagArray = new int?[] { tag1, tag2, tag3, tag4, tag5 };
            var tagStr = string.Empty;
            for (var i = 0; i < tagArray.Length; i++)
            {
                if (tagArray[i].HasValue)
                {
                    tagStr += tagArray[i].ToString();
                }
                // A comma follows every slot but the last, so the string always contains four
                // commas.
                if (i < tagArray.Length - 1)
                {
                    tagStr += ",";
                }
            }
            this.SendTagRegist(tagStr);
        }

        /// <summary>
        /// POST request (tag/regist) for string type
        /// </summary>
        /// <param name="tags">tags</param>
        public void SendTagRegist(string tags)
        {
            Log(API.TagRegist);

            var settings = this.Settings;
            var reqParams = new SortedDictionary<string, string>();
            reqParams.Add(APIParam.AppIDKey, settings.Project.AppID);
            reqParams.Add(APIParam.DeviceIDKey, settings.DeviceID);
            reqParams.Add("tags", tags);
            reqParams.Add(APIParam.APIVersionKey, PnoteAPIVersion);
            this.AddPostRequest(API.TagRegist, ref reqParams);
        }

        /// <summary>
        /// Add Post Request Data
        /// </summary>
        /// <param name="reqParams">request parameter list</param>
        /// <returns>Post Request</returns>
        private void AddPostRequest(string api, ref SortedDictionary<string, string> reqParams)
        {
            // OAuth header parameter
            var url = BaseUrl + api;

            var settings = this.Settings;
            // Only the OAuth protocol parameters; the consumer key is the app ID and no token is
            // used. A fresh nonce and the current epoch-seconds timestamp make each signature
            // distinct.
            var oauthHeaderParams = new SortedDictionary<string, string>();
            oauthHeaderParams.Add("oauth_consumer_key", settings.Project.AppID);
            oauthHeaderParams.Add("oauth_signature_method", "HMAC-SHA1");
            oauthHeaderParams.Add("oauth_timestamp", PnoteUtil.GetEpochTime().ToString());
            oauthHeaderParams.Add("oauth_nonce", Guid.NewGuid().ToString());
            oauthHeaderParams.Add("oauth_version", "1.0");

            // The signature must cover the OAuth and request parameters together in one sorted
            // set; a request parameter with the same name as an oauth_ key would make Add throw on
            // the duplicate.
            var signatureParams = new SortedDictionary<string, string>();
            foreach (var kv in oauthHeaderParams) { signatureParams.Add(kv.Key, kv.Value); }
            foreach (var kv in reqParams) { signatureParams.Add(kv.Key, kv.Value); }

            // Signature base string creation
            var baseString = CreateSignatureBaseString("POST", url, signatureParams);

            // Signature
            var key = settings.Project.SecretKey + "&";
            // The signing key is the secret followed by "&" with an empty token secret, the OAuth
            // 1.0 form when no token is used. The digest is Base64 encoded and added last, so it
            // is not part of what it signs.
            using (var hmacsha1 = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
            {
                var sig = Convert.ToBase64String(hmacsha1.ComputeHash(Encoding.UTF8.GetBytes(baseString)));
                oauthHeaderParams.Add("oauth_signature", sig);
            }

            WWWForm form = new WWWForm();
            var headers = new Dictionary<string, string>();
            // Only OAuth parameters go in the header; request parameters travel in the form body.
            headers.Add("Authorization", CreateAuthorizationHeader(oauthHeaderParams));

            foreach (var kv in reqParams)
            {
                // Null values are left out of the form and logged.
                if (kv.Value != null)
                {
                    form.AddField(kv.Key, kv.Value);
                }
                else
                {
                    Log(kv.Key + " = null.");
                }
            }
            // Nothing is sent here; Update picks the request up on a later frame.
            this.requestParameters.Enqueue(new RequestParameter(url, form, headers));
        }
        
        /// <summary>
        /// Signature base string creation
        /// </summary>
        /// <param name="method">API method</param>
        /// <param name="baseURL">API server URL</param>
        /// <param name="signatureParams">API parameters of the sort</param>
        /// <returns>signature</returns>
        private static string CreateSignatureBaseString(string method, string baseURL, SortedDictionary<string, string> signatureParams)
        {
            // Add All parameters
            var paramsString = RetreaveParams(signatureParams);
            // Builds METHOD&url&params with the URL and the whole parameter string escaped again,
            // so the "&" and "=" joining parameters become %26 and %3D, and a %20 becomes %2520.
            var returnStr = string.Format("{0}&{1}&{2}", method, WWW.EscapeURL(baseURL), WWW.EscapeURL(paramsString));
            // NG    OK
            // %3a → %3A
            // %2f → %2F
            returnStr = Regex.Replace(returnStr, "(%[0-9a-f][0-9a-f])", c => c.Value.ToUpper());
            return returnStr;
        }

        /// <summary>
        /// Signature base string generation utility method
        /// </summary>
        /// <param name="signatureParams">API parameters of the sort</param>
        /// <returns>Result of the generation of the string</returns>
        private static string RetreaveParams(SortedDictionary<string, string> signatureParams)
        {
            // Joins key=value pairs with "&" in the dictionary's sorted key order; only the values
            // are escaped, and keys are used as they are, e.g. "a=1&b=x%20y".
            var returnStr = string.Empty;
            foreach (KeyValuePair<string, string> kv in signatureParams)
            {
                if (returnStr.Equals(string.Empty))
                {
                    returnStr += kv.Key + "=" + WWW.EscapeURL(kv.Value);
                }
                else
                {
                    returnStr += "&" + kv.Key + "=" + WWW.EscapeURL(kv.Value);
                }
            }
            // NG    OK
            // %3a → %3A
            // %2f → %2F
            returnStr = Regex.Replace(returnStr, "(%[0-9a-f][0-9a-f])", c => c.Value.ToUpper());
            // NG    OK
            // +   → %20
            if (returnStr.IndexOf("+") >= 0)
            {
                returnStr = returnStr.Replace("+", "%20");
            }
            return returnStr;
        }

        /// <summary>
        /// Create an Authorization header
        /// OAuth API for the authentication header
        /// </summary>
        /// <param name="OAuthHeaderParams">OAuth authentication service header</param>
        /// <returns></returns>
        private string CreateAuthorizationHeader(SortedDictionary<string, string> OAuthHeaderParams)
        {
            // Produces OAuth key="value", key="value" with both sides escaped and hex digits
            // uppercased.
            var builder = new StringBuilder("OAuth ");
            var returnStr = string.Empty;
            foreach (var kv in OAuthHeaderParams)
            {
                var tmp = string.Format("{0}=\"{1}\", ", WWW.EscapeURL(kv.Key), WWW.EscapeURL(kv.Value));
                // NG    OK
                // %3a → %3A
                // %2f → %2F
                tmp = Regex.Replace(tmp, "(%[0-9a-f][0-9a-f])", c => c.Value.ToUpper());
                builder.Append(tmp);
            }
            // Drops the trailing ", " left by the last pair; the dictionary holds six entries
            // here, so the text is always longer than "OAuth ".
            builder.Remove(builder.Length - 2, 2);
            returnStr = builder.ToString();
            return returnStr;
        }
                
        /// <summary>
        /// POST request
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="form">form</param>
        /// <param name="headers">headers</param>
        /// <returns>response</returns>
        private IEnumerator SendPostRequest(string url, WWWForm form, Dictionary<string, string> headers)
        {
            // Set first so Update starts no second request while this one waits.
            this.isConnecting = true;
            float requestTime;
            Log("Post request start.");
            // POSTs the form's encoded bytes with the Authorization header; the using block
            // disposes the WWW both on completion and on the timeout exit, since yield break runs
            // its finally.
            using (var www = new WWW(url, form.data, headers))
            {
                requestTime = Time.realtimeSinceStartup;
                while (!www.isDone)
                {
                    // Elapsed time comes from realtimeSinceStartup, so Time.timeScale does not
                    // stretch the 30-second limit.
                    if ((Time.realtimeSinceStartup - requestTime) >= Timeout)
                    {
                        LogWarning("Request timeout.");
                        // Must be reset here because yield break skips the final assignment below,
                        // and without it Update would never start another request.
                        this.isConnecting = false;
                        yield break;
                    }
                    yield return null;
                }
                Log(string.Format("Post request finish. (Elapsed Time: {0})", Time.realtimeSinceStartup - requestTime));

                // Transport errors are only logged; a failed request is not queued again.
                if (string.IsNullOrEmpty(www.error))
                {
                    try
                    {
                        // Parse failures, including bodies that are not JSON, are caught and
                        // logged so that isConnecting is still reset afterwards.
                        ParseResponse(www.text);
                    }
                    catch (Exception ex)
                    {
                        LogWarning("Can't parse response: " + ex.Message);
                    }
                }
                else
                {
                    LogWarning(www.error);
                }
            }
            this.isConnecting = false;
        }

        /// <summary>
        /// Parse response
        /// </summary>
        /// <param name="response">response</param>
        private void ParseResponse(string response)
        {
            var status = string.Empty;
            // -1 stands for a missing or unreadable status, so such responses take the
            // error-logging path below.
            var statusCode = -1;
            string log;
            var jsonObj = JsonMapper.ToObject(response);
            // The status may arrive as a JSON string or a number; both fill statusCode and status,
            // so "0" and 0 each give 0.
            if (PnoteUtil.ContainsJsonString(jsonObj, "status"))
            {
                status = PnoteUtil.GetJsonString(jsonObj, "status");
                if (!int.TryParse(status, out statusCode))
                {
                    LogWarning("Can't parse response status: " + status);
                    statusCode = -1;
                }
            }
            else if (PnoteUtil.ContainsJsonInt(jsonObj, "status"))
            {
                statusCode = PnoteUtil.GetJsonInt(jsonObj, "status");
                status = statusCode.ToString();
            }
            log = "Response status : " + status;
            Log(log);

            // 0 means success; any other value logs each entry of the errors array as "code :
            // message", with 0 and "" for missing fields.
            if (statusCode != 0)
            {
                var errors = PnoteUtil.GetJsonArray(jsonObj, "errors");
                if (errors != null)
                {
                    for (var i = 0; i < errors.Count; i++)
                    {
                        var e = errors[i];
                        var code = PnoteUtil.GetJsonInt(e, "code");
                        var message = PnoteUtil.GetJsonString(e, "message");
                        log = code.ToString() + " : " + message;
                        LogWarning(log);
                    }
                }
            }
        }

        #region Log

        /// <summary>
        /// Public so other classes can log through Instance with the same prefix and the same
        /// outputLog switch.
        /// </summary>
        public void Log(string message)
        {
            if (this.outputLog)
            {
                Debug.Log(LogPrefix + message);
            }
        }

        public void LogWarning(string message)
        {
            if (this.outputLog)
            {
                Debug.LogWarning(LogPrefix + message);
            }
        }

        public void LogError(string message)
        {
            if (this.outputLog)
            {
                Debug.LogError(LogPrefix + message);
            }
        }

        #endregion

    }
}
