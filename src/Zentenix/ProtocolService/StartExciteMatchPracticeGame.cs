/*
 * Describes the api/StartExciteMatchPracticeGame/ call. A single NPC team id goes in. A game id,
 * scoreboard, cleared NPC team ids, scene data and time zone come back in one response.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartExciteMatchPracticeGame : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public long npcTeamId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The game id is a long; 0 means the response has not been filled.
                /// </summary>
                public long gameId;
                public ScoreboardInfo scoreboard;
                public List<int> clearNpcTeamIds;
                /// <summary>
                /// Here the scene data is one byte array rather than the list of arrays used by the
                /// other excite match game calls.
                /// </summary>
                public byte[] sceneData; 
                public int timeZone;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartExciteMatchPracticeGame/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// Assigning any object that is not this class's Response sets response to null.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
