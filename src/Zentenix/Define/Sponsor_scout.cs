namespace Zentenix.Define
{
    /// <summary>
    /// スポンサー: スカウト.
    /// </summary>
    public class Sponsor_scout
    {
        /// <summary>
        /// 種類.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 割引券.
            /// </summary>
            Discount = 1,

            /// <summary>
            /// チケット.
            /// </summary>
            Ticket
        }
    }
}
