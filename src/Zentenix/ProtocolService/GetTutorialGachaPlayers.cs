/*
 * Wraps the parameterless api/GetTutorialGachaPlayers/ call, whose Response holds a status and a
 * list of Param.GachaResult entries.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class GetTutorialGachaPlayers : ProtocolServiceBase
    {
        public GetTutorialGachaPlayers.Request request = new GetTutorialGachaPlayers.Request();
        public GetTutorialGachaPlayers.Response response = new GetTutorialGachaPlayers.Response();

        public override string url { get { return "api/GetTutorialGachaPlayers/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The setter casts with as, so assigning a response object of any other type stores null
        /// here rather than throwing, and later reads of response then see null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as GetTutorialGachaPlayers.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
            public List<Zentenix.ProtocolService.Param.GachaResult> gachaResults;
        }
    }
}
