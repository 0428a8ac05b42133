using System;
using System.Linq;
using LitJson;

namespace Pnote
{
    /// <summary>
    /// Pnote Unity Util
    /// </summary>
    public static class PnoteUtil
    {
        public static readonly string TimeZone;
        public static readonly string PnoteOSType;
        public static readonly string Language;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static PnoteUtil()
        {
            TimeZone = GetTimeZone();
            PnoteOSType = GetPnoteOsType();
            Language = GetLanguage();
            PnoteUnity.Instance.Log("PnoteUtil initialized.");
        }

        /// <summary>
        /// Pnote MIDの取得
        /// </summary>
        /// <param name="mid">Pnote MID</param>
        /// <returns>
        /// <see cref="true"/>
        /// Pnote MIDを取得/<see cref="false"/>エラー
        /// </returns>
        public static bool TryGetPnoteMID(out string mid)
        {
            mid = string.Empty;
            return PnoteUtilAndroid.TryGetPnoteMID(out mid);
        }

        /// <summary>
        /// Get unix epoch time
        /// </summary>
        /// <returns>unix epoch time</returns>
        public static long GetEpochTime()
        {
            var now = DateTime.Now.ToUniversalTime();
            var timeSpan = now - PnoteUtil.UnixEpoch;
            return (long)timeSpan.TotalSeconds;
        }

        /// <summary>
        /// Get time zone
        /// </summary>
        /// <returns>time zone</returns>
        private static string GetTimeZone()
        {
            return DateTime.Now.ToString("zzz").Replace(":", string.Empty);
        }

        /// <summary>
        /// Get Pnote OS Type
        /// </summary>
        /// <returns>Pnote OS Type</returns>
        private static string GetPnoteOsType()
        {
            var pnoteOsType = string.Empty;
#if UNITY_IOS
            pnoteOsType = "1";
#elif UNITY_ANDROID
            pnoteOsType = "2";
#endif
            return pnoteOsType;
        }

        /// <summary>
        /// Get language
        /// </summary>
        /// <returns>language</returns>
        private static string GetLanguage()
        {
            switch (UnityEngine.Application.systemLanguage)
            {
                case UnityEngine.SystemLanguage.Japanese:
                    return "ja";
                case UnityEngine.SystemLanguage.Korean:
                    return "ko";
                case UnityEngine.SystemLanguage.English:
                    return "en";
                case UnityEngine.SystemLanguage.Chinese:
                    return "zh";
                default:
                    return string.Empty;
            }
        }

        #region LitJson Extensions

        public static bool KeyContains(JsonData jsonData, string key)
        {
            return jsonData.Keys.Contains(key);
        }

        public static bool ContainsJsonInt(JsonData jsonData, string key)
        {
            return PnoteUtil.KeyContains(jsonData, key) && jsonData[key] != null && jsonData[key].IsInt;
        }

        public static bool ContainsJsonString(JsonData jsonData, string key)
        {
            return PnoteUtil.KeyContains(jsonData, key) && jsonData[key] != null && jsonData[key].IsString;
        }

        public static int GetJsonInt(JsonData jsonData, string key)
        {
            JsonData getData;
            if (TryGetJsonData(jsonData, key, json => json.IsInt, out getData))
            {
                return (int)getData;
            }

            return 0;
        }

        public static string GetJsonString(JsonData jsonData, string key)
        {
            JsonData getData;
            if (TryGetJsonData(jsonData, key, json => json.IsString, out getData))
            {
                return (string)getData;
            }

            return string.Empty;
        }

        public static JsonData GetJsonArray(JsonData jsonData, string key)
        {
            JsonData getData;
            if (TryGetJsonData(jsonData, key, json => json.IsArray, out getData))
            {
                return getData;
            }

            return null;
        }

        private static bool TryGetJsonData(JsonData jsonData, string key, Predicate<JsonData> predicate, out JsonData getData)
        {
            getData = null;
            if (PnoteUtil.KeyContains(jsonData, key))
            {
                getData = jsonData[key];
                if ((getData != null) && (predicate != null) && (predicate(getData)))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    
    }
}
