/*
 * Models the api/StartExciteMatchEventGame/ call. The request names an opponent team and an event.
 * The response is the largest in this set: the opponent, the match result and per-game results,
 * conditions, event points, achievement and chance-bonus lists, bonus gauge and timing values, key
 * and requirement counts, scene data and time zone, all delivered together on one object.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartExciteMatchEventGame : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                /// <summary>
                /// The opponent team id is a long while the event id is an int, matching the same
                /// two fields' types in StartExciteMatchGame and StartExciteMatchEventContinue.
                /// </summary>
                public long opponentTeamId;
                public int eventId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                public ExciteMatchOpponentTeamInfo opponentTeam;
                public ExciteMatchResult matchResult;
                /// <summary>
                /// Every List field in this Response starts null, so code reading an unfilled
                /// response must not assume empty lists.
                /// </summary>
                public List<ExciteMatchGameResult> gameResults;
                public List<ExciteMatchCondition> conditions;
                public ExciteMatchEventGetPointInfo getEventPoint;
                public List<ExciteMatchEventAchieveInfo> achieveInfos;
                public List<ExciteMatchEventChanceBonus> hitChanceBonuses;
                public List<ExciteMatchEventChanceBonusBox> getChanceBonusBoxes;
                public int bonusGauge;
                public int bonusGaugeIncrement;
                public int isBonusTime;
                public int bonusTimeSec;
                /// <summary>
                /// bonusTimeRate and victoryRoadRate are the only double fields in this Response;
                /// the other scalar values are ints.
                /// </summary>
                public double bonusTimeRate;
                public int eventNpbTeamId;
                public int isEventRareBattle;
                public PointInfo pointInfo;
                public int victoryRoadStatus;
                public int victoryWinCount;
                public int keyNum;
                public int requireKeyNum;
                public int requireSC;
                /// <summary>
                /// Each element is a separate byte array. The outer list and every inner array
                /// start null.
                /// </summary>
                public List<byte[]> sceneDatalist;
                public double victoryRoadRate;
                public int victoryRoadSC;
                public int timeZone;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartExciteMatchEventGame/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// The setter's as cast leaves response null for an object of any other type.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
