/*
 * Describes the api/UnknownGameConfirmed/ call. A list of GameIdList entries goes in, and a status
 * comes back.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UnknownGameConfirmed : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// The list is never allocated by this class. A caller must assign one, or the
                /// field stays null; an empty list is a distinct value.
                /// </summary>
                public List<GameIdList> gameList;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UnknownGameConfirmed/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Any object that is not UnknownGameConfirmed.Response becomes null here.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
