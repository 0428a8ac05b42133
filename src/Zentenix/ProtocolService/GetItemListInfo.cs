/*
 * Requests one page of item lists for a category. Callers set request.itemCategory and
 * request.page, url supplies the relative endpoint path, and a reply passed to responseObject
 * replaces response.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetItemListInfo : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int itemCategory;
			public int page;
			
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
			public List<ItemInfoList> itemInfoLists;
			/// <summary>
			/// Like every field here, it stays 0 in the Response created at construction until
			/// responseObject is given a reply.
			/// </summary>
			public int totalPageCount;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetItemListInfo()
		{
		}


		public override string url {
			get {
				return "api/GetItemListInfo/";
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
