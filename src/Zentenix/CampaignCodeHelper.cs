/*
 * Reads a campaign serial from the URL the app was opened with. The public method asks the
 * platform utility for that URL, and the private overload strips the known prefix.
 */
using UnityEngine;
using Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// キャンペーンコードを取り扱います
    /// </summary>
    public class CampaignCodeHelper
    {
        /// <summary>
        /// URLスキーム名
        /// </summary>
        private const string UrlSchemeKey = "URLScheme";
        private const string UrlSchemePrefix = "com.dorbetor.yakyutsuku.campaign://";

        /// <summary>
        /// キャンペーンコードを取得します
        /// </summary>
        public static string GetCampaignCode()
        {
            string urlScheme = ApplicationCore.Instance.PlatformUtility.GetUrlScheme();
            if(string.IsNullOrEmpty(urlScheme))
            {
                // A missing or empty URL gives string.Empty, the same result as a URL without the
                // prefix, so one empty check covers both cases.
                return string.Empty;
            }

            return GetCampaignCode(urlScheme);
        }

        /// <summary>
        /// キャンペーンコードをクリアします
        /// </summary>
        public static void DeleteCampaignCode()
        {
        }
        
        /// <summary>
        /// キャンペーンコードを取得します
        /// </summary>
        private static string GetCampaignCode(string url)
        {
            if (url.Contains(UrlSchemePrefix))
            {
                // The replaced text includes "?serial=", so the prefix followed by "?serial=ABC"
                // yields "ABC".
                return url.Replace("com.dorbetor.yakyutsuku.campaign://?serial=", string.Empty);
            }

            return string.Empty;
        }
    }
}
