using System;

namespace Zentenix
{
    /// <summary>
    /// 日付と時刻の取り扱いを提供するプロキシーです。
    ///
    /// 既存の手続きとの整合性を保つため、戻り値はそのまま返却される事を前提とします。
    /// </summary>
    public class DateTimeUtility {

        /// <summary>
        /// DateTime のスタイルを定義します。
        /// </summary>
        public enum Style
        {
            /// <summary>yyyy/MM/dd HH:mm:ss形式</summary>
            yyyyMMddHHmmss_diagonal,
            /// <summary>YYYY-MM-DD HH:MM:SS 形式</summary>
            yyyyMMddHHmmss_hyphen
        }


        /// <summary>
        /// 指定文字列を DateTime 型へ変換します。
        /// </summary>
        /// <param name="str">変換対象文字列</param>
        /// <param name="style">変換後フォーマット</param>
        /// <returns>変換後 DateTime 型 / 変更できなかった場合は DateTime.MinValue</returns>
        public static DateTime ToDateTime(string str, Style style)
        {
            if (style == Style.yyyyMMddHHmmss_diagonal) //yyyy/MM/dd HH:mm:ss形式
            {
                DateTime dateTime;
                // The invariant culture keeps "/" and ":" literal, whatever the device's culture.
                if (DateTime.TryParseExact( str , "yyyy/MM/dd HH:mm:ss" ,
                    System.Globalization.CultureInfo.InvariantCulture , System.Globalization.DateTimeStyles.None , out dateTime ))
                {
                    return dateTime;
                }
            }

            if (style == Style.yyyyMMddHHmmss_hyphen) // YYYY-MM-DD HH:MM:SS 形式
            {
                DateTime dateTime;
                if (DateTime.TryParseExact(str, "yyyy-MM-dd HH:mm:ss" ,
                    null, System.Globalization.DateTimeStyles.None, out dateTime))
                {
                    return dateTime;
                }
            }

            // Failure gives default(DateTime), equal to DateTime.MinValue, as the summary
            // promises; callers must test for it.
            return new DateTime();
        }


        /// <summary>
        /// 指定文字列を指定形式の日付へ変換し返却します。
        /// </summary>
        /// <param name="str">変換対象文字列</param>
        /// <param name="style">変換後フォーマット</param>
        /// <returns>MM/dd HH:mm形式</returns>
        public static string ToDiagonalWithoutSeconds(string str, Style style)
        {
            // An unparsable string prints as "01/01 00:00" rather than failing.
            return DateTimeUtility.ToDateTime(str, style).ToString("MM/dd HH:mm");
        }
    }
}
