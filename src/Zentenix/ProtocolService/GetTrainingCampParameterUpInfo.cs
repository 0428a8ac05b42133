/*
 * Asks api/GetTrainingCampParameterUpInfo/ about one player's ability raise in the camp. The
 * request carries the long playerId. The reply gives the current raise value, its maximum, and a
 * list of TrainingCampParameterUpInfo entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTrainingCampParameterUpInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTrainingCampParameterUpInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A reply of another type, or null, leaves response null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// A long; if it is left unset it stays 0.
            /// </summary>
            public long playerId;//能力値上昇対象の選手ID
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;//ステータス
            public int upValue;//現在の能力値上昇値
            public int maxPoint;//上昇値の上限
            public List<TrainingCampParameterUpInfo> parameters;//能力値上昇内容
        }
    }
}
