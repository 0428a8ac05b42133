using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	/// <summary>
	/// Wraps the api/GetItemAcquisitionInfo/ call. The request carries no fields, so only what the
	/// base request holds is sent.
	/// </summary>
	public class GetItemAcquisitionInfo : ProtocolServiceBase {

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
			public List<ItemList> itemLists;
			/// <summary>The team's state after its comeback; null when the team is not coming back.</summary>
			public TeamInfo comeback;
			/// <summary>When each of itemLists was acquired, in the same order.</summary>
			public List<string> times;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetItemAcquisitionInfo()
		{
		}


		public override string url {
			get {
				return "api/GetItemAcquisitionInfo/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// The "as" cast leaves response null when the value is not this class's Response,
				// so callers must check for null before reading it.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
