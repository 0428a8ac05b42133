/*
 * Shapes the GetEventSeasonResult call: the Request sends one int type, and the Response returns
 * an int status, a PennantTeamRegion, three TeamResult values from the Param namespace and an int
 * seasonResult; url returns api/GetEventSeasonResult/.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetEventSeasonResult : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int type;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public PennantTeamRegion region;
            /// <summary>
            /// All three TeamResult fields share one type and differ only by name.
            /// </summary>
            public TeamResult pennantResult;
            public TeamResult interleagueResult;
            public TeamResult trainingResult;
            public int seasonResult;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetEventSeasonResult/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
