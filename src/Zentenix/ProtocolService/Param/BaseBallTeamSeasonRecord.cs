/*
 * A serializable summary of one season: league rank and id, the pennent, interleague, climax and
 * final standings as integers, and training win, loss and draw counts.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamSeasonRecord
    {
        public Int32 season;
        public Int32 leagueRank;
        public Int32 leagueId;
        public Int32 pennentRank;
        public Int32 interleagueRank;
        public Int32 climaxRankState;
        public Int32 finalRankState;
        public Int32 trainingWinNum;
        public Int32 trainingLoseNum;
        public Int32 trainingDrawNum;
    }
}
