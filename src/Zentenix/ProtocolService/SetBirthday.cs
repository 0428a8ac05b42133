/*
 * Sends one int birthday value and receives a status and an int underAge.
 */
namespace Zentenix.ProtocolService {
    public class SetBirthday : ProtocolServiceBase {
        public SetBirthday.Request request = new SetBirthday.Request();
        public SetBirthday.Response response = new SetBirthday.Response();

        public override string url {
            get {
                return "api/SetBirthday/";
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
                // Any other type stores null.
                this.response = (value as SetBirthday.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// An int, 0 in a new Request; the class checks no range or format.
            /// </summary>
            public int birthday;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// An int, 0 in a new Response until a stored reply sets it.
            /// </summary>
            public int underAge;
        }
    }
}
