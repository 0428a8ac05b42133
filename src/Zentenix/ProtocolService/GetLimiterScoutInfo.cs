/*
 * Reads the GetLimiterScoutInfo settings through an empty request. The reply holds values for one
 * and ten plays, a count limit, a gain maximum, detail text, a period given as startAt and endAt
 * strings, and a path.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetLimiterScoutInfo : ProtocolServiceBase {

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
			public int tenPlay;
			public int limitCount;
			public string detail;
			public int gainMaxCount;
			/// <summary>
			/// startAt and endAt arrive as plain strings; nothing in this class parses them as
			/// dates.
			/// </summary>
			public string startAt;
			public string endAt;
			public string path;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetLimiterScoutInfo()
		{
		}


		public override string url {
			get {
				return "api/GetLimiterScoutInfo/";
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
