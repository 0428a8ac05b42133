/*
 * Describes the CancelPlayerSkill call: a Request naming a player by int id with a list of skill
 * ids, and a Response carrying an int status; url returns api/CancelPlayerSkill/.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class CancelPlayerSkill : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int playerId;
            /// <summary>
            /// Has no initializer, so this list stays null until a caller assigns one.
            /// </summary>
            public List<int> skillIdList;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/CancelPlayerSkill/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
