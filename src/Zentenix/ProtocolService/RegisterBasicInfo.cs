/*
 * Packages two name strings and an int logo value for one call and keeps a status-only reply, both
 * reachable through the overridden members of ProtocolServiceBase.
 */
namespace Zentenix.ProtocolService {
    public class RegisterBasicInfo : ProtocolServiceBase {
        public RegisterBasicInfo.Request request = new RegisterBasicInfo.Request();
        public RegisterBasicInfo.Response response = new RegisterBasicInfo.Response();

        public override string url {
            get {
                return "api/RegisterBasicInfo/";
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
                // Any non-matching type leaves response null.
                this.response = (value as RegisterBasicInfo.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Both strings start null and teamLogo starts at 0 in a new Request.
            /// </summary>
            public string teamName;
            public string ownerName;
            public int teamLogo;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
