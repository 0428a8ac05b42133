/*
 * Serializable season statistics for a team, starting with rank and game, win, loss and draw
 * counts. Batting, pitching and fielding totals follow, with averages held as Double and counts as
 * Int32.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamSeasonRecordDetail
    {
        public Int32 season;
        public Int32 rank;
        public Int32 gameNum;
        public Int32 winNum;
        public Int32 loseNum;
        public Int32 drawNum;
        public Int32 score;
        public Int32 lost;
        /// <summary>
        /// Averages such as winAverage are stored ready-made as Double, and nothing here derives
        /// them from the counts beside them.
        /// </summary>
        public Double winAverage;
        public Int32 batNum;
        public Int32 hitNum;
        public Int32 hrNum;
        public Int32 rbi;
        public Int32 storenNum;
        public Double highbaseAverage;
        public Double hitAverage;
        public Int32 holdNum;
        public Int32 saveNum;
        public Int32 inningNum;
        public Int32 strikeoutNum;
        public Double earnedRunAverage;
        public Int32 fieldingChanceNum;
        public Int32 stabbingNum;
        public Int32 assistNum;
        public Int32 errorNum;
        public Int32 doublePlayNum;
        public Int32 caughtStealingNum;
        public Double fieldingAverage;
    }
}
