/*
 * Retrieves the titles announced for one season from api/GetTitleAnnounced/. The request carries
 * the season number. The reply lists the award winners as TitleInfo entries and the caller's own
 * rewards as RewardInfo entries, and gives the league rank.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetTitleAnnounced : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetTitleAnnounced/"; } }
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
            /// <summary>
            /// Set this before the call; if it is left untouched it stays at 0, the int default.
            /// </summary>
            public int season;          //指定クール
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public List<TitleInfo> titleLists;          //受賞者リスト
            public List<RewardInfo> itemLists;          //自身の受取報酬リスト
            public int leagueRank;                      //リーグ順位
        }
    }
}
