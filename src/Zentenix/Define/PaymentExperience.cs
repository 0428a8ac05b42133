/*
 * Declares Type, the kinds of paid experience from 1 to 10 with no gaps; the last three,
 * BaseballLevel, TownBuild and BuildingLevel, have no description.
 */
namespace Zentenix.Define
{
    public class PaymentExperience
    {
        public PaymentExperience()
        {
        }

        public enum Type {
            /** ドリームスカウト/-ガチャ */
            Scout = 1,
            /** 高額ガチャ */
            HighCost = 2,
            /** 特訓スカウト */
            RarityChance = 3,
            /** 素質増加 */
            CreateSkill = 4,
            /** はげましスカウト */
            Support = 5,
            /** ファンクラブ */
            Fanclub = 6,
            /** 留学派遣 */
            Studyabroad = 7,
            BaseballLevel = 8,
            TownBuild = 9,
            BuildingLevel = 10
        }
    }
}
