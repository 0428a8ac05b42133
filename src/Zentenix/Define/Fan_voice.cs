/*
 * Declares the categories and subcategories of fan voice lines. Category runs 0 to 4, and
 * SubCategory covers season halves and player popularity grades.
 */
namespace Zentenix.Define
{
    public class Fan_voice
    {
        public Fan_voice()
        {
        }

        public enum Category {
            /** プランに対する反応 */
            ResponseForPlan = 0,
            /** 満足度を含む発言 */
            Satisfaction = 1,
            /** 新しいプランの提案 */
            NewPlan = 2,
            /** プランに対する要望 */
            DemandPlan = 3,
            /** おまけ口パク */
            LipTalk = 4
        }

        /// <summary>
        /// None and SeasonFirstHalfHigh both have the value 0, so they compare equal, cannot be
        /// separate case labels in one switch, and ToString of 0 may return either name; the other
        /// members run 1 to 8.
        /// </summary>
        public enum SubCategory {
            /** なし */
            None = 0,
            /** シーズン前半：高い（全選手不人気or人気選手） */
            SeasonFirstHalfHigh = 0,
            /** シーズン前半：高くない（全選手不人気or人気選手） */
            SeasonFirstHalfNotHigh = 1,
            /** シーズン後半：高い（全選手不人気or人気選手） */
            SeasonSecondHalfHigh = 2,
            /** シーズン後半：高くない（全選手不人気or人気選手） */
            SeasonSecondHalfNotHigh = 3,
            /** シーズン後半：普通（全選手不人気or人気選手） */
            SeasonSecondHalfMiddle = 4,
            /** シーズン後半：低い（全選手不人気or人気選手） */
            SeasonSecondHalfLow = 5,
            /** プレイヤー人気A */
            PlayerPopularityA = 6,
            /** プレイヤー人気B */
            PlayerPopularityB = 7,
            /** プレイヤー人気C */
            PlayerPopularityC = 8
        }
    }
}
