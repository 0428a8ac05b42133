/*
 * Declares the correction direction, target and type of practice effect details. Target uses the
 * same numbers as Keyword.Point: fielder 1, pitcher 2, all 3 and both 4. Type runs 1 to 7,
 * combining fielder, pitcher and other categories.
 */
namespace Zentenix.Define
{
    public class Practice_effect_detail
    {
        public Practice_effect_detail()
        {
        }

        public enum Correction {
            /** 上 */
            Up = 1
        }

        public enum Target {
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2,
            /** 全員 */
            All = 3,
            /** 両方 */
            Common = 4
        }

        public enum Type {
            /** 野手 */
            Fielder = 1,
            /** 投手 */
            Pitcher = 2,
            /** その他 */
            Others = 3,
            /** 野手+その他 */
            FielderOthers = 4,
            /** 投手+その他 */
            PitcherOthers = 5,
            /** ミス値 */
            Miss = 6,
            /** 共通 */
            Common = 7
        }
    }
}
