/*
 * Shapes the GetSkillCreateInfo call: an empty Request, and a Response with an int status, an int
 * point, five int board ids and specialBoardList, a list of ItemInfo from the Param namespace; url
 * returns api/GetSkillCreateInfo/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetSkillCreateInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int point;
            public int batterBoardId;
            public int pitcherBoardId;
            /// <summary>
            /// Batter and pitcher board ids come in plain and playing pairs, while the special
            /// board has only a playing id plus specialBoardList.
            /// </summary>
            public int playingBatterBoardId;
            public int playingPitcherBoardId;
            public int playingSpecialBoardId;
            public List<ItemInfo> specialBoardList;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetSkillCreateInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
