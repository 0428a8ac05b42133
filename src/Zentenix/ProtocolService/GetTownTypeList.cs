/*
 * Maps api/GetTownTypeList/ to an empty Request and a Response with a status and a list of
 * TownTypeList entries, each pairing an occurs and a next TownTypeInfo.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetTownTypeList : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetTownTypeList/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Non-Response values are stored as null.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<TownTypeList> townTypeList;
		}
	}
}
