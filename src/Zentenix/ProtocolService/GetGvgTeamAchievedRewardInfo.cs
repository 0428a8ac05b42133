/*
 * Requests, for an eventId, a rewardList of GvgAchievedRewardInfo entries. The three overrides
 * supply this endpoint path and the request and response objects to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamAchievedRewardInfo : ProtocolServiceBase
	{
		public GetGvgTeamAchievedRewardInfo.Request request = new GetGvgTeamAchievedRewardInfo.Request();
		public GetGvgTeamAchievedRewardInfo.Response response = new GetGvgTeamAchievedRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamAchievedRewardInfo/";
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
				// When another response type is assigned, the as cast sets response to null.
				this.response = value as GetGvgTeamAchievedRewardInfo.Response;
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
			/// rewardList is null in a new response until one carrying it is assigned.
			/// </summary>
			public List<GvgAchievedRewardInfo> rewardList;	//    // 称号報酬リスト

		}
	}
}
