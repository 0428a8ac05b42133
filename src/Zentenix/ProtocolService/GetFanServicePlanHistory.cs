/*
 * Shapes the GetFanServicePlanHistory call: an empty Request, and a Response with an int status
 * and a list of FanServiceHistory entries from the Param namespace; url returns
 * api/GetFanServicePlanHistory/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetFanServicePlanHistory : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public List<FanServiceHistory> histories;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetFanServicePlanHistory/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// Assigning anything other than this Response leaves response null because of the as cast.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
