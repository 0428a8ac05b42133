/*
 * Wraps the api/TransitionScreen/ call: one screen id in, one integer status back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class TransitionScreen : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// An int screen id with default 0, so an unset request reports 0.
                /// </summary>
                public int screenId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/TransitionScreen/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter replaces the whole response object, and the as cast turns a wrong type
            /// into null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
