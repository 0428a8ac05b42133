/*
 * Uploads a list of Param.FielderTrainingResult entries and receives a status, an int score and a
 * list of int item ids, with the overrides giving the base class the path and both objects.
 */
namespace Zentenix.ProtocolService {
    public class RegisterFielderTrainingResult : ProtocolServiceBase {
        public RegisterFielderTrainingResult.Request request = new RegisterFielderTrainingResult.Request();
        public RegisterFielderTrainingResult.Response response = new RegisterFielderTrainingResult.Response();

        public override string url {
            get {
                return "api/RegisterFielderTrainingResult/";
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
                this.response = (value as RegisterFielderTrainingResult.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Null in a new Request; the list is held by reference, so changes to it after
            /// assignment show through request.
            /// </summary>
            public System.Collections.Generic.List<Param.FielderTrainingResult> results;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int score;
            /// <summary>
            /// Null until a response object carrying it is stored.
            /// </summary>
            public System.Collections.Generic.List<int> itemIds;
        }
    }
}
