/*
 * Shapes the ConfirmNewSponsor call: one int type goes out in the Request, an int status comes
 * back in the Response, and url returns api/ConfirmNewSponsor/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ConfirmNewSponsor : ProtocolServiceBase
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
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ConfirmNewSponsor/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// Assigning a value that is not a Response leaves response null through the as cast.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
