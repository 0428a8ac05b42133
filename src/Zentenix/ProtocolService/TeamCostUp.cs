/*
 * Models the api/TeamCostUp/ call, which takes an item id and a pay type. The response holds a
 * status and an OrderPoint value.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class TeamCostUp : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int itemId;
                /// <summary>
                /// payType is an int with default 0, so leaving it unset sends 0.
                /// </summary>
                public int payType;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The OrderPoint object is null on a new Response and is set only when a reply
                /// fills it.
                /// </summary>
                public OrderPoint orderPointInfo;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/TeamCostUp/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The as cast yields null for an object of another type.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
