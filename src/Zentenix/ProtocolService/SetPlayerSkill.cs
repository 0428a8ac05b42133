/*
 * Pairs a player id and a list of skill ids with the api/SetPlayerSkill/ path. The response
 * carries only an integer status.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class SetPlayerSkill : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public long playerId;
                /// <summary>
                /// The class never creates this list, so it stays null until a caller assigns one.
                /// A null list and an empty list are different values in this field.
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
            public override string url { get { return "api/SetPlayerSkill/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Because of the as cast, assigning a response of any other type sets response to
            /// null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
