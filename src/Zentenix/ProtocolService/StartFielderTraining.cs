/*
 * Wraps the api/StartFielderTraining/ call with an empty request and a status-only response.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartFielderTraining : ProtocolServiceBase
        {
            /// <summary>
            /// No fields are declared here, so the request holds only members inherited from
            /// ProtocolRequest.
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
            public override string url { get { return "api/StartFielderTraining/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// A value that is not StartFielderTraining.Response becomes null through the as cast.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
