/*
 * Wraps the api/EraseTeamColorNewFlag/ call: the request carries a single int type and the reply
 * holds only a status; unlike EraseGvgTeamColorNewFlag, it takes no eventId.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class EraseTeamColorNewFlag : ProtocolServiceBase
	{
		public EraseTeamColorNewFlag.Request request = new EraseTeamColorNewFlag.Request();
		public EraseTeamColorNewFlag.Response response = new EraseTeamColorNewFlag.Response();

		public override string url
		{
			get
			{
				return "api/EraseTeamColorNewFlag/";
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
				// A reply of another type turns response into null through the as cast.
				this.response = (value as EraseTeamColorNewFlag.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
