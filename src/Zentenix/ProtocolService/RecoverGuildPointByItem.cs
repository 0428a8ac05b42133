/*
 * Gives the base service an event id, an item id and a use count to send, and a response that
 * holds only a status int.
 */
namespace Zentenix.ProtocolService {
    public class RecoverGuildPointByItem : ProtocolServiceBase {
        public RecoverGuildPointByItem.Request request = new RecoverGuildPointByItem.Request();
        public RecoverGuildPointByItem.Response response = new RecoverGuildPointByItem.Response();

        public override string url {
            get {
                return "api/RecoverGuildPointByItem/";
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
                // A response of a different Response class, or null, leaves this field null, since
                // as does not throw on a mismatch.
                this.response = (value as RecoverGuildPointByItem.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int eventId;
            public int itemId;
            public int useNum;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            /// <summary>
            /// The only reply field; it stays 0 until a filled response object is stored.
            /// </summary>
            public int status;
        }
    }
}
