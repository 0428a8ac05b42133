/*
 * Spends platinum shop tickets through api/UseShopPlatinumTicket/ and returns a status, an expiry
 * string and how many more tickets may be bought.
 */
namespace Zentenix.ProtocolService
{
    public class UseShopPlatinumTicket : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Request and Response both have a ticketCount: this one is the number to use, and the
            /// reply's is the number still purchasable.
            /// </summary>
            public int ticketCount;
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public string expireDate;
            public int ticketCount; // 残り購入可能数
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UseShopPlatinumTicket/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
