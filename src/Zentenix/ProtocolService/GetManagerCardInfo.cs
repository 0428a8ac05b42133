/*
 * Loads manager cards from GetManagerCardInfo. The request picks a gameType, and the reply lists
 * ManagerCardInfo entries as managerCards.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetManagerCardInfo : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Defaults to 0, the value GetMiniFirstTeamList.Request.GameType names Normal; this
			/// request declares no constants of its own.
			/// </summary>
			public int gameType;
			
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
			/// Null until a reply is stored through responseObject.
			/// </summary>
			public List<ManagerCardInfo> managerCards;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetManagerCardInfo()
		{
		}


		public override string url {
			get {
				return "api/GetManagerCardInfo/";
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
