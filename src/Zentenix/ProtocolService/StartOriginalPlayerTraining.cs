/*
 * Models the api/StartOriginalPlayerTraining/ call for a chosen original player and card set. The
 * response returns training card info plus three integer state values.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    namespace ProtocolService
    {
        public class StartOriginalPlayerTraining : ProtocolServiceBase
        {
            [Serializable]
            public class Request : ProtocolRequest
            {
                public long originalPlayerId;
                /// <summary>
                /// An int, the same type as the entries ShuffleNormalTrainingCardSets returns in
                /// cardSetIds.
                /// </summary>
                public int cardSetId;
            }

            [Serializable]
            public class Response : ProtocolResponse
            {
                public int status;
                /// <summary>
                /// The list starts null and is only set when a response object is assigned or
                /// filled.
                /// </summary>
                public List<TrainingCardInfo> cardInfos;
                public int hardTraining;
                public int chanceTimeState;
                public int fluoroscopeRemaining;
            }

            public Request request = new Request();
            public Response response = new Response();
            public override string url { get { return "api/StartOriginalPlayerTraining/"; } }

            public override ProtocolRequest requestObject { get { return request; } }
            /// <summary>
            /// A response of the wrong type becomes null because of the as cast.
            /// </summary>
            public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
        }
    }
}
