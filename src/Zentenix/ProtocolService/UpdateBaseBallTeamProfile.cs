/*
 * Models the api/UpdateBaseBallTeamProfile/ call. The request carries owner and team names, logo,
 * home and fan team ids, a uniform list and a comment. The response returns a status and a comment
 * string.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateBaseBallTeamProfile : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// The string fields start null, not empty; the class does not convert between the
                /// two.
                /// </summary>
                public string ownerName;
                public string teamName;
                public int teamLogo;
                public int homeID;
                public int fanTeamID;
                /// <summary>
                /// The uniform list is null until a caller assigns one.
                /// </summary>
                public List<UniformInfo> uniform;
                public string comment;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The response has its own comment field, separate from request.comment; nothing
                /// in this class copies one to the other.
                /// </summary>
                public string comment;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateBaseBallTeamProfile/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The as cast makes a mismatched response type become null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
