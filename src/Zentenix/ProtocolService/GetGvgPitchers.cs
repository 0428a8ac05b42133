/*
 * Requests pitchers for an eventId and receives them as a MiniPlayerInfo list together with an
 * OriginalDetail list. The standard overrides expose the endpoint path, request and response to
 * ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgPitchers : ProtocolServiceBase
	{
		public GetGvgPitchers.Request request = new GetGvgPitchers.Request();
		public GetGvgPitchers.Response response = new GetGvgPitchers.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgPitchers/";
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
				// Through the as cast, a response of another type is stored as null.
				this.response = value as GetGvgPitchers.Response;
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
			/// Both lists are null in a new response, so check them before use.
			/// </summary>
			public List<MiniPlayerInfo> players;	//    // 投手列
			public List<OriginalDetail> originalDetails;	//    // 資質詳細リスト
		}
	}
}
