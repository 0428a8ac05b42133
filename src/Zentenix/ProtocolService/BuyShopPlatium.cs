/*
 * Describes the BuyShopPlatium call: the Request sends one int kind, and the Response returns an
 * int status plus a string url; url returns api/BuyShopPlatium/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class BuyShopPlatium : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int kind;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// This field is separate from the outer url property, so response.url gives this
            /// field, not the endpoint path.
            /// </summary>
            public string url;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/BuyShopPlatium/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
