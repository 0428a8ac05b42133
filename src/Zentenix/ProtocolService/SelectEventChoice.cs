/*
 * Sends two ints, id and choice, and receives a status and a Param.EventEffectSet object.
 */
namespace Zentenix.ProtocolService {
    public class SelectEventChoice : ProtocolServiceBase {
        public SelectEventChoice.Request request = new SelectEventChoice.Request();
        public SelectEventChoice.Response response = new SelectEventChoice.Response();

        public override string url {
            get {
                return "api/SelectEventChoice/";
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
                // Replaces response with the cast value, or with null when the type differs.
                this.response = (value as SelectEventChoice.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int id;
            /// <summary>
            /// Both ints start at 0 in a new Request.
            /// </summary>
            public int choice;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// A reference field, null in a new Response until a reply object carrying it replaces
            /// response.
            /// </summary>
            public Param.EventEffectSet effectSet;
        }
    }
}
