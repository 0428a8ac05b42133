/*
 * Requests the tournament history list from api/GetTournamentHistoryList/ with an empty request.
 * The reply is a status and a list of TournamentHistoryInfo entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentHistoryList : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentHistoryList/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A value of another type, or null, leaves response null.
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
            /// A reference that stays null until a reply replaces the default response.
            /// </summary>
            public List<TournamentHistoryInfo> tournamentHistoryInfoList; //トーナメント戦績リスト
        }
    }
}
