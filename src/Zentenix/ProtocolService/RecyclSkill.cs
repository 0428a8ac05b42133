/*
 * Defines api/RecyclSkill/, which sends a list of skill ids and gets back only a status code.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class RecyclSkill : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/RecyclSkill/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Several ids go in one request, and nothing in this class checks for an empty or null
			/// list.
			/// </summary>
			public List<Int32> skillIdList;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
		}
	}
}
