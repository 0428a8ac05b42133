/*
 * Defines the call at api/GetFanClubExeConfirmInfo/. It sends a count of games to consume and
 * returns a status plus a plan schedule of the same type the cancel-plan call returns.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFanClubExeConfirmInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int gameCnt; 		// 消費試合数
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Values of status.</summary>
			public static class Status {
				/// <summary>
				/// Only OK is named here; any other status value has no constant in this class.
				/// </summary>
				public const int OK = (int)ProtocolStatusCode.OK;
			}

			public int status;			// 処理結果
			public FanClubPlanSchedule fanClubPlanSchedule;		// プランスケジュール
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFanClubExeConfirmInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFanClubExeConfirmInfo/";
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
