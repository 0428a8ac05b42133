/*
 * Describes the api/UpdateBeginnersLeagueProgress/ call. An integer type goes in, and a status, a
 * win value and a BeginnersLeagueMatchSet come back.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UpdateBeginnersLeagueProgress : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// A single int with default 0, so an unset request sends 0.
                /// </summary>
                public int type;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                public int win;
                /// <summary>
                /// The match set object is null on a new Response until a reply fills it.
                /// </summary>
                public BeginnersLeagueMatchSet matchSet;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UpdateBeginnersLeagueProgress/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// A value of another type assigned here leaves response null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
