/*
 * Calls api/GetTournamentEvent/ with no parameters. It receives a status and a list of
 * TournamentEventInfo items for tournaments being distributed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentEvent : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentEvent/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A value of another type, or null, sets response to null.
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
            public int status; //処理結果・ステータス
            /// <summary>
            /// Starts null in the default response, because the initializer does not create the
            /// list.
            /// </summary>
            public List<TournamentEventInfo> tournamentEventInfoList; //トーナメント配信リスト
        }
    }
}
