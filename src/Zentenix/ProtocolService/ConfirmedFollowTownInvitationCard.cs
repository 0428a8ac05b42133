/*
 * Shapes the ConfirmedFollowTownInvitationCard call: the Request carries a long follow_town_id,
 * the Response an int status, and url returns api/ConfirmedFollowTownInvitationCard/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ConfirmedFollowTownInvitationCard : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Spelled in snake case where ConfirmedFollowTownEvent uses followTownId, so the two
            /// requests expose differently named fields.
            /// </summary>
            public long follow_town_id;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ConfirmedFollowTownInvitationCard/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
