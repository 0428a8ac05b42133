namespace Zentenix.Define
{
    /// <summary>
    /// 練習カードセット抽選.
    /// </summary>
    public class Training_card_lot
    {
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
    }
}
