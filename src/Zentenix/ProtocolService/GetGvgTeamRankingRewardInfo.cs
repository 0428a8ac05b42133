/*
 * Requests reward information for an eventId and returns a list of RewardInfo.
 * GetGvgGuildRankingRewardInfo returns the same shape at a different endpoint path, and this one
 * is bound to ProtocolServiceBase by the three overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamRankingRewardInfo : ProtocolServiceBase
	{
		public GetGvgTeamRankingRewardInfo.Request request = new GetGvgTeamRankingRewardInfo.Request();
		public GetGvgTeamRankingRewardInfo.Response response = new GetGvgTeamRankingRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamRankingRewardInfo/";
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
				// The as cast sets response to null when another response type is assigned.
				this.response = value as GetGvgTeamRankingRewardInfo.Response;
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
			/// rewards is null in a freshly built response.
			/// </summary>
			public List<RewardInfo> rewards;	//    // 順位報酬情報

		}
	}
}
