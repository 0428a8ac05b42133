/*
 * Maps api/TermCleaningSupportRoom/ to a Request with one Int64 room id and a Response holding
 * only a status code.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class TermCleaningSupportRoom : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/TermCleaningSupportRoom/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Anything that is not a Response is stored as null by the as cast.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			public Int64 roomId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
		}
	}
}
