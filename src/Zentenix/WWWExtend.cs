/*
 * Wraps a UnityEngine.WWW request and adds a stall timeout and HTTP status parsing. The timeout
 * clock starts at construction and restarts whenever the observed progress changes, whether
 * through IsTimeout or the progress getter, so IsTimeout reports only a request that has made no
 * progress for timeoutSecond seconds. Setting retryCount scales timeoutSecond with the retry
 * number up to timeoutSecondMax. GetResponseStatusCode reads the STATUS response header and
 * otherwise takes the leading number of the error text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// WWWの拡張
    /// </summary>
    public class WWWExtend
    {
        /// <summary>
        /// These statics are read as each instance is created, so changing them affects only later
        /// instances.
        /// </summary>
        public static float TimeoutSecondDefault = 30f;
        public static float TimeoutSecondMax = 30f;
        UnityEngine.WWW www;
        float requestTime;
        /// <summary>
        /// Last progress value seen; starts at 0.
        /// </summary>
        float lastCheckProgress;

        public float timeoutSecond = TimeoutSecondDefault;
        public float timeoutSecondMax = TimeoutSecondMax;

        int _retryCount = 0;

        #region Constructor
        // 自前のインスタンスから自分を作る
        public WWWExtend(UnityEngine.WWW _www)
        {
            this.www = _www;
            Initialize();
        }

        // inheriting unity's Constructor
        public WWWExtend(string url)
        {
            www = new UnityEngine.WWW(url);
            Initialize();
        }

        public WWWExtend(string url, byte[] postData)
        {
            www = new UnityEngine.WWW(url, postData);
            Initialize();
        }

        public WWWExtend(string url, WWWForm form)
        {
            www = new UnityEngine.WWW(url, form);
            Initialize();
        }

        public WWWExtend(string url, byte[] postData, Dictionary<string, string> headers)
        {
            www = new UnityEngine.WWW(url, postData, headers);
            Initialize();
        }
        #endregion

        #region Parameter
        public string error
        {
            get
            {
                return www.error;
            }
        }
        public string url
        {
            get
            {
                return www.url;
            }
        }
        public bool isDone
        {
            get
            {
                return www.isDone;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                return www.assetBundle;
            }
        }
        public string text
        {
            get
            {
                return www.text;
            }
        }
        public Texture2D texture
        {
            get
            {
                return www.texture;
            }
        }
        public byte[] bytes
        {
            get
            {
                return www.bytes;
            }
        }
        public float progress
        {
            get
            {
                // Reading progress here also records a progress change and resets the timeout
                // clock, as IsTimeout does.
                if (lastCheckProgress != www.progress)
                {
                    // A change in progress restarts the timeout clock.
                    requestTime = ApplicationCore.SinceStartup;
                    lastCheckProgress = www.progress;
                }
                return www.progress;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// 独自実装で隠ぺいしているのでこちらメソッドを使用してください
        /// </summary>
        public static WWWExtend LoadFromCacheOrDownload(string url, Hash128 getAssetBundleHash, uint i)
        {
            // The WWW is created here and then wrapped, so the timeout clock starts at this call.
            UnityEngine.WWW tmpWww = UnityEngine.WWW.LoadFromCacheOrDownload(url, getAssetBundleHash, i);
            return new WWWExtend(tmpWww);
        }

        public void Dispose()
        {
            www.Dispose();
        }
        public void Initialize()
        {
            requestTime = ApplicationCore.SinceStartup;
        }
        public bool IsTimeout()
        {
            // 100％ダウンロード完了には残時間存在
            // 100%ダウンロード完了点時、タイムアウト判断しない
            // 100％ダウンロードしたリソースは解凍処理、100％完了を記録する
            if (this.www != null)
            {
                // When progress has changed, the clock restarts; a done request or progress above
                // 1 returns false right away without storing the value, so the next call sees a
                // change again.
                if (lastCheckProgress != www.progress)
                {
                    // 進行
                    requestTime = ApplicationCore.SinceStartup; // 進行更新開始

                    if (www.isDone || www.progress > 1.0f)
                    {
                        return false;
                    }
                    lastCheckProgress = www.progress;
                }
            }
            // With timeoutSecond 30, a last change at 100 s and a current time of 131 s, the
            // difference is 31 and this returns true; with a null www only this time check runs.
            double timeDifference = ApplicationCore.SinceStartup - requestTime;
            return timeDifference >= timeoutSecond;
        }

        public float elapsedTime
        {
            get
            {
                // Time since the last progress change or since construction, not since the request
                // began.
                return ApplicationCore.SinceStartup - requestTime;
            }
        }

        /// <summary>
        /// リトライ回数
        /// </summary>
        public int retryCount
        {
            set
            {
                _retryCount = value;
                // Uses the static default, not this instance's timeoutSecond: with the defaults of
                // 30 and 30, retryCount 2 gives min(90, 30) = 30, and a timeoutSecondMax of 120
                // would give 90.
                timeoutSecond = Mathf.Min(TimeoutSecondDefault * (_retryCount + 1), timeoutSecondMax);
            }
            get
            {
                return _retryCount;
            }
        }

        /// <summary>
        /// httpエラーステータスコードを取得する
        /// </summary>
        public int GetResponseStatusCode()
        {
            return GetResponseStatusCode(this.www);
        }
        
        /// <summary>
        /// httpエラーステータスコードを取得する
        /// </summary>
        public static int GetResponseStatusCode(WWW www)
        {
            // Returns 0 when nothing parses; if reading the headers throws, the error text is
            // parsed as a status line instead.
            string statusLine;
            try
            {
                if (www.responseHeaders == null)
                {
                    // 500などエラーのみあるものはここ
                    return parseErrorStatusCode(www.error);
                }

                if (!www.responseHeaders.TryGetValue("STATUS", out statusLine))
                {
                    return parseErrorStatusCode(www.error);
                }
            }
            catch (Exception)
            {
                return parseResponseStatusCode(www.error);
            }
            

            return parseResponseStatusCode(statusLine);
        }

        /// <summary>
        /// "STATUS"で取得できるテキストからステータスコードを抽出する
        /// </summary>
        private static int parseResponseStatusCode(String statusLine)
        {
            // "HTTP/1.1 200 OK" splits into three parts and gives 200; fewer than three
            // space-separated parts, or a non-numeric second part, gives 0.
            if (string.IsNullOrEmpty(statusLine))
            {
                return 0;
            }
            String[] status = statusLine.Split(' ');

            if (status.Length < 3)
            {
                return 0;
            }

            int statusCode = 0;
            if (!Int32.TryParse(status[1], out statusCode))
            {
                return 0;
            }
            return statusCode;
        }

        /// <summary>
        /// エラーテキストからステータスコードを抽出する
        /// </summary>
        private static int parseErrorStatusCode(String error)
        {
            // "404 Not Found" gives 404; a single word or a non-numeric first word gives 0.
            if (string.IsNullOrEmpty(error))
            {
                return 0;
            }
            String[] status = error.Split(' ');

            if (status.Length < 2)
            {
                return 0;
            }

            int statusCode = 0;
            if (!Int32.TryParse(status[0], out statusCode))
            {
                return 0;
            }
            return statusCode;
        }

        #endregion
    }

}
