/*
 * Describes the api/StartCountDownScout/ call, whose request adds no fields of its own and whose
 * response holds one status.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartCountDownScout : ProtocolServiceBase
        {
            /// <summary>
            /// With no fields declared, the request carries only whatever ProtocolRequest itself
            /// defines.
            /// </summary>
            [Serializable]
            public class Request : ProtocolRequest
            {
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartCountDownScout/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The as cast makes a mismatched response type become null instead of raising an
            /// exception.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
