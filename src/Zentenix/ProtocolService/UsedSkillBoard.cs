/*
 * Describes api/UsedSkillBoard/: the Request names a board by id, and the Response returns a
 * status plus a SkillBoardInfo named playingSkillBoard.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class UsedSkillBoard : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/UsedSkillBoard/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// Assigning a non-Response object leaves response null.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// This is Int32, the same type as the StepPlayer boardId and SkillBoardInfo.id.
			/// </summary>
			public Int32 boardId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public SkillBoardInfo playingSkillBoard;
		}
	}
}
