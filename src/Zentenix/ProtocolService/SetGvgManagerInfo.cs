/*
 * Sends an event id, a manager card id, two coach ids and five int settings, and reads back only a
 * status.
 */
namespace Zentenix.ProtocolService {
    public class SetGvgManagerInfo : ProtocolServiceBase {
        public SetGvgManagerInfo.Request request = new SetGvgManagerInfo.Request();
        public SetGvgManagerInfo.Response response = new SetGvgManagerInfo.Response();

        public override string url {
            get {
                return "api/SetGvgManagerInfo/";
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
                // Other types store null.
                this.response = (value as SetGvgManagerInfo.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int eventId;
            public int managerCardId;
            /// <summary>
            /// coach1Id and coach2Id are independent ints; nothing here stops both holding the same
            /// id.
            /// </summary>
            public int coach1Id;
            public int coach2Id;
            /// <summary>
            /// These five ints start at 0 in a new Request; the class checks no range.
            /// </summary>
            public int batting;
            public int stolenBase;
            public int bunt;
            public int pinchHitter;
            public int startingPitcher;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
