/*
 * Shapes the ConfirmTownType call: an empty Request, a Response with one int status, and the path
 * api/ConfirmTownType/ from url.
 */
using System;

namespace Zentenix.ProtocolService
{
    public class ConfirmTownType : ProtocolServiceBase
    {
        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/ConfirmTownType/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The getter hands out the field as the base ProtocolResponse type, and the setter narrows
        /// it back with as.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
