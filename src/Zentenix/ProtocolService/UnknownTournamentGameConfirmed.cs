/*
 * Models the api/UnknownTournamentGameConfirmed/ call. It passes a tournament id with a list of
 * TournamentGameConfirmed entries and receives a status and a resultEvent integer.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class UnknownTournamentGameConfirmed : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int tournamentId;
                /// <summary>
                /// The list starts null and must be assigned by the caller; the class does not
                /// create it.
                /// </summary>
                public List<TournamentGameConfirmed> tournamentGameConfirmedList;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// resultEvent is returned next to status as a separate int, default 0.
                /// </summary>
                public int resultEvent;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/UnknownTournamentGameConfirmed/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning a response of the wrong type leaves response null because of the as cast.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
