/*
 * Wraps the parameterless api/GetUnknownGameRewardInfo/ call, whose Response gives a status, a win
 * count and a list of Param.TrainingRewardInfo reward entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    using param = Zentenix.ProtocolService.Param;

    public class GetUnknownGameRewardInfo : ProtocolServiceBase
    {
        public GetUnknownGameRewardInfo.Request request = new GetUnknownGameRewardInfo.Request();
        public GetUnknownGameRewardInfo.Response response = new GetUnknownGameRewardInfo.Response();

        public override string url { get { return "api/GetUnknownGameRewardInfo/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// Assigning through this setter replaces the whole response object rather than copying
        /// fields into the existing one, so any earlier reference to the old response keeps the old
        /// values.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetUnknownGameRewardInfo.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public Int32 winNum;
            public List<param.TrainingRewardInfo> rewardItemList;
        }
    }
}
