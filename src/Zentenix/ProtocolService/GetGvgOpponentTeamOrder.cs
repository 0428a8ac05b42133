/*
 * Asks for one team's order using both eventId and a long teamId. It returns that team's info as
 * ExciteMatchOpponentTeamInfo and its order as ExciteMatchTeamOrder, and the three overrides
 * expose the endpoint path, request and response to ProtocolServiceBase.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgOpponentTeamOrder : ProtocolServiceBase
	{
		public GetGvgOpponentTeamOrder.Request request = new GetGvgOpponentTeamOrder.Request();
		public GetGvgOpponentTeamOrder.Response response = new GetGvgOpponentTeamOrder.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOpponentTeamOrder/";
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
				// A mismatched type on assignment leaves response null through the as cast.
				this.response = value as GetGvgOpponentTeamOrder.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;	//    // イベントマスターID
			/// <summary>
			/// teamId is a long while eventId is an int, and both stay 0 unless the caller sets
			/// them.
			/// </summary>
			public long teamId;	//    // O団ID

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			public ExciteMatchOpponentTeamInfo team;		//    // O団情報
			public ExciteMatchTeamOrder order;		//    // 対戦相手の布陣情報

		}
	}
}
