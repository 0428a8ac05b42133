/*
 * Shapes the GetShopItemPrice call: the Request sends an int shopItemid, and the Response returns
 * an int status and an int price; url returns api/GetShopItemPrice/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class GetShopItemPrice : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Stays 0 if it is not set before the request is used.
            /// </summary>
            public int shopItemid;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int price;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetShopItemPrice/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
