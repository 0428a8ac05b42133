/*
 * Sends two URL strings and an int, transtionID, and reads back only a status.
 */
namespace Zentenix.ProtocolService {
    public class SendClickBannerURL : ProtocolServiceBase {
        public SendClickBannerURL.Request request = new SendClickBannerURL.Request();
        public SendClickBannerURL.Response response = new SendClickBannerURL.Response();

        public override string url {
            // A relative path; nothing in this class joins it to a host.
            get {
                return "api/SendClickBannerURL/";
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
                // The as cast leaves response null for any other type.
                this.response = (value as SendClickBannerURL.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Both strings are null in a new Request; the class applies no format check to them.
            /// </summary>
            public string bannerURL;
            public string destinationURL;
            public int transtionID;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
