/*
 * Unlike most of these services, the request is keyed by a long guildId instead of an eventId. The
 * response returns a list of GvgResultInfo, wired to ProtocolServiceBase by the usual three
 * overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgResult : ProtocolServiceBase
	{
		public GetGvgResult.Request request = new GetGvgResult.Request();
		public GetGvgResult.Response response = new GetGvgResult.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgResult/";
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
				// Assigning another response type makes response null through the as cast.
				this.response = value as GetGvgResult.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// guildId stays 0 unless the caller sets it.
			/// </summary>
			public long guildId;	//    // ギルド

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			public List<GvgResultInfo> results;	//    // 試合結果情報

		}
	}
}
