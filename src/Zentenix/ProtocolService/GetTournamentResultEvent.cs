/*
 * Fetches the end-of-tournament result event for one tournament from
 * api/GetTournamentResultEvent/. The request names the tournament. The reply gives the event id,
 * the own team's rank and representative rank, a bonus flag, the trophy rank, and the winning
 * team's id, name and logo.
 */
using UnityEngine;
using System;

namespace Zentenix.ProtocolService
{
    public class GetTournamentResultEvent : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentResultEvent/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast stores null for any other type.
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
            public int status;                //処理状況
            public int resultEventId;         //リザルトイベントID
            public int myRank;                //自チームの順位
            public int repRank;               //代表順位
            /// <summary>
            /// An int flag rather than a bool, like the other flags in these replies.
            /// </summary>
            public int getBonusFlag;          //リザルトイベント獲得ボーナスフラグ
            public int getTrophyRank;          //トロフィー獲得順位
            /// <summary>
            /// A long, so team ids beyond int range are carried intact.
            /// </summary>
            public long victoryTeamId;           //優勝チームID
            public string victoryTeamName;           //優勝チーム名
            public int victoryTeamLogo;          //優勝チームロゴ

        }
    }
}
