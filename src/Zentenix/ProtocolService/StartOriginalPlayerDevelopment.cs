/*
 * Describes the api/StartOriginalPlayerDevelopment/ call: a development id and an original player
 * id go in, and a status comes back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartOriginalPlayerDevelopment : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// Both ids are longs, and each defaults to 0 until a caller sets it.
                /// </summary>
                public long developmentId;
                public long originalPlayerId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartOriginalPlayerDevelopment/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The getter returns the stored response object itself, not a copy.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
