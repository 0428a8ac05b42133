/*
 * Declares the keyword genre, target point and acquisition type codes. Genre and Point start at 1,
 * so their default 0 has no name, while Type has None at 0 as its default.
 */
namespace Zentenix.Define
{
    public class Keyword
    {
        public Keyword()
        {
        }

        public enum Genre {
            /** 設備キーワード */
            Facility = 1,
            /** 選手キーワード */
            Player = 2,
            /** 応援キーワード */
            Timing = 3,
            /** 練習キーワード */
            Practice = 4
        }

        public enum Point {
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2,
            /** 全員 */
            Whole = 3,
            /** 両方 */
            Common = 4
        }

        public enum Type {
            /** 通常 */
            None = 0,
            /** 毎日入手 */
            Daily = 1,
            /** アイテム使用 */
            Item = 2
        }
    }
}
