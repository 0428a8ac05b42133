/*
 * Describes api/GetSponsorEffect/, whose Response nests effects two deep: a list of
 * SponsorEffectList, each holding its own list of SponsorEffect.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSponsorEffect : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSponsorEffect/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Any value of another type is stored as null, since as does not throw.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<SponsorEffectList> effectLists;
		}
	}
}
