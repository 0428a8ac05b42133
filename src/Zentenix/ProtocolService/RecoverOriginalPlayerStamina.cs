/*
 * Binds a request naming a long player id and an int consumeType to a reply of status,
 * recoveredStamina and balance, exposing both through the overrides.
 */
namespace Zentenix.ProtocolService {
    public class RecoverOriginalPlayerStamina : ProtocolServiceBase {
        public RecoverOriginalPlayerStamina.Request request = new RecoverOriginalPlayerStamina.Request();
        public RecoverOriginalPlayerStamina.Response response = new RecoverOriginalPlayerStamina.Response();

        public override string url {
            get {
                return "api/RecoverOriginalPlayerStamina/";
            }
        }

        /// <summary>
        /// Returns the request field itself, not a copy, so fields set on request are the ones
        /// exposed here.
        /// </summary>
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
                // A mismatched type yields null here.
                this.response = (value as RecoverOriginalPlayerStamina.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long originalPlayerId;
            public int consumeType;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int recoveredStamina;
            public int balance;
        }
    }
}
