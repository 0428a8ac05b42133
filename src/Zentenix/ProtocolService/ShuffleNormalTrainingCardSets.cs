/*
 * Models the api/ShuffleNormalTrainingCardSets/ call. It takes an original player id and returns a
 * status, a list of card set ids and a remaining shuffle count.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class ShuffleNormalTrainingCardSets : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public long originalPlayerId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The list starts null on a new Response and is only set if a response object is
                /// assigned or filled.
                /// </summary>
                public List<int> cardSetIds;
                /// <summary>
                /// This is an int count, so a fresh Response reports 0 before any reply is stored.
                /// </summary>
                public int shuffleCountRemaining;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/ShuffleNormalTrainingCardSets/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
