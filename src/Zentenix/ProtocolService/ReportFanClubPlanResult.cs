/*
 * Sends a request with no fields of its own and receives a status, a list of
 * Param.FanClubPlanResultInfo entries and a Param.PointInfo object.
 */
namespace Zentenix.ProtocolService {
    public class ReportFanClubPlanResult : ProtocolServiceBase {
        public ReportFanClubPlanResult.Request request = new ReportFanClubPlanResult.Request();
        public ReportFanClubPlanResult.Response response = new ReportFanClubPlanResult.Response();

        public override string url {
            get {
                return "api/ReportFanClubPlanResult/";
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
                this.response = (value as ReportFanClubPlanResult.Response);
            }
        }
        /// <summary>
        /// Declares no fields, so any data the request carries comes from members of
        /// ProtocolRequest.
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest {
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            /// <summary>Values of status.</summary>
            public static class Status {
                /// <summary>
                /// Copies ProtocolStatusCode.OK into an int constant so it can be compared directly
                /// with the int status field.
                /// </summary>
                public const int OK = (int)ProtocolStatusCode.OK;
            }

            public int status;
            /// <summary>
            /// Null in a new Response, as is pointInfo.
            /// </summary>
            public System.Collections.Generic.List<Param.FanClubPlanResultInfo> fanClubPlanResultInfo;
            public Param.PointInfo pointInfo;
        }
    }
}
