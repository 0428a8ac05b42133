/*
 * Wraps the api/ExecuteFanFestPlan/ call: the Request has no fields, and the reply returns a
 * status, a FanClubPlanResultInfo and a PointInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteFanFestPlan : ProtocolServiceBase
	{
		public ExecuteFanFestPlan.Request request = new ExecuteFanFestPlan.Request();
		public ExecuteFanFestPlan.Response response = new ExecuteFanFestPlan.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteFanFestPlan/";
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
			set
			{
				this.response = (value as ExecuteFanFestPlan.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Values of status.</summary>
			public static class Status {
				/// <summary>
				/// The cast to int lets callers write status == Status.OK; no other status value is
				/// named in this class.
				/// </summary>
				public const int OK = (int)ProtocolStatusCode.OK;
			}

			public int status;
			public Param.FanClubPlanResultInfo fanClubPlanResultInfo;
			public Param.PointInfo pointInfo;
		}
	}
}
