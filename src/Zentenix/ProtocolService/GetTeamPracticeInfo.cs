/*
 * Binds api/GetTeamPracticeInfo/ to an empty Request and a Response with a status and three
 * PracticeInfo lists named fielder, pitcher and whole, the same names as three of the
 * GetTeamKeyWord lists.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetTeamPracticeInfo : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetTeamPracticeInfo/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Values of any other type become null through the as cast.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<PracticeInfo> fielder;
			public List<PracticeInfo> pitcher;
			public List<PracticeInfo> whole;
		}
	}
}
