/*
 * Describes the api/UpdateOptionPushSetting/ call: a list of integer push settings goes in, and
 * one status comes back.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateOptionPushSetting : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// The push list starts null, and the class does not check its length or values.
                /// </summary>
                public List<int> push;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateOptionPushSetting/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning a value that is not this Response leaves response null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
