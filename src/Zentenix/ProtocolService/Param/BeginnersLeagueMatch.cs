/*
 * A serializable result of one match: its number, stadium, an integer result, and the home and
 * visitor team ids with their scores.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BeginnersLeagueMatch
    {
        public Int32 no;
        public Int32 stadium;
        public Int32 result;
        public Int32 homeTeamId;
        public Int32 homeTeamScore;
        public Int32 visitorTeamId;
        public Int32 visitorTeamScore;
    }
}
