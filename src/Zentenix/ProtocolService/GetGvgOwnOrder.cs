/*
 * Sends eventId and receives the caller's own team order as a single ExciteMatchTeamOrder.
 * GetGvgOpponentTeamOrder uses the same type for its order, so code that handles one order can
 * handle the other.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgOwnOrder : ProtocolServiceBase
	{
		public GetGvgOwnOrder.Request request = new GetGvgOwnOrder.Request();
		public GetGvgOwnOrder.Response response = new GetGvgOwnOrder.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOwnOrder/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// Assigning another response type leaves response null because of the as cast.
				this.response = value as GetGvgOwnOrder.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;	//    // イベントマスターID

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			/// <summary>
			/// order is null in a newly constructed response.
			/// </summary>
			public ExciteMatchTeamOrder order;		//    // 自団の布陣情報

		}
	}
}
