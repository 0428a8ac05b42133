/*
 * Defines the call at api/GetFanClubPennantSchedule/, which sends a type and returns game results,
 * pennant ranking data and fan club bonus info along with a status. Response.Status gives the OK
 * constant, taken from ProtocolStatusCode.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFanClubPennantSchedule : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type;			// 種別
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Values of status.</summary>
			public static class Status {
				public const int OK = (int)ProtocolStatusCode.OK;
			}

			public int status;			// 処理結果
			
			public List<GameResult> gameResults;			// 試合結果情報リスト
			public PennantRankingList pennantRankingList;	// ペナントランキング情報
			public List<FanClubBonusInfo> fanClubBonusInfo;			// ファンクラブ特典情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFanClubPennantSchedule()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFanClubPennantSchedule/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				// If the assigned object is not this call's Response, the field becomes null, so
				// later reads of response need a null check.
				response = value as Response;
			}
		}
	}
}
