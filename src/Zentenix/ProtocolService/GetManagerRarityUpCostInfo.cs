/*
 * Fetches rarity-up costs from GetManagerRarityUpCostInfo with an empty request. The reply returns
 * two lists, costInfo and legendCostInfo, which share the RarityUpCostInfo element type.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetManagerRarityUpCostInfo : ProtocolServiceBase {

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
			public List<RarityUpCostInfo> costInfo;
			/// <summary>
			/// Both lists stay null in the Response built at construction, so code that reads them
			/// before a reply is stored must allow for null.
			/// </summary>
			public List<RarityUpCostInfo> legendCostInfo;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetManagerRarityUpCostInfo()
		{
		}


		public override string url {
			get {
				return "api/GetManagerRarityUpCostInfo/";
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
