/*
 * Shapes the ExtensionSkillSlot call: the Request sends a player id with int use and count values,
 * and the Response returns an int status with a PointInfo from the Param namespace; url returns
 * api/ExtensionSkillSlot/.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class ExtensionSkillSlot : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int playerId;
            public int use;
            public int count;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// Has no initializer, so it is null until assigned.
            /// </summary>
            public PointInfo pointInfo;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ExtensionSkillSlot/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
