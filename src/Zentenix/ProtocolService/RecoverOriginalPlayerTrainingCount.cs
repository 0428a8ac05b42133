/*
 * Carries just a long player id out and three counts plus a status back, with one Request and one
 * Response kept as public fields for the lifetime of the service object.
 */
namespace Zentenix.ProtocolService {
    public class RecoverOriginalPlayerTrainingCount : ProtocolServiceBase {
        public RecoverOriginalPlayerTrainingCount.Request request = new RecoverOriginalPlayerTrainingCount.Request();
        public RecoverOriginalPlayerTrainingCount.Response response = new RecoverOriginalPlayerTrainingCount.Response();

        public override string url {
            get {
                return "api/RecoverOriginalPlayerTrainingCount/";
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
                // Replaces the whole response object, so a caller holding the old Response
                // instance keeps the old values; the as cast sets it to null for any other type.
                this.response = (value as RecoverOriginalPlayerTrainingCount.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long originalPlayerId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int recoverTrainingCountTicketNum;
            public int maxTrainingCount;
            public int recoveredTrainingCount;
        }
    }
}
