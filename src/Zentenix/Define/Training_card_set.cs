namespace Zentenix.Define
{
    /// <summary>
    /// 練習カードセット.
    /// </summary>
    public class Training_card_set
    {
        /// <summary>
        /// カードセット種別.
        /// </summary>
        public enum Cardsettype
        {
            /// <summary>
            /// 通常セット.
            /// </summary>
            Normal,

            /// <summary>
            /// 特殊セット.
            /// </summary>
            Special
        }

        /// <summary>
        /// カード種別.
        /// </summary>
        public enum Cardtype
        {
            /// <summary>
            /// なし.
            /// </summary>
            None = 0,

            /// <summary>
            /// 守備.
            /// </summary>
            Defense = 1,

            /// <summary>
            /// 精神.
            /// </summary>
            Emotional = 2,

            /// <summary>
            /// 流し打ち.
            /// </summary>
            Nicehit = 3,

            /// <summary>
            /// 長打.
            /// </summary>
            Longhit = 4,

            /// <summary>
            /// 俊足.
            /// </summary>
            Running = 5,

            /// <summary>
            /// 小技.
            /// </summary>
            Bunt = 6,

            /// <summary>
            /// 適性.
            /// </summary>
            Proper = 7,

            /// <summary>
            /// 球速.
            /// </summary>
            Ballspeed = 8,

            /// <summary>
            /// 球威.
            /// </summary>
            Ballpower = 9,

            /// <summary>
            /// スタミナ.
            /// </summary>
            Physical = 10,

            /// <summary>
            /// 縦変化球.
            /// </summary>
            Verticalbreakingball = 11,

            /// <summary>
            /// 横変化球.
            /// </summary>
            Horizontalbreakingball = 12,

            /// <summary>
            /// 制球.
            /// </summary>
            Ballcontrol = 13,
        }

        /// <summary>
        /// 選手種別.
        /// </summary>
        public enum Playertype
        {
            /// <summary>
            /// 野手.
            /// </summary>
            Fielder = 1,

            /// <summary>
            /// 投手.
            /// </summary>
            Pitcher
        }
    }
}
