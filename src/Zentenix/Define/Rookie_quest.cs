/*
 * Declares the rookie quest category codes 0 to 3 and a RewardType with one member, Yp at 0;
 * Hometown at 2 has no description.
 */
namespace Zentenix.Define
{
    public class Rookie_quest
    {
        public Rookie_quest()
        {
        }

        public enum QuestCategory {
            /** チーム編成 */
            Teamorganization = 0,
            /** 開幕 */
            Pennant = 1,
            Hometown = 2,
            /** 解放 */
            Open = 3
        }

        public enum RewardType {
            /** 球団ポイント */
            Yp = 0
        }
    }
}
