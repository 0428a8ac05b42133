/*
 * Returns the game results of one tournament's representative stage from
 * api/GetTournamentRepScResult/. The results come as a flat list of TournamentGameResult entries,
 * together with the result event, the block value and the latest round. Its Response matches
 * GetTournamentScResult field for field; only the endpoint differs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    /// <summary>
    /// トーナメント詳細確認（代表トーナメント）
    /// </summary>
    public class GetTournamentRepScResult : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentRepScResult/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Any other reply type, or null, leaves response null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int tournamentId;          //トーナメントID
        }

        //レスポンス
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;  //処理結果・ステータス
            public int resultEvent; //リザルトイベント
            /// <summary>
            /// A flat list of games, not the separate game and team lists that the tree-based calls
            /// return.
            /// </summary>
            public List<TournamentGameResult> tournamentGameResults;  //代表トーナメント試合結果
            public int block;  //決勝トーナメントブロック（0:未決勝 1:優勝ブロック 2:進出ブロック）
            public int finalGameRound;  //直近回戦
        }
    }
}
