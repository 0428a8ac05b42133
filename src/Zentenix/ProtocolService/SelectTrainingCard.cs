/*
 * Sends a long player id and an int cardPosition, and receives a status, a list of
 * Param.TrainingCardInfo entries and an int lastChanceOccurred.
 */
namespace Zentenix.ProtocolService {
    public class SelectTrainingCard : ProtocolServiceBase {
        public SelectTrainingCard.Request request = new SelectTrainingCard.Request();
        public SelectTrainingCard.Response response = new SelectTrainingCard.Response();

        public override string url {
            get {
                return "api/SelectTrainingCard/";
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
                // Other types yield null.
                this.response = (value as SelectTrainingCard.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long originalPlayerId;
            /// <summary>
            /// 0 in a new Request; no range is enforced here.
            /// </summary>
            public int cardPosition;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// Null in a new Response until a filled reply is stored through responseObject.
            /// </summary>
            public System.Collections.Generic.List<Param.TrainingCardInfo> cardInfos;
            public int lastChanceOccurred;
        }
    }
}
