/*
 * Asks with an eventId for three TeamColorFrameInfo lists named free, platinum and ticket. The
 * endpoint path keeps the class's spelling, and the overrides bind the path and both objects to
 * ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamColoerSettingInfo : ProtocolServiceBase
	{
		public GetGvgTeamColoerSettingInfo.Request request = new GetGvgTeamColoerSettingInfo.Request();
		public GetGvgTeamColoerSettingInfo.Response response = new GetGvgTeamColoerSettingInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				// The path literal does not depend on the class name, so renaming the class leaves
				// the endpoint unchanged.
				return @"api/GetGvgTeamColoerSettingInfo/";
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
				// Another response type assigned here becomes null through the as cast.
				this.response = value as GetGvgTeamColoerSettingInfo.Response;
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
			public List<TeamColorFrameInfo> free;	//    // 無料色
			public List<TeamColorFrameInfo> platinum;	//    // プラチナチケ色
			/// <summary>
			/// All three lists are null in a newly built response.
			/// </summary>
			public List<TeamColorFrameInfo> ticket;	//    // チケ色

		}
	}
}
