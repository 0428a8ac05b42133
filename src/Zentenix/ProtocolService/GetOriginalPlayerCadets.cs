/*
 * Lists cadets through GetOriginalPlayerCadets. The request has no fields, and the reply holds
 * status and a list of OriginalPlayerInfo cadets.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOriginalPlayerCadets : ProtocolServiceBase {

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
			/// <summary>
			/// Uses the same OriginalPlayerInfo type that GetOriginalPlayerInfo returns as players,
			/// and is null until a reply is stored.
			/// </summary>
			public List<OriginalPlayerInfo> cadets;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOriginalPlayerCadets()
		{
		}


		public override string url {
			get {
				return "api/GetOriginalPlayerCadets/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// A value of another type leaves response null instead of raising an error.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
