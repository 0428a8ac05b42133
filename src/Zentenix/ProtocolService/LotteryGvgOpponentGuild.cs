/*
 * Wraps the api/LotteryGvgOpponentGuild/ call, where the Request sends one eventId and the
 * Response returns only a status, so no opponent data arrives in this reply.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService
{
    public class LotteryGvgOpponentGuild : ProtocolServiceBase
    {
        public LotteryGvgOpponentGuild.Request request = new LotteryGvgOpponentGuild.Request();
        public LotteryGvgOpponentGuild.Response response = new LotteryGvgOpponentGuild.Response();

        public override string url { get { return "api/LotteryGvgOpponentGuild/"; } }
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as LotteryGvgOpponentGuild.Response; } }

        [Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Defaults to 0 on a fresh Request, and this class does not check that an event id was
            /// set.
            /// </summary>
            public Int32 eventId;
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
            public Int32 status;
        }
    }
}
