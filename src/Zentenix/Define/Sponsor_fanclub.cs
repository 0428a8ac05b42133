namespace Zentenix.Define
{
    /// <summary>
    /// ファンクラブ(スポンサー).
    /// </summary>
    public class Sponsor_fanclub
    {
        /// <summary>
        /// 対象カテゴリ.
        /// </summary>
        public enum Category
        {
            /// <summary>
            /// 全体.
            /// </summary>
            Whole = 0,
            /// <summary>
            /// グッズ.
            /// </summary>
            Goods,
            /// <summary>
            /// 地域.
            /// </summary>
            Area,
        }
    }
}
