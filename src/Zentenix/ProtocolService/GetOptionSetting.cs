/*
 * Reads account and option data from GetOptionSetting with an empty request. The reply holds a
 * customer code, two support URL strings, a password, a push list, two button enable ints, two
 * item status ints and two Yc amounts.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetOptionSetting : ProtocolServiceBase {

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
			public long customerCode;
			public string pcSupportURL;
			public string mobileSupportURL;
			public string password;
			/// <summary>
			/// push is a List&lt;int&gt; left null in the default Response; the is... fields below
			/// are ints, not bools, so callers compare them as numbers.
			/// </summary>
			public List<int> push;
			public int isEnablePasswordButton;
			public int isEnableCampaignButton;
			public int isYto2ItemStatus;
			public int isYtsItemStatus;
			public int consumptionYc;
			public int acquisitionYc;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetOptionSetting()
		{
		}


		public override string url {
			get {
				return "api/GetOptionSetting/";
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
