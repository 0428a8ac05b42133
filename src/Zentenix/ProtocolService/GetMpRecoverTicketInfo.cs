/*
 * Sends an empty request to GetMpRecoverTicketInfo; the reply carries status and a list of
 * MpRecoverTicket entries.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMpRecoverTicketInfo : ProtocolServiceBase {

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
			/// Null in the Response created with this object, and null again if responseObject is
			/// given anything other than a Response.
			/// </summary>
			public List<MpRecoverTicket> mpRecoverTickets;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMpRecoverTicketInfo()
		{
		}


		public override string url {
			get {
				return "api/GetMpRecoverTicketInfo/";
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
