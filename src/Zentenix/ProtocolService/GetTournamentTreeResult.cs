/*
 * Returns one tournament's bracket from api/GetTournamentTreeResult/. The bracket comes as lists
 * of TournamentTreeGame and TournamentTreeTeam entries, plus the result event and the block value.
 * The fields match GetTournamentFinalResult's Response, but the two are distinct types, so a
 * change to one does not carry over to the other.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentTreeResult : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentTreeResult/"; } }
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
            public int tournamentId;          //トーナメントID
        }

        //レスポンス
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;  //処理結果・ステータス
            public int resultEvent; //リザルトイベント
            public List<TournamentTreeGame> tournamentTreeGames;  //トーナメントツリー試合情報
            public List<TournamentTreeTeam> tournamentTreeTeams;  //トーナメントツリーチーム情報
            public int block; //決勝トーナメントブロック（0:未決勝 1:優勝ブロック 2:進出ブロック）
        }
    }
}
