/*
 * Declares Type for revival players: Normal at 0 and Event at 1.
 */
namespace Zentenix.Define
{
    public class RevivalPlayerInfo
    {
        public RevivalPlayerInfo()
        {
        }

        public enum Type {
            /** 通常 */
            Normal = 0,
            Event = 1
        }
    }
}
