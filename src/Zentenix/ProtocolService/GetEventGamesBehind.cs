/*
 * Shapes the GetEventGamesBehind call: the Request sends an int type and season, and the Response
 * returns an int status, an int rank and a double behind; url returns api/GetEventGamesBehind/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class GetEventGamesBehind : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int type;
            public int season;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int rank;
            /// <summary>
            /// A double, so a fractional value such as 1.5 is kept, unlike the int fields beside
            /// it.
            /// </summary>
            public double behind;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetEventGamesBehind/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
