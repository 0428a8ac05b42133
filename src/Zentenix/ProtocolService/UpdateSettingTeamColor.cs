/*
 * Saves team color settings through api/UpdateSettingTeamColor/. The type field picks which kind
 * of setting is sent, frameParams carries a list of TeamColorFrameParam entries, and only a status
 * is returned.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class UpdateSettingTeamColor : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int type; // 0=ボーナス 1=色 2=枠
            /// <summary>
            /// Sent together with type; the shown code puts no limit on the list's length or on
            /// which type values use it.
            /// </summary>
            public List<Param.TeamColorFrameParam> frameParams;
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UpdateSettingTeamColor/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
