/*
 * Polls api/GetTournamentScoreboard/ for a compact score display during one game. The request
 * names the tournament and game, and the reply gives a status, a game number and one
 * ScoreboardInfo.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    /// <summary>
    /// 試合中の簡易スコアボード情報の取得
    /// </summary>
    public class GetTournamentScoreboard : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentScoreboard/"; } }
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
            public int tournamentId;                   //トーナメントID
            /// <summary>
            /// A long, the same width as gameId in GetTournamentRecord and GetTournamentSceneData.
            /// </summary>
            public long gameId;                        //試合ID
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int gameNo;
            public ScoreboardInfo scoreboard;                     //スコアボード
        }
    }
}
