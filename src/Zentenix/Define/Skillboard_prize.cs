namespace Zentenix.Define
{
    /// <summary>
    /// スキルボード賞品.
    /// </summary>
    public class Skillboard_prize
    {
        /// <summary>
        /// 賞品種別.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 小.
            /// </summary>
            Small = 1,
            /// <summary>
            /// 中.
            /// </summary>
            Medium = 2,
            /// <summary>
            /// 大.
            /// </summary>
            Large = 3,
        };
    }
}
