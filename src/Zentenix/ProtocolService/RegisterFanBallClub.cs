/*
 * Sends a single int, fanBallClub, and stores a reply whose only field is a status int.
 */
namespace Zentenix.ProtocolService {
    public class RegisterFanBallClub : ProtocolServiceBase {
        public RegisterFanBallClub.Request request = new RegisterFanBallClub.Request();
        public RegisterFanBallClub.Response response = new RegisterFanBallClub.Response();

        public override string url {
            // A relative path with a trailing slash and no leading one.
            get {
                return "api/RegisterFanBallClub/";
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
                // The as cast means response is null after a set with any other ProtocolResponse
                // type or with null.
                this.response = (value as RegisterFanBallClub.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Starts at 0 in a new Request.
            /// </summary>
            public int fanBallClub;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
