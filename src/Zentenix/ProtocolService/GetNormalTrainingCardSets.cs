/*
 * Fetches training card sets for one original player, named by a long id. The reply gives card set
 * ids plus two remaining counts, one for shuffles and one for the next hard training.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetNormalTrainingCardSets : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// A long, as in GetOriginalPlayerTrainingLastBonus; it is sent as 0 unless set before
			/// the call.
			/// </summary>
			public long originalPlayerId;
			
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
			/// Null until a reply is stored.
			/// </summary>
			public List<int> cardSetIds;
			public int shuffleCountRemaining;
			public int nextHardTrainingRemaining;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetNormalTrainingCardSets()
		{
		}


		public override string url {
			get {
				return "api/GetNormalTrainingCardSets/";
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
