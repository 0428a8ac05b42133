namespace Zentenix.Define
{
    /// <summary>
    /// Unlike most of these definitions, Prizetype starts at 0.
    /// </summary>
    public class SpecialMedalPrize
    {
        /// <summary>
        /// Item=0 is also default(Prizetype), so an unset prize type reads as an item rather than
        /// as "no prize".
        /// </summary>
        public enum Prizetype
        {
            /// <summary>
            /// アイテム.
            /// </summary>
            Item = 0,

            /// <summary>
            /// 選手カード.
            /// </summary>
            Playercard = 1,

            /// <summary>
            /// 選手パラメーター.
            /// </summary>
            Yp = 2,

            /// <summary>
            /// 監督カード.
            /// </summary>
            Managercard = 3
        };
    }
}
