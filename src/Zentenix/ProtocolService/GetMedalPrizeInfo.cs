/*
 * Reads medal prizes from GetMedalPrizeInfo using an empty request, receiving a medal count plus
 * normal and special MedalPrize lists. The response field holds an object from construction on,
 * unless responseObject is set with something that is not a Response.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMedalPrizeInfo : ProtocolServiceBase {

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
			/// Reads 0 in the default Response, the same value a reply reporting no medals would
			/// give.
			/// </summary>
			public int medalNum;
			public List<MedalPrize> normalMedalPrizes;
			public List<MedalPrize> specialMedalPrizes;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMedalPrizeInfo()
		{
		}


		public override string url {
			get {
				return "api/GetMedalPrizeInfo/";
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
