/*
 * Sends an eventId and receives the team's colors as a TeamColorInfo list, while
 * GetGvgTeamColoerSettingInfo returns TeamColorFrameInfo lists. Both hook into ProtocolServiceBase
 * through the same three overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamColorInfo : ProtocolServiceBase
	{
		public GetGvgTeamColorInfo.Request request = new GetGvgTeamColorInfo.Request();
		public GetGvgTeamColorInfo.Response response = new GetGvgTeamColorInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamColorInfo/";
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
				// The as cast turns an assigned response of another type into null.
				this.response = value as GetGvgTeamColorInfo.Response;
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
			public List<TeamColorInfo> teamColors;	//    // 団の色情報

		}
	}
}
