/*
 * Declares Type, the graph axes of secretary advice from 0 to 11. Most values come in fielder and
 * pitcher pairs, even then odd, such as 0 and 1 for team power and 10 and 11 for X. The exception
 * is 2 and 3, batting linkage and battery fit.
 */
namespace Zentenix.Define
{
    public class SecretaryAdviceGraphMinmax
    {
        public SecretaryAdviceGraphMinmax()
        {
        }

        public enum Type {
            /** 野手チーム力 */
            Fielderpower = 0,
            /** 投手チーム力 */
            Pitcherpower = 1,
            /** 打線連携度 */
            Battinglinkage = 2,
            /** バッテリー相性 */
            Batteryfit = 3,
            /** 野手総合素質 */
            Fielderskill = 4,
            /** 投手総合素質 */
            Pitcherskill = 5,
            /** 野手野球センス */
            Fielderteamcolor = 6,
            /** 投手野球センス */
            Pitcherteamcolor = 7,
            Fieldercondition = 8,
            Pitchercondition = 9,
            /** 野手Xの量 */
            Fielderx = 10,
            /** 投手Xの量 */
            Pitcherx = 11
        }
    }
}
