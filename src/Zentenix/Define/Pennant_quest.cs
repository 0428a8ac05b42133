/*
 * Declares the clear conditions, quest categories and reward types of pennant quests, all starting
 * at 0. ClearCondition and QuestCategory both use Victorynum for 0 and Ranking for 1. They are
 * separate types, so a value moves from one to the other only by a cast.
 */
namespace Zentenix.Define
{
    public class Pennant_quest
    {
        public Pennant_quest()
        {
        }

        public enum ClearCondition {
            /** 勝利数 */
            Victorynum = 0,
            /** 順位（前後期1位・2位) */
            Ranking = 1,
            Battingavg = 2,
            /** ホームラン数 */
            Homerun = 3,
            /** 得点 */
            Score = 4,
            /** 盗塁 */
            Stolenbase = 5,
            /** 守備率 */
            Defenceper = 6
        }

        public enum QuestCategory {
            /** 勝利数獲得（完全クリアで5個獲得） */
            Victorynum = 0,
            /** 順位獲得（リーグ１位・２位） */
            Ranking = 1,
            /** 記録獲得（シーズンタイトル） */
            Record = 2
        }

        public enum RewardType {
            /** 球団ポイント */
            Yp = 0,
            /** スカウトポイント */
            Sp = 1,
            /** ドリームコイン */
            Yc = 2,
            /** アイテム */
            Item = 3
        }
    }
}
