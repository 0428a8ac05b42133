/*
 * Sends one string, serial, and reads back only a status int through the base class overrides.
 */
namespace Zentenix.ProtocolService {
    public class RegistSerialCode : ProtocolServiceBase {
        public RegistSerialCode.Request request = new RegistSerialCode.Request();
        public RegistSerialCode.Response response = new RegistSerialCode.Response();

        public override string url {
            get {
                return "api/RegistSerialCode/";
            }
        }

        public override ProtocolRequest requestObject {
            get {
                // Returns the instance held in request, so assigning a new Request to that public
                // field changes what this returns.
                return this.request;
            }
        }

        public override ProtocolResponse responseObject {
            get {
                return this.response;
            }
            set {
                // Accepts only RegistSerialCode.Response; anything else stores null.
                this.response = (value as RegistSerialCode.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// A string field, null in a new Request until the caller assigns it.
            /// </summary>
            public string serial;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
