/*
 * Defines the call at api/GetFanClubCancelPlanInfo/, which sends a plan frame ID and returns a
 * plan schedule with a status code. Response.Status names the status values this call's result can
 * be checked against, each taken from ProtocolStatusCode.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFanClubCancelPlanInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long frameID; 		// プラン枠ID
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Values of status.</summary>
			public static class Status {
				public const int OK = (int)ProtocolStatusCode.OK;
				/// <summary>The plan is not (or no longer) planned: the cancel request differs from the server's plans.</summary>
				public const int NOT_PLANED = (int)ProtocolStatusCode.ErrorFanClubCancel;
			}

			/// <summary>
			/// Compare this with Status.OK or Status.NOT_PLANED. Both are ints cast from
			/// ProtocolStatusCode, so they match the raw value stored here.
			/// </summary>
			public int status;			// 処理結果
			public FanClubPlanSchedule fanClubPlanSchedule;		// プランスケジュール
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFanClubCancelPlanInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFanClubCancelPlanInfo/";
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
