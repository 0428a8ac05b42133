/*
 * Fetches the top of the excite-match ranking through an empty request, and its entries share the
 * ExciteMatchRank type with the friend ranking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchRankingTop : ProtocolServiceBase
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
				return "api/GetExciteMatchRankingTop/";
			}
		}
		/// <summary>
		/// requestObject always returns this same instance.
		/// </summary>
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
				// A mismatched type leaves response null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
