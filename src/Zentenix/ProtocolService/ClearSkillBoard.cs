/*
 * Shapes the ClearSkillBoard call: the Request sends only a board id, while the Response returns
 * an int status, a list of skill ids and a list of LotteryInfo entries from the Param namespace;
 * url returns api/ClearSkillBoard/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class ClearSkillBoard : ProtocolServiceBase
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
            /// Neither list has an initializer, so both are null until assigned.
            /// </summary>
            public List<int> skillIdList;
            public List<LotteryInfo> lotteryInfoList;
        }

        public Request request = new Request();
        public Response response = new Response();
		
		public override string url { get { return "api/ClearSkillBoard/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
