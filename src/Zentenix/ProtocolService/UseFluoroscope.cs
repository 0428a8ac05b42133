/*
 * Uses a fluoroscope item on one player through api/UseFluoroscope/. The reply holds a status, a
 * list of training card info and the number of items left.
 */
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
    public class UseFluoroscope : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Each call carries a single ID, so revealing cards for several players takes one
            /// request per player.
            /// </summary>
            public long originalPlayerId; // 選手ユニークID
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
            public List<Param.TrainingCardInfo> cardInfos;
            public int fluoroscopeRemaining; // 透視薬の残数
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UseFluoroscope/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
