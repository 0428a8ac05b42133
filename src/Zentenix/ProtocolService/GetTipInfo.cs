/*
 * Fetches the pages of one tips group from api/GetTipInfo/. The caller fills eventType, eventId
 * and tipsGroupId on request, and the reply gives a status, a page count and the list of image
 * URLs. The request carries the same keys as GetTipDisplaySetting, so both calls can target the
 * same group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zentenix.ProtocolService
{
    public class GetTipInfo : ProtocolServiceBase
    {
        public Request request = new Request();
        /// <summary>
        /// Until a reply is assigned, pageCount is 0 and imageUrl is null.
        /// </summary>
        public Response response = new Response();

        public override string url { get { return "api/GetTipInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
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
            public int pageCount;
            public List<string> imageUrl;//TIPS画像のURL一覧
        }
    }
}
