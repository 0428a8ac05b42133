/*
 * Asks with an eventId for a members list of RentablePlayerInfo entries. The url, requestObject
 * and responseObject overrides bind this endpoint path and these objects to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgRentableMemberPlayers : ProtocolServiceBase
	{
		public GetGvgRentableMemberPlayers.Request request = new GetGvgRentableMemberPlayers.Request();
		public GetGvgRentableMemberPlayers.Response response = new GetGvgRentableMemberPlayers.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgRentableMemberPlayers/";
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
				// An assigned response of any other type becomes null through the as cast, and
				// members then cannot be read through it.
				this.response = value as GetGvgRentableMemberPlayers.Response;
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
			public List<RentablePlayerInfo> members;	//    // メンバー一覧

		}
	}
}
