/*
 * Returns the current excite match's info, its ranked reward list, a last-update time and an
 * estimated win count, all from an empty request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchRanking : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// lastUpdateAt is a string, so any time logic on it needs parsing by the caller.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

            // 激トク回の情報
            public Param.ExciteMatchInfo matchInfo;

            // 激戦ランキング報酬リスト
            public List<Param.ExciteMatchRankedReward> rankedRewards;

            // 最終更新時間（ランキングが０の場合）
            public string lastUpdateAt;

            public int estimatedWinNum;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchRanking/";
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
				// Null when the assigned object is not this Response.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
