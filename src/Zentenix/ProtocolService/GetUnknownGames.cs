/*
 * Wraps the parameterless api/GetUnknownGames/ call. The Response returns a status, a total, a
 * list of Param.GameResult entries, a list of pennant ranking lists and one separate pennant
 * ranking list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class GetUnknownGames : ProtocolServiceBase
    {
        public GetUnknownGames.Request request = new GetUnknownGames.Request();
        public GetUnknownGames.Response response = new GetUnknownGames.Response();

        public override string url { get { return "api/GetUnknownGames/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetUnknownGames.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public Int32 total;
            public List<param.GameResult> gameResults;
            public List<param.PennantRankingList> pennantRankingList;
            /// <summary>
            /// This is a single PennantRankingList held as its own object rather than inside the
            /// list above, and it is null on the initial Response.
            /// </summary>
            public param.PennantRankingList pennantRankingBefore;
        }
    }
}
