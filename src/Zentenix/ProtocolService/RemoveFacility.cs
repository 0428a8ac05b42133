/*
 * Sends one int, townItemId, and keeps a reply of a status and a Param.PointInfo object, exposed
 * to the base class through the overrides.
 */
namespace Zentenix.ProtocolService {
    public class RemoveFacility : ProtocolServiceBase {
        public RemoveFacility.Request request = new RemoveFacility.Request();
        public RemoveFacility.Response response = new RemoveFacility.Response();

        public override string url {
            get {
                return "api/RemoveFacility/";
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
                // Non-matching types become null through the as cast, dropping the previous
                // response.
                this.response = (value as RemoveFacility.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// 0 in a new Request.
            /// </summary>
            public int townItemId;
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
