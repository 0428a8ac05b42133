/*
 * Requests a ranking for an eventId and returns it as a list of EventRankInfo. GetGvgTeamRanking
 * uses the same element type at a different endpoint path, and the standard overrides expose this
 * one to ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetGvgTeamFriendRanking : ProtocolServiceBase
	{
		public GetGvgTeamFriendRanking.Request request = new GetGvgTeamFriendRanking.Request();
		public GetGvgTeamFriendRanking.Response response = new GetGvgTeamFriendRanking.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgTeamFriendRanking/";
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
				// Assigning any other response type stores null through the as cast.
				this.response = value as GetGvgTeamFriendRanking.Response;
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
			/// ranking is null in a new response.
			/// </summary>
			public List<EventRankInfo> ranking;	//    // 団ランキング情報

		}
	}
}
