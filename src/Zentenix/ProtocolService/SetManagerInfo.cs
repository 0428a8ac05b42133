/*
 * Sends a game type, a manager id, two coach ids, five int settings and a contractFlag int, and
 * reads back only a status.
 */
namespace Zentenix.ProtocolService {
    public class SetManagerInfo : ProtocolServiceBase {
        public SetManagerInfo.Request request = new SetManagerInfo.Request();
        public SetManagerInfo.Response response = new SetManagerInfo.Response();

        public override string url {
            get {
                return "api/SetManagerInfo/";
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
                this.response = (value as SetManagerInfo.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int gameType;
            public int managerId;
            public int coach1Id;
            public int coach2Id;
            /// <summary>
            /// Each of these ints starts at 0 in a new Request, so an unset field is held as 0.
            /// </summary>
            public int batting;
            public int stolenBase;
            public int bunt;
            public int pinchHitter;
            public int gamesStarted;
            /// <summary>
            /// An int rather than a bool, so any int value can be set; the class checks none.
            /// </summary>
            public int contractFlag;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
