/*
 * Maps api/StartFanServicePlan/ to a Request that names a plan line, a plan and a player, and a
 * Response with a status and a PointInfo.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class StartFanServicePlan : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/StartFanServicePlan/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// This is Int64 like FanServicePlanLineInfo.planLineId, while planId stays Int32.
			/// </summary>
			public Int64 planLineId;
			public Int32 planId;
			public Int64 playerId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public PointInfo pointInfo;
		}
	}
}
