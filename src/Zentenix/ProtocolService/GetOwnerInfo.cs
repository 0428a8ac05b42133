/*
 * Shapes the GetOwnerInfo call: the Request sends a long ownerId, and the Response returns an int
 * status with a UserInfo from the Param namespace; url returns api/GetOwnerInfo/.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetOwnerInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public long ownerId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// Typed UserInfo rather than a type of its own, and it is null until assigned.
            /// </summary>
            public UserInfo ownerInfo;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetOwnerInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
