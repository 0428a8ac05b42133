/*
 * Sends a message string, a stampId and an int named from, and gets back a status int.
 */
namespace Zentenix.ProtocolService {
    public class SendGuildChatMessage : ProtocolServiceBase {
        public SendGuildChatMessage.Request request = new SendGuildChatMessage.Request();
        public SendGuildChatMessage.Response response = new SendGuildChatMessage.Response();

        public override string url {
            get {
                return "api/SendGuildChatMessage/";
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
                // Stores null for mismatched types.
                this.response = (value as SendGuildChatMessage.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// message starts null and both ints start at 0 in a new Request; the class checks none
            /// of them for presence.
            /// </summary>
            public string message;
            public int stampId;
            public int from;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
