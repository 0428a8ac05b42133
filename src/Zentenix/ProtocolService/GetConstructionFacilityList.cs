/*
 * Shapes the GetConstructionFacilityList call: an empty Request, and a Response with an int status
 * and a list of BuiltFacilityLists from the Param namespace; url returns
 * api/GetConstructionFacilityList/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetConstructionFacilityList : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<BuiltFacilityLists> builtFacilityLists;
		}

		public Request request = new Request();
		public Response response = new Response();

		public override string url { get { return "api/GetConstructionFacilityList/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		/// <summary>
		/// The as cast turns an assignment that is not a Response into null.
		/// </summary>
		public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
	}
}
