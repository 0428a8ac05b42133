/*
 * Models the api/StartExciteMatchGame/ call. It sends a match id, an opponent team id and a battle
 * point value, and receives the opponent, the match and per-game results, event flags, scene data
 * and a time zone.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartExciteMatchGame : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int exciteMatchId;
                public long opponentTeamId;
                /// <summary>
                /// A plain int, so an unset request sends 0 here.
                /// </summary>
                public int useBattlePoint;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                public ExciteMatchOpponentTeamInfo opponentTeam;
                public ExciteMatchResult matchResult;
                public List<ExciteMatchGameResult> gameResults;
                public int eventNpbTeamId;
                public int isEventRareBattle;
                public int isVictoryRoad;
                /// <summary>
                /// sceneDatalist is a list of byte arrays, like the field of the same name in
                /// StartExciteMatchEventGame and StartExciteMatchSeriesGame. It is null until
                /// assigned.
                /// </summary>
                public List<byte[]> sceneDatalist;
                public int timeZone;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartExciteMatchGame/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The getter returns the stored response, and the setter replaces it. A non-matching
            /// type gives null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
