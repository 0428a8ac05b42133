/*
 * Wraps the api/EntranceFunction/ call, sending a Request that has no fields of its own and
 * keeping the reply, which holds just a status, in response.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class EntranceFunction : ProtocolServiceBase
	{
		public EntranceFunction.Request request = new EntranceFunction.Request();
		public EntranceFunction.Response response = new EntranceFunction.Response();

		public override string url
		{
			get
			{
				return "api/EntranceFunction/";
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
				// The as cast gives null for any other response type.
				this.response = (value as EntranceFunction.Response);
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
