/*
 * Uses boost items for a GVG event through api/UseGvgBoostItem/. The eventId field picks the
 * event, useNum gives the quantity, and the reply carries just a status.
 */
namespace Zentenix.ProtocolService
{
    public class UseGvgBoostItem : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int eventId;
            /// <summary>
            /// The shown code does not check for zero or negative counts before sending.
            /// </summary>
            public int useNum;   // 使用する個数
        }
    
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;          
        }
    
        public Request request = new Request();
        public Response response = new Response();
    
        public override string url { get { return "api/UseGvgBoostItem/"; } }
    
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
