/*
 * Wraps the api/OpenExciteMatchEventChanceBonusBox/ call. The Request sends a payType and an
 * eventId. The Response returns a status, a list of Param.ExciteMatchEventChanceBonusBox entries,
 * a Param.PointInfo, a bonus gauge with its increment, bonus-time fields, the event's team id and
 * a rare-battle indicator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class OpenExciteMatchEventChanceBonusBox : ProtocolServiceBase
    {
        public OpenExciteMatchEventChanceBonusBox.Request request = new OpenExciteMatchEventChanceBonusBox.Request();
        public OpenExciteMatchEventChanceBonusBox.Response response = new OpenExciteMatchEventChanceBonusBox.Response();

        public override string url { get { return "api/OpenExciteMatchEventChanceBonusBox/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as OpenExciteMatchEventChanceBonusBox.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 payType;
            public Int32 eventId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public List<param.ExciteMatchEventChanceBonusBox> getChanceBonusBoxes;
            public param.PointInfo pointInfo;
            public Int32 bonusGauge;
            public Int32 bonusGaugeIncrement;
            /// <summary>
            /// isBonusTime and isEventRareBattle are Int32 values rather than bools, so readers
            /// must compare them as integers.
            /// </summary>
            public Int32 isBonusTime;
            public Int32 bonusTimeSec;
            /// <summary>
            /// This is the only Double in the reply, so bonusTimeRate keeps its fraction, unlike
            /// the integer fields around it.
            /// </summary>
            public Double bonusTimeRate;
            public Int32 eventNpbTeamId;
            public Int32 isEventRareBattle;
        }
    }
}
