/*
 * Defines the api/GetSponsorContractInfo/ exchange: the Request adds no fields, and the reply
 * carries current sponsors and candidate sponsors as separate SponsorInfo lists, alongside a
 * status and a yp value.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSponsorContractInfo : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSponsorContractInfo/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Non-Response values are cast to null here.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public Int32 yp;
			public List<SponsorInfo> sponsors;
			public List<SponsorInfo> candidateSponsors;
		}
	}
}
