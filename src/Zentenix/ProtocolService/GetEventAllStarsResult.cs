/*
 * Requests a player's all-stars event results with an empty request, and the response gives ranks
 * and point totals for both the guild contest and the individual contest.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventAllStarsResult : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// Point totals are long while ranks and the guild win count are int, so code that copies
		/// them must keep the wider type for points.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    // ギルドの個人戦順位
            public int guildEventRank;

            // ギルド戦個人戦合計ポイント
            public long guildTotalPoint;

            // ギルド勝利数
            public int guildWinNum;

            // 個人戦順位
            public int eventRank;

            // 個人戦合計ポイント
            public long totalPoint;
		}
		public override string url
		{
			get
			{
				return "api/GetEventAllStarsResult/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
