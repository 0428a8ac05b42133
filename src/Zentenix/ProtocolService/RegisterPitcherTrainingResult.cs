/*
 * Uploads a list of Param.PitcherTrainingResult entries and gets back a status, an int score and a
 * list of int item ids, the two objects being exposed via requestObject and responseObject.
 */
namespace Zentenix.ProtocolService {
    public class RegisterPitcherTrainingResult : ProtocolServiceBase {
        public RegisterPitcherTrainingResult.Request request = new RegisterPitcherTrainingResult.Request();
        public RegisterPitcherTrainingResult.Response response = new RegisterPitcherTrainingResult.Response();

        public override string url {
            get {
                return "api/RegisterPitcherTrainingResult/";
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
                // Storing a value of another type, or null, through this setter leaves response
                // null, after which reading score or itemIds throws.
                this.response = (value as RegisterPitcherTrainingResult.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Null in a new Request until the caller assigns a list.
            /// </summary>
            public System.Collections.Generic.List<Param.PitcherTrainingResult> results;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int score;
            public System.Collections.Generic.List<int> itemIds;
        }
    }
}
