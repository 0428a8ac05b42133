/*
 * Wraps the api/DisableTipDisplay/ call: the request identifies tips by eventType, eventId and
 * tipsGroupId, and the reply carries only a status code.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class DisableTipDisplay : ProtocolServiceBase
	{
		public DisableTipDisplay.Request request = new DisableTipDisplay.Request();
		public DisableTipDisplay.Response response = new DisableTipDisplay.Response();

		public override string url
		{
			get
			{
				return "api/DisableTipDisplay/";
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
				// Assigning any other response type leaves response null because of the as cast.
				this.response = (value as DisableTipDisplay.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventType;
			public int eventId;
			public int tipsGroupId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
