/*
 * Sends an int event id with two long player ids, one pitcher and one fielder, and receives only a
 * status.
 */
namespace Zentenix.ProtocolService {
    public class SetGvgRentablePlayer : ProtocolServiceBase {
        public SetGvgRentablePlayer.Request request = new SetGvgRentablePlayer.Request();
        public SetGvgRentablePlayer.Response response = new SetGvgRentablePlayer.Response();

        public override string url {
            get {
                return "api/SetGvgRentablePlayer/";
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
                this.response = (value as SetGvgRentablePlayer.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int eventId;
            /// <summary>
            /// Both ids start at 0 in a new Request, and nothing here requires them to differ.
            /// </summary>
            public long pitcherPlayerId;
            public long fielderPlayerId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            /// <summary>
            /// 0 until a stored reply sets it.
            /// </summary>
            public int status;
        }
    }
}
