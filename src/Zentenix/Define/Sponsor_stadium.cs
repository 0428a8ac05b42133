namespace Zentenix.Define
{
    /// <summary>
    /// 球場（スポンサー）.
    /// </summary>
    public class Sponsor_stadium
    {
        /// <summary>
        /// スポンサー球場種別.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 観客数.
            /// </summary>
            Spect = 1,

            /// <summary>
            /// 収入率.
            /// </summary>
            Income,
        }
    }
}
