/*
 * Describes api/GetSupportRoomInfo/: the Request carries one category number, and the Response
 * returns two ticket counts plus a list of SupportInstitutionInfo, each with its own room lists.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSupportRoomInfo : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSupportRoomInfo/"; }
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
			/// This is the only field this Request adds, so set it on request before the call.
			/// </summary>
			public Int32 category;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public Int32 vipRoomTicketNum;
			public Int32 cleaningTicketNum;
			public List<SupportInstitutionInfo> institutions;
		}
	}
}
