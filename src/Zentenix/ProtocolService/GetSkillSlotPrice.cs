/*
 * Pairs api/GetSkillSlotPrice/ with an empty Request and a Response giving a status, a level, a
 * ticket count and a list of SlotPrice entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSkillSlotPrice : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url {
			get { return "api/GetSkillSlotPrice/"; }
		}

		public override ProtocolRequest requestObject {
			get { return request; }
		}
		public override ProtocolResponse responseObject {
			get { return response; }
			// A value that is not a Response becomes null through the as cast.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public Int32 level;
			public Int32 ticket;
			public List<SlotPrice> slotPriceList;
		}
	}
}
