/*
 * Wraps one endpoint as a request/response pair: the request carries a list of long ids, and the
 * response returns a status, point and hit info objects, and a second list of long ids. The
 * overrides hand both objects and the relative path to ProtocolServiceBase.
 */
namespace Zentenix.ProtocolService {
    public class RecievePresentBox : ProtocolServiceBase {
        public RecievePresentBox.Request request = new RecievePresentBox.Request();
        public RecievePresentBox.Response response = new RecievePresentBox.Response();

        public override string url {
            get {
                return "api/RecievePresentBox/";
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
                // The as cast turns any other ProtocolResponse type, or null, into a null response
                // instead of throwing.
                this.response = (value as RecievePresentBox.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Starts null in a new Request, unlike the request object itself, which is created
            /// together with the service object.
            /// </summary>
            public System.Collections.Generic.List<long> presentIds;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public Param.PointInfo pointInfo;
            public Param.HitInfo hitInfo;
            public System.Collections.Generic.List<long> overPossesion;
        }
    }
}
