/*
 * Binds api/StartUsingSupportRoom/ to a Request with Int64 room and player ids and a Response with
 * a status and a PointInfo.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class StartUsingSupportRoom : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/StartUsingSupportRoom/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Non-Response values are cast to null.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// This uses the same Int64 type as SupportRoomInfo.roomId and playerId.
			/// </summary>
			public Int64 roomId;
			public Int64 playerId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public PointInfo pointInfo;
		}
	}
}
