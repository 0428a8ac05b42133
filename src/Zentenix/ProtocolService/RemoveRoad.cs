/*
 * Sends two x/y coordinate pairs as four ints and gets back a status and a Param.PointInfo object.
 */
namespace Zentenix.ProtocolService {
    public class RemoveRoad : ProtocolServiceBase {
        public RemoveRoad.Request request = new RemoveRoad.Request();
        public RemoveRoad.Response response = new RemoveRoad.Response();

        public override string url {
            get {
                return "api/RemoveRoad/";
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
                // Stores null when the value is not a RemoveRoad.Response.
                this.response = (value as RemoveRoad.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// A new Request holds 0 for all four coordinates; the code puts no limit or ordering
            /// on start versus end.
            /// </summary>
            public int startX;
            public int startY;
            public int endX;
            public int endY;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// Null in a new Response.
            /// </summary>
            public Param.PointInfo pointInfo;
        }
    }
}
