/*
 * Defines one server call: the request carries eventId, and the response holds a status and a
 * rewards list of RewardInfo. The url, requestObject and responseObject overrides give
 * ProtocolServiceBase this endpoint path and these two objects.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgGuildRankingRewardInfo : ProtocolServiceBase
	{
		public GetGvgGuildRankingRewardInfo.Request request = new GetGvgGuildRankingRewardInfo.Request();
		public GetGvgGuildRankingRewardInfo.Response response = new GetGvgGuildRankingRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgGuildRankingRewardInfo/";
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
				// The as cast stores null when the assigned object is any other response type, so
				// code that reads response should allow for null after such an assignment.
				this.response = value as GetGvgGuildRankingRewardInfo.Response;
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
			public List<RewardInfo> rewards;	//    // 順位報酬情報

		}
	}
}
