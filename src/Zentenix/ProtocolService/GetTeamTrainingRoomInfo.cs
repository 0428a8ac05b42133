/*
 * Defines the api/GetTeamTrainingRoomInfo/ call. It sends an empty request and receives the team's
 * training room state: three TrainingFieldInfo facilities, the special encouragement counters and
 * price, and separate SpecialTrainingRoomInfo blocks for fielders and pitchers. requestObject and
 * responseObject hand the nested objects to ProtocolServiceBase code as their base types, and a
 * reply is stored back through the responseObject setter.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    /// <summary>
    /// チーム情報＞トレーニングルーム画面表示
    /// </summary>
    public class GetTeamTrainingRoomInfo : ProtocolServiceBase
    {

        public Request request = new Request();
        /// <summary>
        /// Created with the instance, so before any reply is assigned this is a default Response:
        /// its int fields read 0 and its object fields are null.
        /// </summary>
        public Response response = new Response();

        public override string url { get { return "api/GetTeamTrainingRoomInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast turns any value that is not this class's Response, or null, into a null
            // response instead of throwing.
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
            //情報
            public int status; //ステータス
            public int level; //育成力
            public TrainingFieldInfo ground;           //グラウンド
            public TrainingFieldInfo bullpen;          //ブルペン
            public TrainingFieldInfo indoor;           //屋内練習場
            public int specialEncourageExecNum;        //特別激励消化済み回数
            public int specialEncourageMax;            //特別激励の回数上限
            public int specialEncourageCost;            //特別激励の価格
            public SpecialTrainingRoomInfo specialTrainingFielder; //野手情報
            public SpecialTrainingRoomInfo specialTrainingPitcher; //投手情報
        }

    }
}
