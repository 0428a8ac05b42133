/*
 * Wraps the api/MoveFacilityToWarehouse/ call, where the Request sends one townItemId and the
 * Response returns a status and an integer warehouseItemId. The reverse move goes through
 * MoveFacilityFromWarehouse.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class MoveFacilityToWarehouse : ProtocolServiceBase
    {
        public MoveFacilityToWarehouse.Request request = new MoveFacilityToWarehouse.Request();
        public MoveFacilityToWarehouse.Response response = new MoveFacilityToWarehouse.Response();

        public override string url { get { return "api/MoveFacilityToWarehouse/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as MoveFacilityToWarehouse.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int64 townItemId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            /// <summary>
            /// This Int32 is narrower than the Int64 townItemId sent, and it reads 0 on the initial
            /// Response until a reply sets it.
            /// </summary>
            public Int32 warehouseItemId;
        }
    }
}
