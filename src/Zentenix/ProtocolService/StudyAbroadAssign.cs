/*
 * Describes the api/StudyAbroadAssign/ call, which pairs a place id, a player id and a day count.
 * The response returns a status and point info.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StudyAbroadAssign : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int placeId;
                public long playerId;
                /// <summary>
                /// days is a plain int; the class itself places no bound on it, so 0 or a negative
                /// number can be set.
                /// </summary>
                public int days;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// pointInfo uses the PointInfo type also carried by the excite match event
                /// responses, and it is null until filled.
                /// </summary>
                public PointInfo pointInfo;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StudyAbroadAssign/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning through the setter replaces response; a non-matching type gives null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
