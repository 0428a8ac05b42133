/*
 * Models the api/StartExciteMatchSeriesGame/ call, taking an event id and a strongType value. It
 * returns the opponent, the match and per-game results, cleared and reward condition id lists,
 * scene data, an NPB team id and a time zone.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartExciteMatchSeriesGame : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int eventId;
                /// <summary>
                /// Both request fields are ints with default 0, so an unset strongType sends 0.
                /// </summary>
                public int strongType;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                public ExciteMatchOpponentTeamInfo opponentTeam;
                public ExciteMatchResult matchResult;
                public List<ExciteMatchGameResult> gameResults;
                public List<int> clearConditions;
                public List<byte[]> sceneDatalist;
                /// <summary>
                /// The field name is kept exactly as written, since it is the member name any
                /// field-based reader of this class sees.
                /// </summary>
                public List<int> nowGetRewarConditionList;
                public int npbTeamId;
                public int timeZone;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartExciteMatchSeriesGame/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Replacing the response through this setter drops the previous response object; the
            /// as cast yields null for a wrong type.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
