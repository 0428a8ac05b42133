/*
 * Fetches the excite-match ranking among friends through an empty request, and the entries use the
 * same ExciteMatchRank type as the top and event rankings, so one display path can serve all
 * three.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchRankingFriend : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

			// ランキング情報
			public List<Param.ExciteMatchRank> ranking;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchRankingFriend/";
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
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
