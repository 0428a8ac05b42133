/*
 * Shapes the GetLastTeamRank call: the Request sends an int season and week, and the Response
 * returns an int status and an int rank; url returns api/GetLastTeamRank/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class GetLastTeamRank : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int season;
            /// <summary>
            /// Both ints stay 0 if they are not set before the request is used.
            /// </summary>
            public int week;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int rank;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetLastTeamRank/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
