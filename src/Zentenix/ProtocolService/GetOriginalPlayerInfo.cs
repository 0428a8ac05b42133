/*
 * Sends a list of ComGetPlayerInfo entries to GetOriginalPlayerInfo and receives a list of
 * OriginalPlayerInfo players back.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOriginalPlayerInfo : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Starts null because the constructor leaves it unset, so the caller must assign a
			/// list before adding entries to it.
			/// </summary>
			public List<ComGetPlayerInfo> getPlayers;
			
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
			/// Also null in the default Response.
			/// </summary>
			public List<OriginalPlayerInfo> players;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOriginalPlayerInfo()
		{
		}


		public override string url {
			get {
				return "api/GetOriginalPlayerInfo/";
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
