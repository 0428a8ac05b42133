/*
 * Shapes the GetSkillFacilityInfo call: an empty Request, and a Response with an int status and
 * two SkillFacility values from the Param namespace, current and levelup; url returns
 * api/GetSkillFacilityInfo/.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetSkillFacilityInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
			public SkillFacility current;
			/// <summary>
			/// Same type as current, and both are null until assigned.
			/// </summary>
			public SkillFacility levelup;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetSkillFacilityInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; }set { response = value as Response; } }

    }
}
