/*
 * Wraps the api/SetTournamentResultEventConfirmed/ call, which passes a tournament id and gets
 * back one integer status.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class SetTournamentResultEventConfirmed : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// This is an int, the same type as tournamentId in SetTournamentEntry and
                /// UnknownTournamentGameConfirmed.
                /// </summary>
                public int tournamentId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/SetTournamentResultEventConfirmed/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Setting this property replaces the whole response object rather than copying fields
            /// into the existing one.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
