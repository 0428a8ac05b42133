/*
 * Wraps the api/UpdateMonumentStatus/ call. A team id and an isUpdate integer go in, and a status
 * and a monumentStatus integer come back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateMonumentStatus : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// The name team_id is kept as written; it is a long with default 0.
                /// </summary>
                public long team_id;
                /// <summary>
                /// isUpdate is an int rather than a bool, so values other than 0 and 1 can be set.
                /// </summary>
                public int isUpdate;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// monumentStatus defaults to 0 until a reply fills it.
                /// </summary>
                public int monumentStatus;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateMonumentStatus/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// A response of another type becomes null here.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
