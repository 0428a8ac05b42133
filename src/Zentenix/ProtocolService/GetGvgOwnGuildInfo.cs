/*
 * Fetches the caller's own guild for an eventId and returns its name and a GvgGuildMemberInfo
 * list. The url, requestObject and responseObject overrides bind this endpoint path and these
 * objects to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgOwnGuildInfo : ProtocolServiceBase
	{
		public GetGvgOwnGuildInfo.Request request = new GetGvgOwnGuildInfo.Request();
		public GetGvgOwnGuildInfo.Response response = new GetGvgOwnGuildInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgOwnGuildInfo/";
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
				// The setter casts with as, so an assigned response of any other type stores null
				// here.
				this.response = value as GetGvgOwnGuildInfo.Response;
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
			public string guildName;	//    // 自ギルドのギルド名
			/// <summary>
			/// guildMembers has no initializer and is null until a response carrying it replaces
			/// this one.
			/// </summary>
			public List<GvgGuildMemberInfo> guildMembers;	//    // ギルド情報

		}
	}
}
