/*
 * Checks api/GetTournamentEventConfirm/, sending no parameters, and gets back only a status and
 * the int eventFlag.
 */
using UnityEngine;
using System;

namespace Zentenix.ProtocolService
{
    public class GetTournamentEventConfirm : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentEventConfirm/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Anything other than this Response becomes null here.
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
            public int eventFlag;//イベント配信フラグ
        }
    }
}
