/*
 * Holds the call's request fields (three ints) and response fields (a status plus three ints),
 * created once per service object and exposed through requestObject and responseObject.
 */
namespace Zentenix.ProtocolService {
    public class RecoverBattlePoint : ProtocolServiceBase {
        public RecoverBattlePoint.Request request = new RecoverBattlePoint.Request();
        public RecoverBattlePoint.Response response = new RecoverBattlePoint.Response();

        public override string url {
            get {
                return "api/RecoverBattlePoint/";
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
                // Stores the value only when it is a RecoverBattlePoint.Response; otherwise
                // response becomes null, and later reads of its fields throw.
                this.response = (value as RecoverBattlePoint.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// All three ints start at 0 in a new Request, and requestObject returns that same
            /// instance, so values set on request are what it exposes.
            /// </summary>
            public int type;
            public int itemId;
            public int useNum;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int battlePoint;
            public int ticketNum;
            public int sc;
        }
    }
}
