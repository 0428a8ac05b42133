/*
 * Applies a team color ticket to one GVG area event through api/UseGvgTeamColorTicket/. The
 * payType field selects between two ticket grades and two currencies, and only a status comes
 * back.
 */
namespace Zentenix.ProtocolService
{
    public class UseGvgTeamColorTicket : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {          
            public int eventId; // 更新するGVGエリアイベントID
            public int payType; // 0 : 白チケット / 1 : 金チケット / 2 : 胡椒 / 3 : トマト
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }
    
        public Request request = new Request();
        public Response response = new Response();
    
        public override string url { get { return "api/UseGvgTeamColorTicket/"; } }
    
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The as cast stores null for a response of any other type.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
