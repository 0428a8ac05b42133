/*
 * Asks GetLeagueRankReward for RewardInfo entries chosen by a type and a leagueRank. Callers set
 * those two ints on request before sending, and both default to 0.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetLeagueRankReward : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int type;
			public int leagueRank;
			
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
			/// Stays null until responseObject stores a reply. An object of another type passed
			/// there leaves response itself null.
			/// </summary>
			public List<RewardInfo> rewardList;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetLeagueRankReward()
		{
		}


		public override string url {
			get {
				return "api/GetLeagueRankReward/";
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
