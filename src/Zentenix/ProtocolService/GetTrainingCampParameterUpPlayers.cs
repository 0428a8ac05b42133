/*
 * Fetches from api/GetTrainingCampParameterUpPlayers/, with no parameters, the owned fielders and
 * pitchers as TrainingCampParameterUpPlayer entries, along with a status.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTrainingCampParameterUpPlayers : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTrainingCampParameterUpPlayers/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast stores null for any other reply type.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            //なし
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;//ステータス
            /// <summary>
            /// Null in the default response until a reply is assigned.
            /// </summary>
            public List<TrainingCampParameterUpPlayer> players;//保有する野手/投手リスト
        }
    }
}
