/*
 * Describes api/GetTotalConfrontation/: the Request names a team by an Int32 id, and the Response
 * returns a status and a list of GameResult records.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetTotalConfrontation : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetTotalConfrontation/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// The as cast makes response null when the assigned object is not a Response.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			public Int32 teamId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<GameResult> gameResults;
		}
	}
}
