/*
 * Describes api/PlayBonusScout/: the Request names a scout and one selection id, and the Response
 * returns a status with a list of HitPlayerInfo.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class PlayBonusScout : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/PlayBonusScout/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Anything other than a Response is stored as null by the as cast.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			public Int32 scoutId;
			public Int32 selectId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<HitPlayerInfo> hitPlayerInfos;
		}
	}
}
