namespace Zentenix.Define
{
    /// <summary>
    /// スポンサー効果対象: スキル.
    /// </summary>
    public class Sponsor_skill
    {
        /// <summary>
        /// 対象.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// インスピレーション.
            /// </summary>
            Inspiration = 1,

            /// <summary>
            /// スキルボード.
            /// </summary>
            Skillboard
        }
    }
}
