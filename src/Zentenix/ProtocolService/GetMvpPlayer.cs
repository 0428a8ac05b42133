/*
 * Shapes the GetMvpPlayer call: an empty Request, and a Response with an int status and one
 * PlayerResult from the Param namespace; url returns api/GetMvpPlayer/.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetMvpPlayer : ProtocolServiceBase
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
			/// Holds a single PlayerResult rather than a list, and it is null until assigned.
			/// </summary>
			public PlayerResult playerResults;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetMvpPlayer/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set{ response = value as Response; } }
    }
}
