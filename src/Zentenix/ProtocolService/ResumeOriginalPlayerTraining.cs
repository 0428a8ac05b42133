/*
 * Sends one long player id and receives a status, a card set id, a list of Param.TrainingCardInfo
 * entries and five further int fields, all exposed to the base class through the overrides.
 */
namespace Zentenix.ProtocolService {
    public class ResumeOriginalPlayerTraining : ProtocolServiceBase {
        public ResumeOriginalPlayerTraining.Request request = new ResumeOriginalPlayerTraining.Request();
        public ResumeOriginalPlayerTraining.Response response = new ResumeOriginalPlayerTraining.Response();

        public override string url {
            get {
                return "api/ResumeOriginalPlayerTraining/";
            }
        }

        public override ProtocolRequest requestObject {
            get {
                return this.request;
            }
        }

        public override ProtocolResponse responseObject {
            get {
                return this.response;
            }
            set {
                // Any other type, or null, leaves response null, so reading cardInfos or the ints
                // afterwards throws.
                this.response = (value as ResumeOriginalPlayerTraining.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// 0 in a new Request.
            /// </summary>
            public long originalPlayerId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int cardSetId;
            /// <summary>
            /// Null in a new Response; the ints around it start at 0.
            /// </summary>
            public System.Collections.Generic.List<Param.TrainingCardInfo> cardInfos;
            public int hardTraining;
            public int chanceTimeState;
            public int lastChanceOccurred;
            public int fluoroscopeRemaining;
            public int cardOpenState;
        }
    }
}
