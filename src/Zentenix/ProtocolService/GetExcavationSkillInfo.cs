/*
 * Shapes the GetExcavationSkillInfo call: the Request sends a board id, and the Response returns
 * an int status with a list of int skill ids; url returns api/GetExcavationSkillInfo/.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class GetExcavationSkillInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int boardId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// Has no initializer, so it is null until assigned.
            /// </summary>
            public List<int> skillIdList;
        }

        public Request request = new Request();
        public Response response = new Response();
		
		public override string url { get { return "api/GetExcavationSkillInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
