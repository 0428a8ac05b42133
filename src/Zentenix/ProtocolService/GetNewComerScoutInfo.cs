/*
 * Reads newcomer scout settings from GetNewComerScoutInfo with an empty request. The reply has a
 * one-play value, a count limit, detail text, startAt and endAt strings and a path, matching
 * GetLimiterScoutInfo.Response without tenPlay and gainMaxCount.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetNewComerScoutInfo : ProtocolServiceBase {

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
			public int onePlay;
			/// <summary>
			/// Reads 0 in the default Response until a reply replaces the object.
			/// </summary>
			public int limitCount;
			public string detail;
			public string startAt;
			public string endAt;
			public string path;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetNewComerScoutInfo()
		{
		}


		public override string url {
			get {
				return "api/GetNewComerScoutInfo/";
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
