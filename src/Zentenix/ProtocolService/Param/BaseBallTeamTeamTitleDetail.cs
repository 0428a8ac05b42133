/*
 * A serializable team title entry: league rank and season, with win, loss and draw counts.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamTeamTitleDetail
    {
        public Int32 leagueRank;
        public Int32 season;
        public Int32 win;
        public Int32 lose;
        public Int32 draw;
    }
}
