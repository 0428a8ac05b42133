/*
 * Declares Rewardtype, the ranked reward kinds numbered from 0: medal, item, player card and
 * manager card, with medal as the default.
 */
namespace Zentenix.Define
{
    public class ExciteMatchRankedReward
    {
        public ExciteMatchRankedReward()
        {
        }

        public enum Rewardtype {
            /** メダル */
            Medal = 0,
            /** アイテム */
            Item = 1,
            /** プレイヤーカード */
            Playercard = 2,
            /** 監督カード */
            Managercard = 3
        }
    }
}
