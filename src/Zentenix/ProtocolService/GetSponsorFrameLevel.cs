/*
 * Binds api/GetSponsorFrameLevel/ to an empty Request and a Response with a status and a list of
 * FrameInfo entries, each giving a level, a sponsor count and a capacity.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSponsorFrameLevel : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSponsorFrameLevel/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// The as cast stores null for anything that is not a Response.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<FrameInfo> frameList;
		}
	}
}
