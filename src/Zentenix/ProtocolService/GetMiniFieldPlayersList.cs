/*
 * Lists field players through GetMiniFieldPlayersList. The request carries spEffectType and
 * includeSlump as ints, and the reply lists MiniPlayerInfo field players together with
 * OriginalDetail entries.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMiniFieldPlayersList : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int spEffectType;
			/// <summary>
			/// An int rather than a bool; like spEffectType, it is sent as 0 unless the caller sets
			/// it.
			/// </summary>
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
			public List<MiniPlayerInfo> fieldPlayers;
			/// <summary>
			/// Null until a reply is stored, like fieldPlayers.
			/// </summary>
			public List<OriginalDetail> originalDetails;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMiniFieldPlayersList()
		{
		}


		public override string url {
			get {
				return "api/GetMiniFieldPlayersList/";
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
