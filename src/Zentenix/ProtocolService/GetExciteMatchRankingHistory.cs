/*
 * Fetches past excite-match ranking history as a list of ExciteMatchRankingHistory entries, and
 * nothing needs to be filled in on the request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchRankingHistory : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

			public List<Param.ExciteMatchRankingHistory> histories;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchRankingHistory/";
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
				// If the assigned response is not this Response type, the as cast leaves response
				// null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
