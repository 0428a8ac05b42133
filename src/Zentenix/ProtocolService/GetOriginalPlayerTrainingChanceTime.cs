/*
 * Reads chance times from GetOriginalPlayerTrainingChanceTime. The request has no fields, and the
 * reply holds status and a list of OriginalPlayerChanceTimeInfo entries named chanceTimes.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOriginalPlayerTrainingChanceTime : ProtocolServiceBase {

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
			/// Null in the Response created with this object, and replaced, not merged, when
			/// responseObject stores a reply.
			/// </summary>
			public List<OriginalPlayerChanceTimeInfo> chanceTimes;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOriginalPlayerTrainingChanceTime()
		{
		}


		public override string url {
			get {
				return "api/GetOriginalPlayerTrainingChanceTime/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// The as cast turns any object that is not this Response into null.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
