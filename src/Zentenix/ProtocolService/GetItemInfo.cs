using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	/// <summary>
	/// Wraps the api/GetItemInfo/ call, which sends one int, type, chosen by the caller.
	/// </summary>
	public class GetItemInfo : ProtocolServiceBase {
		/// <summary>
		/// Values of Request.type named by callers (1 is the skill list and 2 the material list in
		/// SkillSceneWorker, 16 the excite match items).
		/// </summary>
		public enum item_type {
			TICKET = 3,
		}


	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Set this before the request is sent; it is never set here, so it stays 0 unless the
			/// caller assigns it.
			/// </summary>
			public int type;
			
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
			public List<ItemInfo> itemInfoList;
			public List<int> syntheticSkillList;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetItemInfo()
		{
		}


		public override string url {
			get {
				return "api/GetItemInfo/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// A value of any other type becomes null through the "as" cast instead of
				// throwing.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
