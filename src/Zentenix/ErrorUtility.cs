/*
 * Treats an error as not found when its trimmed text starts with "404", "not found" or "Couldn't
 * open file"; the checks are case-sensitive and null or empty text gives false.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// エラーハンドリングのユーティリティクラス
    /// </summary>
    public class ErrorUtility
    {
        /// <summary>
        /// 404 Not Found の例外
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool Is404NotFound(string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                return false;
            }
            // Trimming lets " 404 Not Found" match.
            var trimstr = error.Trim();
            if (trimstr.StartsWith("404"))
            {
                return true;
            }
            if (trimstr.StartsWith("not found"))
            {
                return true;
            }
            if (trimstr.StartsWith("Couldn't open file"))
            {
                return true;
            }
            return false;
        }
    }
}
