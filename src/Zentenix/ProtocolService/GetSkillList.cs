/*
 * Binds api/GetSkillList/ to a fieldless Request and a Response with a status code and an ItemInfo
 * list, exposed through three base-class overrides.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetSkillList : ProtocolServiceBase {
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetSkillList/"; }
		}

		public override ProtocolRequest requestObject
		{
			get { return request; }
		}
		public override ProtocolResponse responseObject
		{
			get { return response; }
			// The as cast turns an object of any other type into null, so response is then null.
			set { response = value as Response; }
		}


		[Serializable]
		public class Request : ProtocolRequest {

		}

		[Serializable]
		public class Response : ProtocolResponse {
			public Int32 status;
			public List<ItemInfo> skillList;
		}
	}
}
