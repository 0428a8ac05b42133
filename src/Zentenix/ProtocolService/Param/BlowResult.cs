/*
 * A serializable batting line for one player in a game. It holds position, name, card id, bats and
 * batting order, then integer counts such as atBats, score, hit, rbi, walk, strikeout and homerun.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BlowResult
    {
        public Int32 position;
        public String name;
        public Int32 playerCardId;
        public Int32 bats;
        public Int32 score;
        public Int32 hit;
        public Int32 rbi;
        public Int32 walk;
        public Int32 strikeout;
        public Int32 homerun;
        public Int32 stealhome;
        public Int32 sacrifice;
        public Int32 battingOrder;
        public Int32 atBats;
    }
}
