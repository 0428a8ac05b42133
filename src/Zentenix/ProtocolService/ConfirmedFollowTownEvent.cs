/*
 * Shapes the ConfirmedFollowTownEvent call: the Request carries a long followTownId, the Response
 * an int status, and url returns api/ConfirmedFollowTownEvent/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ConfirmedFollowTownEvent : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Declared long, so values beyond the int range fit.
            /// </summary>
            public long followTownId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ConfirmedFollowTownEvent/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
