/*
 * Wraps the api/ExecuteGuildBreakup/ call: the Request has no fields, and the reply holds only a
 * status.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteGuildBreakup : ProtocolServiceBase
	{
		public ExecuteGuildBreakup.Request request = new ExecuteGuildBreakup.Request();
		public ExecuteGuildBreakup.Response response = new ExecuteGuildBreakup.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteGuildBreakup/";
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
				// A reply of another type leaves response null through the as cast, so check it
				// before reading status.
				this.response = (value as ExecuteGuildBreakup.Response);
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
			public int status;
		}
	}
}
