/*
 * Wraps the api/MoveFacility/ call. The Request names a facility by townItemId and gives a start
 * position and direction as integers, and the Response returns a status and a Param.PointInfo.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class MoveFacility : ProtocolServiceBase
    {
        public MoveFacility.Request request = new MoveFacility.Request();
        public MoveFacility.Response response = new MoveFacility.Response();

        public override string url { get { return "api/MoveFacility/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as MoveFacility.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int64 townItemId;
            /// <summary>
            /// startX and startY are plain integers with no range check here, and direction is an
            /// integer code whose values this class does not define.
            /// </summary>
            public Int32 startX;
            public Int32 startY;
            public Int32 direction;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.PointInfo pointInfo;
        }
    }
}
