/*
 * A serializable pair of own and opponent team points, plus an integer serifId.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class AnalysisInfo
    {
        public Int32 ownTeamPoint;
        public Int32 opponentTeamPoint;
        public Int32 serifId;
    }
}
