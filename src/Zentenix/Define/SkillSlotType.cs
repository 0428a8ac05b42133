/*
 * Declares Type, the kinds of skill slot. The distinct values are 0 to 7, then 9, 10, 12, 14, 16,
 * 18 and 19 to 24. The remaining upper-case names alias Rarity, Abroad, Platinum or Default, so 8,
 * 11, 13, 15 and 17 have no member.
 */
namespace Zentenix.Define
{
    public class SkillSlotType
    {
        public SkillSlotType()
        {
        }

        public enum Type {
            Default = 0,
            /** 特訓素質(レア枠スロット) */
            Rarity = 1,
            /** 留学素質(種類は特訓素質と共通) */
            Abroad = 2,
            /** 転生素質 */
            Rebirth = 3,
            Sc = 4,
            /** プラチナクーポン素質 */
            Platinum = 5,
            /** 未開放素質 */
            NotOpen = 6,
            /// <summary>
            /// 7, not 0: NONE differs from DEFAULT, which equals Default.
            /// </summary>
            NONE = 7,
            RARITY_SS = Rarity,
            PLATINUM = Platinum,
            YENDA_SLAB = 9,
            LIMIT_BREAK = 10,
            FOREIGN_STUDY = Abroad,
            ENTRY_PURCHASE = 12,
            RARITY_UNTIL_A = Rarity,
            LIMIT_BRAKE = 14,
            STUDY_ABROAD = Abroad,
            TICKET = 16,
            PLATINUM_SCOUT = Platinum,
            OTHER = 18,
            LockRarityLeaderses = 19,
            DEFAULT = Default,
            LEGEND = 20,
            REVIVAL = 21,
            OPB = 22,
            ORIGINALCARD = 23,
            NORMAL = 24
        }
    }
}
