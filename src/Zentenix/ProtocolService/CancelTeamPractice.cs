/*
 * Shapes the CancelTeamPractice call: the Request carries an int type and an int frameNo, the
 * Response an int status, and url returns api/CancelTeamPractice/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class CancelTeamPractice : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int type;
            public int frameNo;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        /// <summary>
        /// Both are created with the service, so neither is null unless responseObject receives
        /// something other than a Response.
        /// </summary>
        public Response response = new Response();

        public override string url { get { return "api/CancelTeamPractice/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
