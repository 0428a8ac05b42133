/*
 * Defines the call at api/GetFriendReward/, which sends a season number and returns a status and
 * the yp reward.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFriendReward : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// A plain int with no check in this class; if it is never set, zero is sent, because
			/// ints default to zero.
			/// </summary>
			public int season;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			public int yp;								// 獲得報酬
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFriendReward()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFriendReward/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
	}
}
