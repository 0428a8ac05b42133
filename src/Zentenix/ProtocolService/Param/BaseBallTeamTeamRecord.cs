/*
 * A serializable pair of a season and the Double value recorded in it.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamTeamRecord
    {
        public Int32 season;
        public Double value;
    }
}
