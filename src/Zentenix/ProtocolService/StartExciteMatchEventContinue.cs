/*
 * Models the api/StartExciteMatchEventContinue/ call. An event id goes in, and the response
 * gathers the opponent team, a condition list, event point and point info, and two victory
 * integers into one object.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartExciteMatchEventContinue : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int eventId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// These member types come from Zentenix.ProtocolService.Param. They start null
                /// until the response is filled.
                /// </summary>
                public ExciteMatchOpponentTeamInfo opponentTeam;
                /// <summary>
                /// The list is not allocated here, so it is null on a new Response rather than
                /// empty.
                /// </summary>
                public List<ExciteMatchCondition> conditions;
                public ExciteMatchEventGetPointInfo getEventPoint;
                public PointInfo pointInfo;
                public int victoryWinCount;
                public int victoryRoadStatus;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartExciteMatchEventContinue/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning through this setter swaps in a new response object. A value of another
            /// type results in null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
