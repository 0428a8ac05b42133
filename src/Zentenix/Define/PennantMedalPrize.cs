/*
 * Declares stock reset timing and whether a pennant medal prize is limited; here Week is 1 and
 * Month is 2, one lower than in MedalPrize.Stockresettiming.
 */
namespace Zentenix.Define
{
    public class PennantMedalPrize
    {
        public PennantMedalPrize()
        {
        }

        public enum Stockresettiming {
            /** 保有数リセットなし */
            None = 0,
            /** 毎週 */
            Week = 1,
            /** 毎月 */
            Month = 2
        }

        public enum Type {
            /** 数量限定なし */
            Normal = 0,
            /** 数量限定あり */
            Limited = 1
        }
    }
}
