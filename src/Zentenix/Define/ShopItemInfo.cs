/*
 * Declares the unlock conditions and sale types of shop items. RookieCondition starts at 1 with
 * None meaning unlocked, plus upper-case aliases. Type runs 1 to 8, and 5 to 8 have no
 * description.
 */
namespace Zentenix.Define
{
    public class ShopItemInfo
    {
        public ShopItemInfo()
        {
        }

        public enum RookieCondition {
            /** 解放済み */
            None = 1,
            /** オーナーレベル */
            OwnerLevel = 2,
            /** リーグランク */
            LeagueRank = 3,
            /** 経過日数 */
            ElapsedDays = 4,
            LEVEL = OwnerLevel,
            LEAGUE = LeagueRank,
            DAYS = ElapsedDays
        }

        public enum Type {
            /** 通常 */
            Normal = 1,
            /** 1日1体まで */
            Oneday = 2,
            /** 1回のみ */
            Ever = 3,
            /** 毎日 */
            Repeat = 4,
            NORMAL_ENDLESS = 5,
            REPLACE = 6,
            TERM = 7,
            SALE = 8
        }
    }
}
