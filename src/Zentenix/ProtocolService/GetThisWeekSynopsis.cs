/*
 * Wraps the parameterless api/GetThisWeekSynopsis/ call. The reply summarises one week: the
 * standings trend as a list of ints, win, loss and draw counts, the week number, income, and
 * normal and platinum medal counts. Both nested objects exist from construction and are exposed
 * through the overridden base properties.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zentenix.ProtocolService
{
    /// <summary>
    /// 今週の概要を今シーズンにおける７日間の概要を取得する
    /// </summary>
    public class GetThisWeekSynopsis : ProtocolServiceBase
    {
        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetThisWeekSynopsis/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject
        {
            get { return response; }
            // A reply of another type, or null, leaves response null, so code reading its fields
            // after assignment must allow for that.
            set { response = value as Response; }
        }

        //クエリパラメータ
        [System.Serializable]
        public class Request : ProtocolRequest
        {
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status; //処理結果・ステータス
            /// <summary>
            /// A list reference, so it is null in the default response until a reply replaces it.
            /// </summary>
            public List<int> transition;  //順位推移
            public int winCount;       //勝利数
            public int loseCount;      //敗戦数
            public int drawCount;      //引き分け数
            public int week;           //週数
            public int income;         //収入
            public int medal;          //メダル数（通常メダル）
            public int medalPlatinum;  //メダル数（プラチナメダル）
        }

    }
}
