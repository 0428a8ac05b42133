namespace Zentenix.Define
{
    /// <summary>
    /// スポンサー条件.
    /// </summary>
    public class Sponsor_condition
    {
        /// <summary>
        /// 効果対象.
        /// </summary>
        public enum EffectType
        {
            /// <summary>
            /// 球場.
            /// </summary>
            Stadium = 1,
            /// <summary>
            /// スカウト.
            /// </summary>
            Scout = 2,
            /// <summary>
            /// スキルボード.
            /// </summary>
            Skill = 3,
            /// <summary>
            /// サポートルーム.
            /// </summary>
            Support = 4,
            /// <summary>
            /// トレーニング.
            /// </summary>
            Train = 5,
            /// <summary>
            /// 留学.
            /// </summary>
            Study = 6,
            /// <summary>
            /// ファンクラブ.
            /// </summary>
            Fanclub = 7,
        }
    }
}
