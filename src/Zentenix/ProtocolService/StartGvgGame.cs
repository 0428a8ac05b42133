/*
 * Models the api/StartGvgGame/ call. The request holds an event id, a team id and a guild point
 * value. The response returns win, lose and draw counts, yp and point info, dropped skill
 * materials, per-game results, a bonus-time flag, before and after condition values and a defeat
 * value.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartGvgGame : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public int eventId;
                public long teamId;
                public int useGuildPoint;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The three counts are independent ints; nothing in this class keeps them summing
                /// to the number of entries in gameResults.
                /// </summary>
                public int winNum;
                public int loseNum;
                public int drawNum;
                public GvgYpInfo yp;
                public GvgPointInfo point;
                public List<DropSkillMaterial> skillMaterials;
                /// <summary>
                /// This reuses ExciteMatchGameResult, the same per-game type that the excite match
                /// game responses carry.
                /// </summary>
                public List<ExciteMatchGameResult> gameResults;
                public int inBonusTime;
                public int beforeCondition;
                public int afterCondition;
                public int defeatGuild;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartGvgGame/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter's as cast turns an object of another type into a null response.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
