/*
 * Wraps the api/ExecuteFanClubPlan/ call: the request sends one planId, and the reply's status can
 * be compared against Response.Status.OK.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteFanClubPlan : ProtocolServiceBase
	{
		public ExecuteFanClubPlan.Request request = new ExecuteFanClubPlan.Request();
		public ExecuteFanClubPlan.Response response = new ExecuteFanClubPlan.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteFanClubPlan/";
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
				this.response = (value as ExecuteFanClubPlan.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int planId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>Values of status.</summary>
			public static class Status {
				/// <summary>
				/// Copies ProtocolStatusCode.OK as a const int, so it compares directly with the
				/// int status field without a cast at each use.
				/// </summary>
				public const int OK = (int)ProtocolStatusCode.OK;
			}

			public int status;
		}
	}
}
