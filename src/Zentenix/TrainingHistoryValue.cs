/*
 * Fills one training history slot in one of three ways: an empty marker, a level caption, or a
 * result row for one player. For a result row, HistoryValueSet replaces whatever is in the card
 * container with a new mini card and sets the before and after condition icons. The card's player
 * data arrives later: a coroutine asks for the player by id and waits until the callback runs,
 * then fills the card and attaches a double-click action that posts the player to the big card
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class TrainingHistoryValue : MonoBehaviourExtends
    {

        /// <summary>
        /// The three serializable groups hold the scene references for each display state, so they
        /// can be assigned together in the inspector.
        /// </summary>
        [System.Serializable]
        public class HistoryItems
        {
            public GameObject Result;
            public UISprite ConditionBefore;
            public UISprite ConditionAfter;
            public GameObject CardPlaces;
        }

        [System.Serializable]
        public class LvCapGroup
        {
            public GameObject LvObj;
            public UILabel LvLabel;
        }

        [System.Serializable]
        public class EmptyGroup
        {
            public GameObject EmptyObj;
        }

        public HistoryItems history;
        public LvCapGroup LvCap;
        public EmptyGroup Empty;


        public GameObject MiniCard;

        public SpriteStocker conditionMiniStocker;

        public void SetEmpty()
        {
            this.Empty.EmptyObj.SetActive(true);
        }

        /// <summary>
        /// SetWildCard must run before GetText so that the level is put into the caption; a call
        /// with no argument shows 3.
        /// </summary>
        public void SetLvCaption(int enableLv = 3)
        {
            SetWildCard(TextWildCard.Value00, enableLv.ToString());
            LvCap.LvLabel.text = GetText(TextId.TRAINING_FACILITY_OPEN_WC);
            LvCap.LvObj.SetActive(true);
        }

        public void HistoryValueSet(ProtocolService.Param.EncouragementPlayerHisotry historyPlayer)
        {
            history.Result.SetActive(true);
            // Removing the old children first leaves a single card even when the slot is filled
            // again.
            foreach (Transform child in this.history.CardPlaces.transform) { Object.Destroy(child.gameObject); }
            GameObject PlayerCard = NGUITools.AddChild(this.history.CardPlaces, MiniCard);
            // The card is added empty here; the coroutine fills it once the player lookup answers.
            StartCoroutine(PlayerInfoSet(PlayerCard.GetComponent<MiniCardDrawer>(), historyPlayer.playerId));
            // Only values up to 5 index the icon table; a larger value leaves the sprite
            // unchanged, so the icon from an earlier fill stays visible.
            if (historyPlayer.beforeCondition <= 5)
            {
                this.history.ConditionBefore.spriteName = Training.TrainingDefines.ConditionIconName[historyPlayer.beforeCondition];
            }
            if (historyPlayer.afterCondition <= 5)
            {
                this.history.ConditionAfter.spriteName = Training.TrainingDefines.ConditionIconName[historyPlayer.afterCondition];
            }

        }

        private System.Collections.IEnumerator PlayerInfoSet(MiniCardDrawer cardObj, long playerId)
        {
            // The lookup takes a list, so the single id is wrapped in a one-item list.
            List<long> playerIds = new List<long>();
            playerIds.Add(playerId);
            var setting = false;
            ProtocolCommon.GetPlayersList(playerIds, response => {
                // Setting the flag inside the callback is what ends the wait loop below.
                setting = true;
                foreach (var player in response.players)
                {
                    // The local copy gives each double-click action its own player to post; with
                    // several players returned, the last one stays on the card.
                    var playerInfoClass = player;
                    cardObj.SetPlayerInfo(playerInfoClass);
                    cardObj.OnDoubleClickAction = (target) =>
                    {
                        PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(playerInfoClass));
                    };
                }
            });
            // Yields one frame at a time until the callback has run; the coroutine does not end
            // before then.
            while (!setting)
            {
                yield return null;
            }
        }

    }
}
