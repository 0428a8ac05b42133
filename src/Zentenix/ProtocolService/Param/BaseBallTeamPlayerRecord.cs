/*
 * A serializable record of one player's best: the season, card and original player ids, the name,
 * rarity and a Double value.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamPlayerRecord
    {
        public Int32 season;
        public Int32 cardId;
        public Int32 originalPlayerId;
        public String originalPlayerName;
        public Int32 rarity;
        public Double value;
    }
}
