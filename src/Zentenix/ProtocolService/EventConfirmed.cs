/*
 * Wraps the api/EventConfirmed/ call: the caller puts a list of UserEventList entries into
 * request.userEvent, and the reply holds only a status.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class EventConfirmed : ProtocolServiceBase
	{
		public EventConfirmed.Request request = new EventConfirmed.Request();
		public EventConfirmed.Response response = new EventConfirmed.Response();

		public override string url
		{
			get
			{
				return "api/EventConfirmed/";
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
				this.response = (value as EventConfirmed.Response);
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
			/// Null until a caller assigns it, because this class never creates the list.
			/// </summary>
			public List<Param.UserEventList> userEvent;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
