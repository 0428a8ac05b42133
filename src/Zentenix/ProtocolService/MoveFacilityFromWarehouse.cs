/*
 * Wraps the api/MoveFacilityFromWarehouse/ call. Its Request has the same four fields as
 * MoveFacility (townItemId, startX, startY and direction), but its Response returns only a status,
 * without a Param.PointInfo.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class MoveFacilityFromWarehouse : ProtocolServiceBase
    {
        public MoveFacilityFromWarehouse.Request request = new MoveFacilityFromWarehouse.Request();
        public MoveFacilityFromWarehouse.Response response = new MoveFacilityFromWarehouse.Response();

        public override string url { get { return "api/MoveFacilityFromWarehouse/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as MoveFacilityFromWarehouse.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// This townItemId is Int64, while MoveFacilityToWarehouse returns warehouseItemId as
            /// Int32, and nothing here converts between the two ids.
            /// </summary>
            public Int64 townItemId;
            public Int32 startX;
            public Int32 startY;
            public Int32 direction;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
        }
    }
}
