/*
 * Declares RareType rarity grades 1 to 3; NORMAL, RARE, S_RARE, C, R and SR are aliases of them,
 * and SP alone takes 7.
 */
namespace Zentenix.Define
{
    public class GachaProbability
    {
        public GachaProbability()
        {
        }

        public enum RareType {
            /** Normal */
            Normal = 1,
            /** Rare */
            Rare = 2,
            /** SRare */
            SRare = 3,
            NORMAL = Normal,
            RARE = Rare,
            S_RARE = SRare,
            C = Normal,
            R = Rare,
            SR = SRare,
            SP = 7
        }
    }
}
