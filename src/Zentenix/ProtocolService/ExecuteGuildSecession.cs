/*
 * Wraps the api/ExecuteGuildSecession/ call: the request carries one long targetTeamId, and the
 * reply returns only a status.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteGuildSecession : ProtocolServiceBase
	{
		public ExecuteGuildSecession.Request request = new ExecuteGuildSecession.Request();
		public ExecuteGuildSecession.Response response = new ExecuteGuildSecession.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteGuildSecession/";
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
				this.response = (value as ExecuteGuildSecession.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Defaults to 0 when never set, and the request then carries 0 for this field.
			/// </summary>
			public long targetTeamId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
