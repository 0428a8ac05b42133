/*
 * Carries an eventId to this endpoint and receives a status, an int rank and a long point. The
 * url, requestObject and responseObject overrides bind these to ProtocolServiceBase.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgTargetTeamRankingRewardInfo : ProtocolServiceBase
	{
		public GetGvgTargetTeamRankingRewardInfo.Request request = new GetGvgTargetTeamRankingRewardInfo.Request();
		public GetGvgTargetTeamRankingRewardInfo.Response response = new GetGvgTargetTeamRankingRewardInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTargetTeamRankingRewardInfo/";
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
				// The as cast stores null for any response object of a different type.
				this.response = value as GetGvgTargetTeamRankingRewardInfo.Response;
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
			/// point is long, so keep it in a long rather than an int.
			/// </summary>
			public long point;	//    // ポイント

		}
	}
}
