/*
 * Shapes the ExecuteFanClubPennantSchedule call: the Request sends an int gameCnt, the Response
 * returns an int status, and url returns api/ExecuteFanClubPennantSchedule/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ExecuteFanClubPennantSchedule : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int gameCnt;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ExecuteFanClubPennantSchedule/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// Assigning anything other than this class's Response sets response to null via the as
        /// cast.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
