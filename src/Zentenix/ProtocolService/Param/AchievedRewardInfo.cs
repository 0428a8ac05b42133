/*
 * A serializable record of one achievement: its condition text, achieved count, a RewardInfo and
 * an integer attention marker.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class AchievedRewardInfo
    {
        public String achievedCondition;
        public Int32 achievedCount;
        public RewardInfo rewardItem;
        public Int32 isAttention;
    }
}
