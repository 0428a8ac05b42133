/*
 * Wraps the parameterless api/GetWarehouseInfomation/ call, with the endpoint and class name
 * spelled as shown. The Response returns a status and a list of Param.WarehouseFacilityLists
 * entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class GetWarehouseInfomation : ProtocolServiceBase
    {
        public GetWarehouseInfomation.Request request = new GetWarehouseInfomation.Request();
        public GetWarehouseInfomation.Response response = new GetWarehouseInfomation.Response();

        public override string url { get { return "api/GetWarehouseInfomation/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetWarehouseInfomation.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            /// <summary>
            /// This list is null on the initial Response until a reply supplies it, so an empty
            /// list and a null list are distinct cases for readers.
            /// </summary>
            public List<param.WarehouseFacilityLists> warehouseFacilityLists;
        }
    }
}
