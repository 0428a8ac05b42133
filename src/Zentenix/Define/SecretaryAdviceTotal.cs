/*
 * Declares Result, a match outcome: win 0, lose 1 and draw 2, with win as the default.
 */
namespace Zentenix.Define
{
    public class SecretaryAdviceTotal
    {
        public SecretaryAdviceTotal()
        {
        }

        public enum Result {
            /** 勝利 */
            Win = 0,
            /** 敗北 */
            Lose = 1,
            /** 引き分け */
            Draw = 2
        }
    }
}
