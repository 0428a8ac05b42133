/*
 * A serializable title entry with the fields of BaseBallTeamPlayerRecord plus a leagueRank for
 * that season.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamPlayerTitleDetail
    {
        public Int32 season;
        public Int32 leagueRank;
        public Int32 cardId;
        public Int32 originalPlayerId;
        public String originalPlayerName;
        public Int32 rarity;
        public Double value;
    }
}
