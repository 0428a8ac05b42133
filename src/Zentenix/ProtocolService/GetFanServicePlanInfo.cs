/*
 * Shapes the GetFanServicePlanInfo call: the Request sends an int type, and the Response returns
 * an int status with planIds, a list of ints; url returns api/GetFanServicePlanInfo/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetFanServicePlanInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            public int type;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            /// <summary>
            /// Has no initializer, so it is null until assigned; a null list and an empty list are
            /// different states.
            /// </summary>
            public List<int> planIds;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetFanServicePlanInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
