/*
 * Defines the call at api/GetFanClubFigureInfo/, which sends a type and returns fan club details.
 * These are whether a plan can run, the counted game result, the plan and membership limits, the
 * fan club info and the list of plans.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFanClubFigureInfo : ProtocolServiceBase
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
			public int planning;		// プラン実行可否
			public int fanClubResult;	// 集計対象試合結果
			public int planningMax;		// プラン実行限界数
			public int memvershipMax;	// ファンクラブ会員上限数
			
			public FanClubInfo fanClubInfo;			// ファンクラブ情報
			/// <summary>
			/// Null in the default Response built below; only an assigned response can fill it.
			/// </summary>
			public List<FanClubPlan> fanClubPlan;			// プラン情報
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFanClubFigureInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFanClubFigureInfo/";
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
				response = value as Response;
			}
		}
	}
}
