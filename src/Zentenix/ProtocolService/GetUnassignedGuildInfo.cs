/*
 * Wraps the parameterless api/GetUnassignedGuildInfo/ call, whose Response returns a status, two
 * integer counts, a Param.PlayStyle and a comment string. The param alias shortens Param type
 * names inside this namespace block.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class GetUnassignedGuildInfo : ProtocolServiceBase
    {
        public GetUnassignedGuildInfo.Request request = new GetUnassignedGuildInfo.Request();
        /// <summary>
        /// Starts as an empty Response, so before any reply arrives its integers read 0 and
        /// playStyle and comment read null.
        /// </summary>
        public GetUnassignedGuildInfo.Response response = new GetUnassignedGuildInfo.Response();

        public override string url { get { return "api/GetUnassignedGuildInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetUnassignedGuildInfo.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public Int32 needOffer;
            public Int32 guildNoticeNum;
            public param.PlayStyle playStyle;
            public String comment;
        }
    }
}
