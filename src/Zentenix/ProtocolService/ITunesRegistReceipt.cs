/*
 * Wraps the api/iTunesRegistReceipt/ call. The Request sends a receipt_data string and a product
 * id, and the Response has the same shape as GooglePlayVerify's: a status, a Param.PointInfo and a
 * price.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class ITunesRegistReceipt : ProtocolServiceBase
    {
        public ITunesRegistReceipt.Request request = new ITunesRegistReceipt.Request();
        public ITunesRegistReceipt.Response response = new ITunesRegistReceipt.Response();

        /// <summary>
        /// The path starts with a lowercase i while the class name is ITunesRegistReceipt, and it
        /// is this string, not the class name, that sets the endpoint.
        /// </summary>
        public override string url { get { return "api/iTunesRegistReceipt/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as ITunesRegistReceipt.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public String receipt_data;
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
