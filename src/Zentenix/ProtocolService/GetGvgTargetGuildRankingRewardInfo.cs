/*
 * Has the same request and response shape as the middle-ranking variant but uses its own endpoint
 * path. An eventId goes out, and a status with an int rank and a long point comes back through the
 * ProtocolServiceBase overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgTargetGuildRankingRewardInfo : ProtocolServiceBase
	{
		public GetGvgTargetGuildRankingRewardInfo.Request request = new GetGvgTargetGuildRankingRewardInfo.Request();
		public GetGvgTargetGuildRankingRewardInfo.Response response = new GetGvgTargetGuildRankingRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTargetGuildRankingRewardInfo/";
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
				// Because of the as cast, assigning another response type leaves response null.
				this.response = value as GetGvgTargetGuildRankingRewardInfo.Response;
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
			public int rank;	//    // 順位
			/// <summary>
			/// point is long, so keep it in a long when copying it out.
			/// </summary>
			public long point;	//    // ポイント

		}
	}
}
