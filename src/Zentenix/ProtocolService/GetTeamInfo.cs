/*
 * Pairs api/GetTeamInfo/ with a Request that names a team by an Int64 id and a Response holding a
 * status and one TeamInfo.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetTeamInfo : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetTeamInfo/"; }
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
			/// This is Int64 here, while the GetTotalConfrontation Request uses Int32 for its
			/// teamId.
			/// </summary>
			public Int64 teamId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public TeamInfo teamInfo;
		}
	}
}
