/*
 * Binds api/PlayShopGacha/ to an empty Request and a Response with a status, an item id, the
 * item's name and an additionYP value.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class PlayShopGacha : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/PlayShopGacha/"; }
		}

		public override ProtocolRequest requestObject
		{
			get { return request; }
		}
		public override ProtocolResponse responseObject
		{
			get { return response; }
			// The as cast leaves response null for any non-Response value.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public Int32 itemid;
			public String itemName;
			public Int32 additionYP;
		}
	}
}
