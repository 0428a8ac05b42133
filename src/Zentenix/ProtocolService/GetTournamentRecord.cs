/*
 * Fetches the statistics of one tournament game from api/GetTournamentRecord/. The request names
 * the game by tournamentId, a long gameId and a type int. The reply holds the team's logo and
 * name; batting, pitching and defense records; team colours; the first-team batters and pitchers
 * as they stood at that game; and the manager card with its effect list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentRecord : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentRecord/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast yields null for any other reply type.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int tournamentId;
            /// <summary>
            /// A long, unlike the int tournamentId, so ids beyond int range fit;
            /// GetTournamentSceneData and GetTournamentScoreboard use the same width.
            /// </summary>
            public long gameId;
            public int type;
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status; //処理結果・ステータス
            public int logo; //プロ野球チームのロゴ
            public string name;  //プロ野球チーム名
            public List<BlowResult> battingRecords; //打撃成績
            public List<PitcherResult> pitcherRecords; //投手成績
            public List<DefenseResult> defenseRecords; //守備成績
            public List<TeamColorInfo> teamColorInfoList; //チームカラー情報
            public List<FirstTeamPlayerInfo> firstTeamBatter; //対象試合当時の一軍打者情報
            public List<FirstTeamPlayerInfo> firstTeamPitcher; //対象試合当時の一軍投手情報
            public ManagerCardInfo managerCard; //マネージャカード情報
            /// <summary>
            /// Null in the default response, as are all the list fields here.
            /// </summary>
            public List<ManagerEffectInfo> managerEffectInfoList; //マネージャ効果一覧情報
        }
    }
}
