/*
 * Declares the condition type and player type for original player images. Conditions run 0 to 5,
 * catcher and then four pitching arm angles, and the player type is fielder 1 or pitcher 2.
 */
namespace Zentenix.Define
{
    public class OriginalPlayerImage
    {
        public OriginalPlayerImage()
        {
        }

        public enum Conditiontype {
            /** なし */
            None = 0,
            /** 捕手 */
            Catcher = 1,
            /** オーバースロー */
            Overthrow = 2,
            /** スリークォーター */
            Threequarter = 3,
            /** サイドスロー */
            Sidearm = 4,
            /** アンダースロー */
            Submarine = 5
        }

        public enum Playertype {
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2
        }
    }
}
