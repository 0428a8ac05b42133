/*
 * Fetches login bonuses from GetLoginBonusList with an empty request. The reply splits them into a
 * normal list and an other list, both of LoginBonusinfo.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetLoginBonusList : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public Request () {}
		}
		public Request request = new Request();
	#endregion Request

	#region Response
		/// <summary>
		/// Response
		/// </summary>
		[System.Serializable]
		public class Response : ProtocolResponse {
			public int status;
			public List<LoginBonusinfo> normalLoginList;
			/// <summary>
			/// Both lists are null in the Response built at construction, and the whole object is
			/// replaced, not merged, when responseObject receives a reply.
			/// </summary>
			public List<LoginBonusinfo> otherLoginList;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetLoginBonusList()
		{
		}


		public override string url {
			get {
				return "api/GetLoginBonusList/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
