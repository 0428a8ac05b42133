/*
 * Requests, with an eventId, a response split into a pitchers list and a fielders list of
 * MiniPlayerInfo. The endpoint path, request and response are exposed through the
 * ProtocolServiceBase overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgRentablePlayer : ProtocolServiceBase
	{
		public GetGvgRentablePlayer.Request request = new GetGvgRentablePlayer.Request();
		public GetGvgRentablePlayer.Response response = new GetGvgRentablePlayer.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgRentablePlayer/";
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
				// The as cast stores null when the assigned object is a different response type.
				this.response = value as GetGvgRentablePlayer.Response;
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
			/// pitchers and fielders both start null in a new response.
			/// </summary>
			public List<MiniPlayerInfo> pitchers;	//    // レンタル可能投手情報
			public List<MiniPlayerInfo> fielders;	//    // レンタル可能野手情報

		}
	}
}
