/*
 * Defines api/GetTeamKeyWord/, which sends no fields of its own and receives a status with four
 * KeyWordInfo lists: fielder, pitcher, whole and proper.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetTeamKeyWord : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetTeamKeyWord/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Assigning any object other than a Response stores null, because the as cast does not
			// throw.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<KeyWordInfo> fielder;
			public List<KeyWordInfo> pitcher;
			public List<KeyWordInfo> whole;
			public List<KeyWordInfo> proper;
		}
	}
}
