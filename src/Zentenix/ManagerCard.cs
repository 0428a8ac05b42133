/*
 * Pairs a manager's master spec with its per-card info. The three-argument constructor stores the
 * ID as planLineId and copies rarity, remaining, power-up and overlap counts from a ManagerStatus.
 * BaseManagerCard instead fetches the spec from ApplicationModel by ID and fills fixed values.
 */
using System;

namespace Zentenix
{
    [Serializable]
    public class ManagerCard
    {
        public ManagerSpec spec;
        public ProtocolService.Param.ManagerCardInfo info;

        public ManagerCard()
        {
        }

        public ManagerCard(int managerId, ProtocolService.Param.ManagerStatus mstatus, ManagerSpec spec)
        {
            this.info = new ProtocolService.Param.ManagerCardInfo();
            this.info.planLineId = managerId;
            this.info.rarity = mstatus.rare;
            this.info.remaining = mstatus.remaining;
            this.info.powerupCount = mstatus.powerupCount;
            this.info.orverlapCount = mstatus.orverlapCount;
            this.spec = spec;
        }

        public ManagerCard(ManagerCard p)
        {
            this.spec = p.spec;
            this.info = p.info;
        }

        /// <summary>
        /// 仮のマネージャーIDでマスターから作成.
        /// </summary>
        /// <param name="managerId">マネージャーID</param>
        public void BaseManagerCard(int managerId)
        {
            // Reads Instance without an IsExist check, so ApplicationModel must exist when this is
            // called.
            ManagerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(managerId);
            this.info = new ProtocolService.Param.ManagerCardInfo();
            this.info.planLineId = managerId;
            // Fixed values: rarity 3, remaining 50 and zero overlap and power-up counts.
            this.info.rarity = 3;
            this.info.remaining = 50;
            this.info.orverlapCount = 0;
            this.info.powerupCount = 0;
            this.spec = spec;
        }
    }
}
