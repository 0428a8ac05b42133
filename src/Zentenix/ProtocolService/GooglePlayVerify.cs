/*
 * Wraps the api/GooglePlayVerify/ call for a Google Play purchase. The Request sends a signature,
 * the signed data and a product id as strings, and the Response returns a status, a
 * Param.PointInfo and an integer price.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class GooglePlayVerify : ProtocolServiceBase
    {
        public GooglePlayVerify.Request request = new GooglePlayVerify.Request();
        public GooglePlayVerify.Response response = new GooglePlayVerify.Response();

        public override string url { get { return "api/GooglePlayVerify/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GooglePlayVerify.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// All three strings are held exactly as assigned, and this class does no encoding or
            /// verification of its own.
            /// </summary>
            public String signature;
            public String signeddata;
            public String productid;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.PointInfo pointInfo;
            public Int32 price;
        }
    }
}
