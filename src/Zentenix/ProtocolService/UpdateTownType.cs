/*
 * Binds api/UpdateTownType/ to a Request with a single townTypeId and a Response that returns only
 * a status.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class UpdateTownType : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/UpdateTownType/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// The as cast turns a non-Response value into null.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// This is an Int32, like TownTypeInfo.typeId.
			/// </summary>
			public Int32 townTypeId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
		}
	}
}
