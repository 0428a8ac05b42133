/*
 * A serializable group of BeginnersLeagueMatch entries with an integer progress and time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BeginnersLeagueMatchSet
    {
        public Int32 progress;
        public Int32 time;
        public List<BeginnersLeagueMatch> matches;
    }
}
