/*
 * Declares Gift, the grade of a present, from Normal at 0 through Genius at 2.
 */
namespace Zentenix.Define
{
    public class Gift_comment
    {
        public Gift_comment()
        {
        }

        public enum Gift {
            /** 通常 */
            Normal = 0,
            /** 好プレゼント */
            Brilliant = 1,
            /** 神プレゼント */
            Genius = 2
        }
    }
}
