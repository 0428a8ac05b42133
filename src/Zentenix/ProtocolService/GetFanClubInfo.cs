/*
 * Shapes the GetFanClubInfo call: the Request has no fields, and the Response returns an int
 * status, a string name, int values for subscription, its max and gain, popularity and todayBoost,
 * plus three lists of Param types; url returns api/GetFanClubInfo/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetFanClubInfo : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public string name;
            public int subscription;
            public int subscriptionMax;
            public int subscriptionGain;
            public int popularity;
            public List<FanVoiceInfo> fanVoices;
            /// <summary>
            /// lines and platinumLines share the FanServicePlanLineInfo element type and differ
            /// only by name.
            /// </summary>
            public List<FanServicePlanLineInfo> lines;
            public List<FanServicePlanLineInfo> platinumLines;
            public int todayBoost;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/GetFanClubInfo/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }

    }
}
