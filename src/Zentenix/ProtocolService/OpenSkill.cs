/*
 * Wraps the api/OpenSkill/ call. The Request names a player by a 64-bit playerId with a type and a
 * skillSlotNo, and the Response returns a status and a Param.PointInfo.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class OpenSkill : ProtocolServiceBase
    {
        public OpenSkill.Request request = new OpenSkill.Request();
        public OpenSkill.Response response = new OpenSkill.Response();

        public override string url { get { return "api/OpenSkill/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as OpenSkill.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            public Int64 playerId;
            public Int32 type;
            /// <summary>
            /// An integer slot number with no range check in this class, so any value, including 0
            /// from an unset field, is kept as is.
            /// </summary>
            public Int32 skillSlotNo;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public param.PointInfo pointInfo;
        }
    }
}
