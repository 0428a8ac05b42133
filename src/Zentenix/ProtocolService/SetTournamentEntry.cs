/*
 * Models the api/SetTournamentEntry/ call. The request holds only a tournament id. The response
 * holds a status, a row of separate integer "Unmatch" fields and a remaining ticket count, all
 * filled into the single response instance.
 */
using System;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class SetTournamentEntry : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int tournamentId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// Each Unmatch condition has its own int field rather than sharing a combined
                /// value. All of them start at 0 on a fresh Response.
                /// </summary>
                public int tournamentCostUnmatch;
                public int tournamentLegendUnmatch;
                public int tournamentOriginalUnmatch;
                public int tournamentLeagueUnmatch;
                public int tournamentTeamUnmatch;
                public int tournamentOverAgeUnmatch;
                public int tournamentUnderAgeUnmatch;
                public int tournamentForeignUnmatch;
                public int tournamentNormalUnmatch;
                public int tournamentTicketUnmatch;
                public int tournamentLevelUnmatch;
                public int tournamentClassUnmatch;
                public int tournamentTeamNumberUnmatch;
                /// <summary>
                /// This count arrives in the same response as the status and the Unmatch fields, so
                /// no separate call is needed to read it after an entry attempt.
                /// </summary>
                public int remainingTicketNum;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/SetTournamentEntry/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The as cast in the setter means an object of another type leaves response null, so a
            /// later read of response.status would throw.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
