/*
 * Sends a single int type and keeps a status-only reply, handing both to the base class through
 * the overrides.
 */
namespace Zentenix.ProtocolService {
    public class SetGameBrowseType : ProtocolServiceBase {
        public SetGameBrowseType.Request request = new SetGameBrowseType.Request();
        public SetGameBrowseType.Response response = new SetGameBrowseType.Response();

        public override string url {
            get {
                return "api/SetGameBrowseType/";
            }
        }

        public override ProtocolRequest requestObject {
            get {
                // Returns the request field's current instance.
                return this.request;
            }
        }

        public override ProtocolResponse responseObject {
            get {
                return this.response;
            }
            set {
                // A null or mismatched value leaves response null.
                this.response = (value as SetGameBrowseType.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// 0 in a new Request; no range is checked here.
            /// </summary>
            public int type;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
