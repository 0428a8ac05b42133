/*
 * Sends an empty request to GetOptionNewPassword; the reply returns status and a password string.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOptionNewPassword : ProtocolServiceBase {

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
			/// Null in the default Response, so read it only after responseObject has been given
			/// the reply.
			/// </summary>
			public string password;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOptionNewPassword()
		{
		}


		public override string url {
			get {
				return "api/GetOptionNewPassword/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				// An object of another type is stored as null through the as cast.
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
