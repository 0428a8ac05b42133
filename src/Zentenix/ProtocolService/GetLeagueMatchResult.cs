/*
 * Sends an empty Request to GetLeagueMatchResult and reads back league standings, the winning
 * league id, the player's rank and two reward lists. Both request and response are created along
 * with the object, so neither is null before the call.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetLeagueMatchResult : ProtocolServiceBase {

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
			public List<LeagueStatus> leagueList;
			public long winLeagueId;
			public int rank;
			public List<ItemInfo> reward;
			public List<ItemInfo> winLeagueReward;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetLeagueMatchResult()
		{
		}


		public override string url {
			get {
				return "api/GetLeagueMatchResult/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// The as cast stores null instead of throwing when the object given is not this
				// class's Response.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
