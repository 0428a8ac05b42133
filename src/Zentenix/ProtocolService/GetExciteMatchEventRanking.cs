/*
 * Requests the excite-match event ranking for one eventId taken from the event info, and returns
 * banner and reward page URLs, the player's rank info and a window of nearby ranks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchEventRanking : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		    //EventInfoのEventId
			public int eventId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>
			/// bannerUrl and rewardPageUrl are plain strings, and this class neither checks nor
			/// builds them.
			/// </summary>
			public int status;
            //NPB専用なのでnull許容参照型が0の場合はサーバー側で指定したデフォルト画像を利用する
            public string bannerUrl;
            //ランキング報酬ページのURL
            public string rewardPageUrl;
            //開催期間中のランキング情報
		    public Param.ExciteMatchEventRankInfo rankInfo;
            //対象者およびその前後18位の情報(合計37)
		    public List<Param.ExciteMatchRank> ranking;
        }
		public override string url
		{
			get
			{
				return "api/GetExciteMatchEventRanking/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				// Null if another response type is assigned.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
