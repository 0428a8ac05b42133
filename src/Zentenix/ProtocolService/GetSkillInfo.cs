/*
 * Shapes the GetSkillInfo call: the Request sends an int gameId, and the Response returns an int
 * status, an int count and a list of Skill; url returns api/GetSkillInfo/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetSkillInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int gameId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// count is a field separate from lists, and nothing here ties it to lists.Count.
            /// </summary>
            public int count;
            public List<Skill> lists;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetSkillInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
