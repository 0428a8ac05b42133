/*
 * Downloads what is needed to show one tournament game from api/GetTournamentSceneData/. The
 * request names the tournament and the long gameId. The reply gives the stadium level and
 * attendance, the visiting and home teams as ViewMatchTeam, a raw byte array of scene data, both
 * uniforms, both teams' npb values, the home manager level and the time of day.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTournamentSceneData : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTournamentSceneData/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Any non-Response value, or null, stores null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int tournamentId;           //トーナメントID
            public long gameId;                //試合ID
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public int stadiumLevel;          //球場レベル
            public int spectator;             //観客動員数
            /// <summary>
            /// The visitor-side fields visitorUniform and visitorNpb belong with firstTeam; the
            /// home-side fields belong with secondTeam.
            /// </summary>
            public ViewMatchTeam firstTeam;   //表示用情報：先攻 ビジター
            public ViewMatchTeam secondTeam;  //表示用情報：後攻 ホーム
            /// <summary>
            /// Kept as raw bytes; this class does not parse them, and the array is null until a
            /// reply is assigned.
            /// </summary>
            public byte[] sceneData;           //定型データ
            public int homeOwnerLevel;        //ホームチーム監督レベル
            public UniformInfo visitorUniform; //ビジターユニフォーム
            public UniformInfo homeUniform;    //ホームユニフォーム
            public int visitorNpb;            //ビジターnpb
            public int homeNpb;               //ホームnpb
            public int timeZone;              //時間帯
        }
    }
}
