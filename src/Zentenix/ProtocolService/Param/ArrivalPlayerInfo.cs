/*
 * A serializable record of a place id, an order, a list of integer params, a successType, and the
 * PlayerInfo before and after.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class ArrivalPlayerInfo
    {
        public Int32 placeId;
        public Int32 order;
        public List<Int32> param;
        public Int32 successType;
        public PlayerInfo beforePlayerInfo;
        public PlayerInfo afterPlayerInfo;
    }
}
