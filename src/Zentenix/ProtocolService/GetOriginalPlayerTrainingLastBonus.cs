/*
 * Fetches training bonus figures for one original player, named by id. The reply gives hometown,
 * facility, player count and debut values, plus training time and cost, each paired with a bonus
 * field.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOriginalPlayerTrainingLastBonus : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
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
			public int totalHomeTownParameter;
			public int facilityBonus;
			public int totalOriginalPlayerNum;
			public int debutBonus;
			public int trainingTime;
			/// <summary>
			/// trainingTimeBonus and costBonus are separate ints beside trainingTime and cost; the
			/// reply carries both, and nothing in this class combines them.
			/// </summary>
			public int trainingTimeBonus;
			public int cost;
			public int costBonus;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOriginalPlayerTrainingLastBonus()
		{
		}


		public override string url {
			get {
				return "api/GetOriginalPlayerTrainingLastBonus/";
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
