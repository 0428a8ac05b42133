/*
 * Declares ChangeType, when the treasure box changes: every Saturday at 0 or at the end time at 1.
 */
namespace Zentenix.Define
{
    public class GuildTreasureBox
    {
        public GuildTreasureBox()
        {
        }

        public enum ChangeType {
            /** 毎週土曜0:00 */
            EverySaturday = 0,
            /** 終了時刻 */
            EndTime = 1
        }
    }
}
