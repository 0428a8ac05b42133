/*
 * Wraps the api/ExecuteGvgYell/ call: the request sends an eventId, and the reply returns a status
 * and an int treasureBoxGauge.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExecuteGvgYell : ProtocolServiceBase
	{
		public ExecuteGvgYell.Request request = new ExecuteGvgYell.Request();
		public ExecuteGvgYell.Response response = new ExecuteGvgYell.Response();

		public override string url
		{
			get
			{
				return "api/ExecuteGvgYell/";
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
				// The as cast stores null for any reply of another type.
				this.response = (value as ExecuteGvgYell.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int treasureBoxGauge;
		}
	}
}
