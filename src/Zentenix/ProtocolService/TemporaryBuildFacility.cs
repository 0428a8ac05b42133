/*
 * Defines api/TemporaryBuildFacility/: the Request gives a facility id, startX, startY and a
 * direction, and the Response returns a status and a list of HomeTownCompatibilityEffect.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class TemporaryBuildFacility : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/TemporaryBuildFacility/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// The as cast stores null for non-Response values.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			public Int32 facilityId;
			public Int32 startX;
			public Int32 startY;
			/// <summary>
			/// This is an Int32 with no range check in this class.
			/// </summary>
			public Int32 direction;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<HomeTownCompatibilityEffect> homeTownCompatibilityEffect;
		}
	}
}
