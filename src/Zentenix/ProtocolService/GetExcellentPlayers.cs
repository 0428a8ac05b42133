/*
 * Shapes the GetExcellentPlayers call: an empty Request, and a Response with an int status and
 * daysLists, a list of ResultRank from the Param namespace; url returns api/GetExcellentPlayers/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetExcellentPlayers : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// ResultRank is the same element type that GetScheduleResults uses for its single
            /// daily and pennant rankings.
            /// </summary>
            public List<ResultRank> daysLists;
        }

        public Request request = new Request();
        public Response response = new Response();
		
		public override string url { get { return "api/GetExcellentPlayers/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
