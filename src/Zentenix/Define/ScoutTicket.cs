/*
 * Declares ticket rarity, normal 0 or rare 1, and ticket type 0 to 10. In Type the value is not
 * the star count: Cost6 is 1 and Cost10 is 5, so a star count cannot be read from the number.
 */
namespace Zentenix.Define
{
    public class ScoutTicket
    {
        public ScoutTicket()
        {
        }

        public enum TicketType {
            /** 通常 */
            Normal = 0,
            /** レア */
            Rare = 1
        }

        public enum Type {
            /** 通常 */
            Cost1 = 0,
            /** 星★6人 */
            Cost6 = 1,
            /** 星★7人 */
            Cost7 = 2,
            /** 星★8人 */
            Cost8 = 3,
            /** 星★9人 */
            Cost9 = 4,
            /** 星★10人 */
            Cost10 = 5,
            /** レジェンド */
            Regend = 6,
            /** ファン */
            Fan = 7,
            /** ポジション */
            Position = 8,
            /** ランダム */
            Random = 9,
            /** 監督スカウトチケット */
            Manager = 10
        }
    }
}
