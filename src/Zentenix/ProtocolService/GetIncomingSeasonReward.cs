/*
 * Requests rewards by an int rewardType and an int season and returns them as a list of ItemList.
 * The url, requestObject and responseObject overrides tie this endpoint path and both objects to
 * ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetIncomingSeasonReward : ProtocolServiceBase
	{
		public GetIncomingSeasonReward.Request request = new GetIncomingSeasonReward.Request();
		public GetIncomingSeasonReward.Response response = new GetIncomingSeasonReward.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetIncomingSeasonReward/";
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
				// The as cast makes response null when a different response type is assigned.
				this.response = value as GetIncomingSeasonReward.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int rewardType;	//    // ランキング報酬タイプ
            /// <summary>
            /// season stays 0 when the caller leaves it unset.
            /// </summary>
            public int season;      //    // シーズン 201811 や　201812 の前半月後半月を指定したい時に入れる.　
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			public List<ItemList> rewards;	//    // 報酬
		}
	}
}
