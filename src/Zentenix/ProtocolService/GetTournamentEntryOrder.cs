/*
 * Fetches the registered lineup for one tournament from api/GetTournamentEntryOrder/. The reply
 * groups TournamentPlayerOrder entries by role: lists for starting and relief pitchers, single
 * entries for setup and closing pitchers, and lists for starting and bench fielders. It also gives
 * the manager card id, the total cost and the team power.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentEntryOrder : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentEntryOrder/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast gives null for any other reply type.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int tournamentId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int managerCardId;
            public List<TournamentPlayerOrder> starterPitchers;
            public List<TournamentPlayerOrder> relayPitchers;
            /// <summary>
            /// A single object rather than a list, so the reply holds at most one setup pitcher;
            /// closingPitcher works the same way.
            /// </summary>
            public TournamentPlayerOrder setupPitcher;
            public TournamentPlayerOrder closingPitcher;
            public List<TournamentPlayerOrder> starterFielders;
            public List<TournamentPlayerOrder> benchFielders;
            public int totalCost;
            public int teamPower;
        }
    }
}
