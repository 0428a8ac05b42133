/*
 * Wraps the api/LevelupFacility/ call, where the Request names one facility by a 64-bit townItemId
 * and the Response returns a status and a Param.PointInfo.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class LevelupFacility : ProtocolServiceBase
    {
        public LevelupFacility.Request request = new LevelupFacility.Request();
        public LevelupFacility.Response response = new LevelupFacility.Response();

        public override string url { get { return "api/LevelupFacility/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as LevelupFacility.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Int64 matches the townItemId of MoveFacility and MoveFacilityToWarehouse, so ids
            /// passed between these calls need no narrowing.
            /// </summary>
            public Int64 townItemId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.PointInfo pointInfo;
        }
    }
}
