/*
 * A serializable quest with an id, a text id, string condition parameters, a transition target,
 * and two RewardInfo lists, one of quest items and one of rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BeginnersLeagueQuest
    {
        public Int32 questId;
        public String textId;
        public List<String> conditionParams;
        public Int32 transitionTarget;
        public List<RewardInfo> questItems;
        public List<RewardInfo> rewardItems;
    }
}
