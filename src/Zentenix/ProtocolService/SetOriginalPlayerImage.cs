/*
 * Sends a long player id and an int cardImageId, and receives only a status.
 */
namespace Zentenix.ProtocolService {
    public class SetOriginalPlayerImage : ProtocolServiceBase {
        public SetOriginalPlayerImage.Request request = new SetOriginalPlayerImage.Request();
        public SetOriginalPlayerImage.Response response = new SetOriginalPlayerImage.Response();

        public override string url {
            get {
                return "api/SetOriginalPlayerImage/";
            }
        }

        public override ProtocolRequest requestObject {
            get {
                // Returns the instance in request, so reassigning that public field changes what
                // is exposed.
                return this.request;
            }
        }

        public override ProtocolResponse responseObject {
            get {
                return this.response;
            }
            set {
                // The as cast stores null for any type other than SetOriginalPlayerImage.Response.
                this.response = (value as SetOriginalPlayerImage.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long originalPlayerId;
            /// <summary>
            /// Both ids are 0 in a new Request until set.
            /// </summary>
            public int cardImageId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
