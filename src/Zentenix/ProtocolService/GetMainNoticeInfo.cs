/*
 * Sends only the empty request to GetMainNoticeInfo. The reply brings a BannerInfo list and a
 * FlowTextInfo list alongside status.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMainNoticeInfo : ProtocolServiceBase {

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
			public List<BannerInfo> bannerInfoList;
			public List<FlowTextInfo> flowTextInfoList;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMainNoticeInfo()
		{
		}


		public override string url {
			get {
				return "api/GetMainNoticeInfo/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		/// <summary>
		/// The given object is stored through an as cast, so one of another type leaves response
		/// null rather than raising an error.
		/// </summary>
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
