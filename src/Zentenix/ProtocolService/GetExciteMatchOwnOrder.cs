/*
 * Fetches the player's own excite-match team order through an empty request and returns it in
 * response.order, and the accessor overrides share the request and response fields with the base
 * class, so a response of another type sets response to null.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchOwnOrder : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

			// 自チームのオーダー情報
			public Param.ExciteMatchTeamOrder order;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchOwnOrder/";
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
