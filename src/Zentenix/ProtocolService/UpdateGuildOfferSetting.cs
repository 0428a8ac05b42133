/*
 * Models the api/UpdateGuildOfferSetting/ call, which carries a comment, a PlayStyle and a
 * needOffer integer, and reads back a status.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateGuildOfferSetting : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public string comment;
                /// <summary>
                /// PlayStyle is the same Param type used by UpdateGuildSetting, and it is null
                /// until assigned.
                /// </summary>
                public PlayStyle playStyle;
                public int needOffer;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateGuildOfferSetting/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter replaces response, and the as cast makes a wrong type null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
