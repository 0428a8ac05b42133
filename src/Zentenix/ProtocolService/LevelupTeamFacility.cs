/*
 * Wraps the api/LevelupTeamFacility/ call. The Request sends two integers, type and yp, and the
 * Response returns only a status, with no Param.PointInfo, unlike LevelupFacility.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class LevelupTeamFacility : ProtocolServiceBase
    {
        public LevelupTeamFacility.Request request = new LevelupTeamFacility.Request();
        public LevelupTeamFacility.Response response = new LevelupTeamFacility.Response();

        public override string url { get { return "api/LevelupTeamFacility/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as LevelupTeamFacility.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int32 type;
            public Int32 yp;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            /// <summary>
            /// This is the only reply field, and it reads 0 on the initial Response, the same as a
            /// zero status from a real reply.
            /// </summary>
            public Int32 status;
        }
    }
}
