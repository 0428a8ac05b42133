/*
 * Lists pitchers through GetMiniPitchersList. It takes the same spEffectType and includeSlump ints
 * as GetMiniFieldPlayersList and returns pitchers, the current rotation and original details
 * instead of field players.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMiniPitchersList : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int spEffectType;
			public int includeSlump;
			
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
			public List<MiniPlayerInfo> pitchers;
			/// <summary>
			/// Stays 0 in the default Response, so a read made before any reply cannot be told
			/// apart from a real rotation of 0.
			/// </summary>
			public int currentRotation;
			public List<OriginalDetail> originalDetails;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMiniPitchersList()
		{
		}


		public override string url {
			get {
				return "api/GetMiniPitchersList/";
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
