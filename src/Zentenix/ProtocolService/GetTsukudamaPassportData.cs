/*
 * Wraps the parameterless api/GetTsukudamaPassportData/ call. The Request carries no fields, and
 * the Response returns a status plus one reward's type, id and count, three counters, and a start
 * and end time. The url, requestObject and responseObject overrides expose the endpoint path and
 * the two objects this class holds.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class GetTsukudamaPassportData : ProtocolServiceBase
    {
        public GetTsukudamaPassportData.Request request = new GetTsukudamaPassportData.Request();
        public GetTsukudamaPassportData.Response response = new GetTsukudamaPassportData.Response();

        public override string url { get { return "api/GetTsukudamaPassportData/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetTsukudamaPassportData.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public Int64 rewardId;
            public Int32 itemType;
            public Int32 itemId;
            public Int32 itemCount;
            public Int32 dayCount;
            public Int32 getCount;
            public Int32 endCount;
            /// <summary>
            /// Both times stay as raw strings, and nothing in this class parses them.
            /// </summary>
            public String startAt;
            public String endAt;
        }
    }
}
