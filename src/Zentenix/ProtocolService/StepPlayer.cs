/*
 * Describes api/StepPlayer/: the Request gives a board id and an x and y pair, and the Response
 * returns a status with getTicketNum and getLotteryNum counts.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class StepPlayer : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/StepPlayer/"; }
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
			public Int32 boardId;
			/// <summary>
			/// These are plain Int32 coordinates, the same type as MassInfo.positionX and
			/// positionY.
			/// </summary>
			public Int32 x;
			public Int32 y;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public Int32 getTicketNum;
			public Int32 getLotteryNum;
		}
	}
}
