/*
 * Describes the api/UpdateGuildSetting/ call: a guild name, a profile string and a PlayStyle go
 * in, and one status comes back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateGuildSetting : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public string guildName;
                public string profile;
                /// <summary>
                /// This PlayStyle reference and both strings start null on a new Request.
                /// </summary>
                public PlayStyle playStyle;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateGuildSetting/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning an object that is not this Response leaves response null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
