/*
 * Sends an eventId and receives only a status, an int rank and a long point.
 * GetGvgTargetGuildRankingRewardInfo and GetGvgTargetTeamRankingRewardInfo return the same
 * response shape, and this one is bound to ProtocolServiceBase through the three overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgTargetGuildMiddleRankingRewardInfo : ProtocolServiceBase
	{
		public GetGvgTargetGuildMiddleRankingRewardInfo.Request request = new GetGvgTargetGuildMiddleRankingRewardInfo.Request();
		public GetGvgTargetGuildMiddleRankingRewardInfo.Response response = new GetGvgTargetGuildMiddleRankingRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTargetGuildMiddleRankingRewardInfo/";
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
				// A response object of any other type is stored as null by the as cast.
				this.response = value as GetGvgTargetGuildMiddleRankingRewardInfo.Response;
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
			/// point is long while rank is int, so keep point in a long when copying it out.
			/// </summary>
			public long point;	//    // ポイント

		}
	}
}
