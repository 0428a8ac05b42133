/*
 * Calls GetLeagueMatchStatus with an empty Request. The reply carries only status and a
 * LeagueStatus list, the same list type GetLeagueMatchResult returns, without its rank and
 * rewards.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetLeagueMatchStatus : ProtocolServiceBase {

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
			/// Null in the default Response, and filled only once responseObject is given the
			/// reply.
			/// </summary>
			public List<LeagueStatus> leagueList;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetLeagueMatchStatus()
		{
		}


		public override string url {
			get {
				return "api/GetLeagueMatchStatus/";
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
