/*
 * A serializable tournament entry: the tournament id, an integer type, the tournament name and a
 * rank.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BaseBallTeamTournamentTitleDetail
    {
        public Int32 tournament_id;
        public Int32 type;
        public String name;
        public Int32 rank;
    }
}
