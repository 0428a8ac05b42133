namespace Zentenix.Define
{
    /// <summary>
    /// トレーニング（スポンサー）.
    /// </summary>
    public class Sponsor_train
    {
        /// <summary>
        /// スポンサー種別.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 全体.
            /// </summary>
            Whole = 0,

            /// <summary>
            /// 投手.
            /// </summary>
            Pitcher,

            /// <summary>
            /// 守備.
            /// </summary>
            Defense,

            /// <summary>
            /// 打者.
            /// </summary>
            Batter,
        }
    }
}
