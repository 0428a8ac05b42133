/*
 * Describes api/SetTeamPractice/: the Request gives a type, a frame number and a list of keyword
 * ids, and the Response returns a status and one PracticeInfo.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class SetTeamPractice : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/SetTeamPractice/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Values of another type become null because of the as cast.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			public Int32 type;
			public Int32 frameNo;
			public List<Int32> keyWordId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public PracticeInfo practiceInfo;
		}
	}
}
