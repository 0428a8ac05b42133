/*
 * Sends a game type, an int setNo, a manager id, two coach ids and five int settings, and reads
 * back only a status.
 */
namespace Zentenix.ProtocolService {
    public class SetMySetManagerInfo : ProtocolServiceBase {
        public SetMySetManagerInfo.Request request = new SetMySetManagerInfo.Request();
        public SetMySetManagerInfo.Response response = new SetMySetManagerInfo.Response();

        public override string url {
            get {
                return "api/SetMySetManagerInfo/";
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
                // A mismatched type stores null.
                this.response = (value as SetMySetManagerInfo.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int gameType;
            /// <summary>
            /// setNo starts at 0 in a new Request; the class sets no range for it.
            /// </summary>
            public int setNo;
            public int managerId;
            public int coach1Id;
            /// <summary>
            /// The two coach ids are independent ints; nothing here stops them matching.
            /// </summary>
            public int coach2Id;
            public int batting;
            public int stolenBase;
            public int bunt;
            public int pinchHitter;
            public int gamesStarted;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
