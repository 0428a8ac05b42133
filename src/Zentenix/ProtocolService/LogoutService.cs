/*
 * Wraps the parameterless api/LogoutService/ call, whose Response carries only a status, so these
 * two objects neither send nor return session data.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class LogoutService : ProtocolServiceBase
    {
        /// <summary>
        /// A fresh empty Request is enough, because it has no fields to fill.
        /// </summary>
        public LogoutService.Request request = new LogoutService.Request();
        public LogoutService.Response response = new LogoutService.Response();

        public override string url { get { return "api/LogoutService/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as LogoutService.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
        }
    }
}
