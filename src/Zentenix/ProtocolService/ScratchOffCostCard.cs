/*
 * Sends a long player id and an int position, and receives a status and an int cost.
 */
namespace Zentenix.ProtocolService {
    public class ScratchOffCostCard : ProtocolServiceBase {
        public ScratchOffCostCard.Request request = new ScratchOffCostCard.Request();
        public ScratchOffCostCard.Response response = new ScratchOffCostCard.Response();

        public override string url {
            get {
                return "api/ScratchOffCostCard/";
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
                // The as cast stores null for a value of another type.
                this.response = (value as ScratchOffCostCard.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long originalPlayerId;
            /// <summary>
            /// Starts at 0 in a new Request; the code sets no range.
            /// </summary>
            public int position;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// 0 until a response carrying it is stored.
            /// </summary>
            public int cost;
        }
    }
}
