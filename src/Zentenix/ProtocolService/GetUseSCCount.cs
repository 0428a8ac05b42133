/*
 * Wraps the api/GetUseSCCount/ call, where the Request sends one integer effectType and the
 * Response returns a status and an integer useSC. Neither object validates or limits these values.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class GetUseSCCount : ProtocolServiceBase
    {
        /// <summary>
        /// If left unset, request.effectType holds the default 0.
        /// </summary>
        public GetUseSCCount.Request request = new GetUseSCCount.Request();
        public GetUseSCCount.Response response = new GetUseSCCount.Response();

        public override string url { get { return "api/GetUseSCCount/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetUseSCCount.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 effectType;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public Int32 useSC;
        }
    }
}
