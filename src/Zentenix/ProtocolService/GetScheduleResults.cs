/*
 * Shapes the GetScheduleResults call: an empty Request, and a Response with an int status, a list
 * of Ranking entries and two single ResultRank values; url returns api/GetScheduleResults/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScheduleResults : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
			public List<Ranking> ranking;
			/// <summary>
			/// dailyRanking and pennantRanking each hold one ResultRank, while ranking above is a
			/// list of a different type.
			/// </summary>
			public ResultRank dailyRanking;
			public ResultRank pennantRanking;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetScheduleResults/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
	}
}
