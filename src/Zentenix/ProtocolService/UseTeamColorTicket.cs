/*
 * Uses a team color ticket, or one of two currencies in its place, through
 * api/UseTeamColorTicket/. The reply holds a status and a server date string.
 */
namespace Zentenix.ProtocolService
{
    public class UseTeamColorTicket : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Its codes are not given here. UpdateSettingTeamColor's type uses 0 to 2, but the
            /// shown code does not link the two fields.
            /// </summary>
            public int type;
            public int payType; // 0 : チケット / 1 : 胡椒 / 2 : トマト
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            /// <summary>Server date and time of the response, for RealServerTime.</summary>
            public string date;
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UseTeamColorTicket/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
