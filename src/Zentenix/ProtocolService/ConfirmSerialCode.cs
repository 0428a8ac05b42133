/*
 * Shapes the ConfirmSerialCode call: the Request carries a string serial, the Response an int
 * status, and url returns api/ConfirmSerialCode/.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ConfirmSerialCode : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Has no initializer, so it is null until a caller assigns a serial.
            /// </summary>
            public string serial;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ConfirmSerialCode/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
