/*
 * Fetches from api/GetTrainingCampRewardInfo/, with no parameters, the rewards earned in the
 * training camp as a list of TrainingCampRewardInfo entries with a status.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTrainingCampRewardInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTrainingCampRewardInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // The as cast yields null for a reply of any other type.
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
            public List<TrainingCampRewardInfo> rewardInfoList;//獲得報酬情報リスト
        }
    }
}
