/*
 * Gets the featured reward of one tournament from api/GetTournamentPickupReward/. The caller sets
 * tournamentId, and the reply gives a GachaItemDetailInfo plus two caution strings.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentPickupReward : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentPickupReward/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Any non-Response value, or null, leaves response null.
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
            public GachaItemDetailInfo pickupReward;
            /// <summary>
            /// Both strings are null in the default response until a reply is assigned.
            /// </summary>
            public string rewardCaution;
            public string overviewCauiton;
        }
    }
}
