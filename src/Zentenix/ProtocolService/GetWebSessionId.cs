/*
 * Wraps the parameterless api/GetWebSessionId/ call, whose Response returns a status and a
 * sessionId string.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class GetWebSessionId : ProtocolServiceBase
    {
        public GetWebSessionId.Request request = new GetWebSessionId.Request();
        public GetWebSessionId.Response response = new GetWebSessionId.Response();

        public override string url { get { return "api/GetWebSessionId/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetWebSessionId.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            /// <summary>
            /// This field is null on the initial Response. GetWebSessionIdWithLogin returns the
            /// same two fields but also sends a type and key.
            /// </summary>
            public String sessionId;
        }
    }
}
