namespace Zentenix.Define
{
    /// <summary>
    /// スキルボードインフォ.
    /// </summary>
    public class Skillboard_info
    {
        /// <summary>
        /// 種別.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 野手.
            /// </summary>
            Fielder = 1,
            /// <summary>
            /// 投手.
            /// </summary>
            Pitcher = 2,
            /// <summary>
            /// スペシャル.
            /// </summary>
            Special = 3,
        };
    }
}
