/*
 * Declares RewardType for achieved rewards: guild reward at 1 and personal reward at 2.
 */
namespace Zentenix.Define
{
    public class GvgEventPickupAchievedReward
    {
        public GvgEventPickupAchievedReward()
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
