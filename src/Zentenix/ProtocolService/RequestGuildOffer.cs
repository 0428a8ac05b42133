/*
 * Sends a single long teamId and keeps a status-only reply, with requestObject and responseObject
 * giving the base class the two instances.
 */
namespace Zentenix.ProtocolService {
    public class RequestGuildOffer : ProtocolServiceBase {
        public RequestGuildOffer.Request request = new RequestGuildOffer.Request();
        public RequestGuildOffer.Response response = new RequestGuildOffer.Response();

        public override string url {
            get {
                return "api/RequestGuildOffer/";
            }
        }

        public override ProtocolRequest requestObject {
            get {
                // Same instance as the public request field.
                return this.request;
            }
        }

        public override ProtocolResponse responseObject {
            get {
                return this.response;
            }
            set {
                // A value of another type, or null, makes response null.
                this.response = (value as RequestGuildOffer.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// 0 in a new Request.
            /// </summary>
            public long teamId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
