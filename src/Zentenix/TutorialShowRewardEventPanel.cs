/*
 * Shows the tutorial reward player as a full big card. The card is built twice, once under each of
 * two holders, from the same player info and loader.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.BigCard;

namespace Zentenix
{
    /// <summary>
    /// チュートリアル用 報酬表示イベントパネル
    /// </summary>
    public class TutorialShowRewardEventPanel : EventPanel
    {
        public class ActionParam
        {
            public PlayerInfo RewardPlayer;
            public BigCardLoader Loader;
        }

        public GameObject CardHolder;
        public GameObject CardHolder2;

        private ActionParam actionParam;

        /// <summary>
        /// チュートリアル報酬獲得シーンの初期化
        /// </summary>
        public override void Action(object obj)
        {
            base.Action(obj);

            // Cast directly, so only an ActionParam is accepted, and it is kept in a field.
            this.actionParam = (ActionParam)obj;

            SetPlayerCard(CardHolder, this.actionParam.RewardPlayer, this.actionParam.Loader);
            SetPlayerCard(CardHolder2, this.actionParam.RewardPlayer, this.actionParam.Loader);
        }

        public void SetPlayerCard(GameObject parent, PlayerInfo playerInfo, BigCardLoader loader)
        {
            // The loader creates the card under parent and also supplies its assets. The assets
            // are set before the view data.
            GameObject prefGameObject = loader.CreateBigCard(parent);
            PlayerInfoExtends extend = new PlayerInfoExtends(playerInfo);
            var bigCard = prefGameObject.GetComponent<BigCardValues>();
            bigCard.SetAssets(loader);
            bigCard.SetViewData(extend, null, BigCardDispType.Full);
            
            // The remaining label is hidden on the reward card.
            bigCard.RemainingLabelHide();

            // チュートリアルに上限UPは無い
            bigCard.SetActiveGrossEffect(false);
        }
    }
}
