/*
 * Declares Type, the scout pack image kind from 1 to 7 with no gaps; 0 has no member, so an unset
 * field names none.
 */
namespace Zentenix.Define
{
    public class ScoutPackImage
    {
        public ScoutPackImage()
        {
        }

        public enum Type {
            /** 通常 */
            Normal = 1,
            /** 特別応援 */
            Special = 2,
            /** チケット */
            Ticket = 3,
            /** おまけ */
            Bonus = 4,
            /** 復活ガチャ */
            Revival = 5,
            /** オリジナル */
            Original = 6,
            /** メダルガチャ */
            Medal = 7
        }
    }
}
