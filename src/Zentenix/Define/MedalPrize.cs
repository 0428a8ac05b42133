/*
 * Declares Stockresettiming, when held medal stock resets: no reset at 0, then daily 1, weekly 2
 * and monthly 3.
 */
namespace Zentenix.Define
{
    public class MedalPrize
    {
        public MedalPrize()
        {
        }

        public enum Stockresettiming {
            /** 保有数リセットなし */
            None = 0,
            /** 毎日 */
            Day = 1,
            /** 毎週 */
            Week = 2,
            /** 毎月 */
            Month = 3
        }
    }
}
