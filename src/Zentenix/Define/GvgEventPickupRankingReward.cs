/*
 * Declares RewardType for ranking rewards, with the same numbers: guild 1 and personal 2.
 */
namespace Zentenix.Define
{
    public class GvgEventPickupRankingReward
    {
        public GvgEventPickupRankingReward()
        {
        }

        public enum RewardType {
            /** ギルド報酬 */
            Guild = 1,
            /** 個人報酬 */
            Personal = 2
        }
    }
}
