/*
 * Polls api/GetTournamentMainStatus/ with no parameters for the tournament screen's state. The
 * state comes back as two positional int lists rather than named fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentMainStatus : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentMainStatus/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A reply of another type, or null, stores null.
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
            /// Read by index: the list needs at least two entries before [1] is read, otherwise the
            /// indexer throws.
            /// </summary>
            public List<int> tournamentStatus; // [0]トーナメント配信フラグ [1]イベント配信フラグ
            /// <summary>
            /// Likewise needs four entries before [3] is read; a null list throws on any access.
            /// </summary>
            public List<int> entryStatus; // [0]仮エントリー状況 [1]エントリー状況 [2]決勝状態 [3]順位決定戦
        }
    }
}
