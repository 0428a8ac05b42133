/*
 * Maps api/GetSponsorStatus/ to a Request with no added fields and a Response with a status code
 * and a single SponsorStatusInfo object.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSponsorStatus : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSponsorStatus/"; }
		}

		public override ProtocolRequest requestObject {
			// Hands back the request field itself, so the base class receives the instance created
			// at construction.
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public SponsorStatusInfo sponsorStatus;
		}
	}
}
