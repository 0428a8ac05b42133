/*
 * Defines the message shapes for the AddInvestAssign call: a serializable Request of four int
 * fields, a Response holding an int status, and the path api/AddInvestAssign/ returned by url.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class AddInvestAssign : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int studyAbroadId;
            public int placeId;
            public int playerId;
            public int type;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/AddInvestAssign/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The setter casts with as, so assigning any object that is not a Response leaves response
        /// null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
