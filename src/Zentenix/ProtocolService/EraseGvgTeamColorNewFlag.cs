/*
 * Wraps the api/EraseGvgTeamColorNewFlag/ call: the request carries one eventId, and the reply
 * returns a status code.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class EraseGvgTeamColorNewFlag : ProtocolServiceBase
	{
		public EraseGvgTeamColorNewFlag.Request request = new EraseGvgTeamColorNewFlag.Request();
		public EraseGvgTeamColorNewFlag.Response response = new EraseGvgTeamColorNewFlag.Response();

		public override string url
		{
			get
			{
				return "api/EraseGvgTeamColorNewFlag/";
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
				this.response = (value as EraseGvgTeamColorNewFlag.Response);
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
			/// Defaults to 0 if the caller never assigns it, and the request then carries 0.
			/// </summary>
			public int eventId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
