/*
 * Wraps the api/DreamScoutConsumption/ call: the caller sets costAP and npbTeamId on request, and
 * the reply returns a status together with currentAP.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class DreamScoutConsumption : ProtocolServiceBase
	{
		public DreamScoutConsumption.Request request = new DreamScoutConsumption.Request();
		public DreamScoutConsumption.Response response = new DreamScoutConsumption.Response();

		public override string url
		{
			get
			{
				return "api/DreamScoutConsumption/";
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
				this.response = (value as DreamScoutConsumption.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int costAP;
			public int npbTeamId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// This value is taken from the reply, and nothing in this class subtracts costAP
			/// locally.
			/// </summary>
			public int currentAP;
		}
	}
}
