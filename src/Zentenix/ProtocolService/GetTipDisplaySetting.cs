/*
 * Asks api/GetTipDisplaySetting/ for the use setting of one tips group and returns a status plus a
 * single int. The caller identifies the group by setting eventType, eventId and tipsGroupId on
 * request before the call. GetTipInfo takes the same three keys.
 */
using UnityEngine;
using System;

namespace Zentenix.ProtocolService
{
    public class GetTipDisplaySetting : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTipDisplaySetting/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // Any value other than this Response, including null, leaves response null.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public int eventType;//イベント種別
            public int eventId;//指定したイベントのイベントID
            public int tipsGroupId;//指定したTIPSグループのTIPSグループID

        }

        //レスポンス
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status; //ステータス
            public int displaySetting;//TIPSグループ使用設定
        }
    }
}
