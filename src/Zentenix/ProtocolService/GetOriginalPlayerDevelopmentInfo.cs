/*
 * Reads development data from GetOriginalPlayerDevelopmentInfo with an empty request. The reply
 * has development entries, two ticket counts, a recruitment target position, the original player
 * count and three isUpdate ints for development, cadet and retire info.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOriginalPlayerDevelopmentInfo : ProtocolServiceBase {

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
			/// Null until responseObject stores a reply.
			/// </summary>
			public List<OriginalPlayerDevelopmentInfo> developments;
			public int recoverTrainingCountTicketNum;
			public int recoverStaminaTicketNum;
			public int recruitmentTargetPosition;
			public int originalPlayerNum;
			/// <summary>
			/// These three flags are ints rather than bools, and all read 0 in the default
			/// Response, the same as a reply reporting no update.
			/// </summary>
			public int isUpdateDevelopmentInfo;
			public int isUpdateCadetInfo;
			public int isUpdateRetireInfo;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOriginalPlayerDevelopmentInfo()
		{
		}


		public override string url {
			get {
				return "api/GetOriginalPlayerDevelopmentInfo/";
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
