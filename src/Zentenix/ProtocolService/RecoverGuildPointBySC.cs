/*
 * Sends an event id and a use count, and keeps a reply made of a status int and a Param.PointInfo
 * object, both reached by the base class through the overridden members.
 */
namespace Zentenix.ProtocolService {
    public class RecoverGuildPointBySC : ProtocolServiceBase {
        public RecoverGuildPointBySC.Request request = new RecoverGuildPointBySC.Request();
        public RecoverGuildPointBySC.Response response = new RecoverGuildPointBySC.Response();

        public override string url {
            get {
                return "api/RecoverGuildPointBySC/";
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
                // Any other type, or null, leaves response null.
                this.response = (value as RecoverGuildPointBySC.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public int eventId;
            public int useNum;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// A reference field, so it stays null until a response object with it set replaces the
            /// default one.
            /// </summary>
            public Param.PointInfo pointInfo;
        }
    }
}
