/*
 * Wraps the api/GetWebSessionIdWithLogin/ call. The Request sends an integer type and a key
 * string, and the Response returns a status and a sessionId, the same reply shape as
 * GetWebSessionId.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class GetWebSessionIdWithLogin : ProtocolServiceBase
    {
        public GetWebSessionIdWithLogin.Request request = new GetWebSessionIdWithLogin.Request();
        public GetWebSessionIdWithLogin.Response response = new GetWebSessionIdWithLogin.Response();

        public override string url { get { return "api/GetWebSessionIdWithLogin/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetWebSessionIdWithLogin.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 type;
            /// <summary>
            /// Starts null, and nothing in this class fills or checks it, so the caller must set it
            /// on request.
            /// </summary>
            public String key;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public String sessionId;
        }
    }
}
