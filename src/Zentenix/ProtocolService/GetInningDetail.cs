/*
 * Shapes the GetInningDetail call: the Request sends a long gameId with two int values, inningNo
 * and inning, and the Response returns an int status, a string attackTeam, four int counts and a
 * list of GameResultInfo; url returns api/GetInningDetail/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetInningDetail : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Declared long here, while the Request in GetSkillInfo declares gameId as int.
            /// </summary>
            public long gameId;
            public int inningNo;
            public int inning;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public string attackTeam;
            public int points;
            public int hits;
            public int fourballs;
            public int blunder;
            public List<GameResultInfo> lists;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetInningDetail/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
