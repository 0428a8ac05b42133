/*
 * Retrieves a list of TournamentInfo from api/GetTournamentList/. Which list comes back is chosen
 * by the int listType set on request before the call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentList : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentList/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast turns any other type into null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// If it is left unset it stays 0, the int default.
            /// </summary>
            public int listType;         //一覧種別
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public List<TournamentInfo> tournamentInfoList; //トーナメント配信リスト
        }
    }
}
