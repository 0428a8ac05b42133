/*
 * Sends an eventId and receives a ranking as an EventRankInfo list. The reply has the same shape
 * as GetGvgTeamFriendRanking's but comes from its own endpoint path, and the usual overrides bind
 * it to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamRanking : ProtocolServiceBase
	{
		public GetGvgTeamRanking.Request request = new GetGvgTeamRanking.Request();
		public GetGvgTeamRanking.Response response = new GetGvgTeamRanking.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamRanking/";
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
				// An assigned object of another response type leaves response null.
				this.response = value as GetGvgTeamRanking.Response;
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
			/// ranking has no initializer and is null until replaced.
			/// </summary>
			public List<EventRankInfo> ranking;	//    // 団ランキング情報

		}
	}
}
