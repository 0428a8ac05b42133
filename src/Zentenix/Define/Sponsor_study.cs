namespace Zentenix.Define
{
    /// <summary>
    /// スポンサー: 留学.
    /// </summary>
    public class Sponsor_study
    {

        /// <summary>
        /// 対象大陸.
        /// </summary>
        public enum Continent
        {
            /// <summary>
            /// 全体.
            /// </summary>
            Whole = 0,
            /// <summary>
            /// アジア.
            /// </summary>
            Asia,
            /// <summary>
            /// 北米.
            /// </summary>
            NorthAmerica,
            /// <summary>
            /// 南米.
            /// </summary>
            SouthAmerica,
            /// <summary>
            /// ヨーロッパ.
            /// </summary>
            Europe,
        }
    }
}
