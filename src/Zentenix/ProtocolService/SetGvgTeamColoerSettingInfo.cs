/*
 * Sends an event id with a list of Param.TeamColorFrameParam entries and receives only a status.
 */
namespace Zentenix.ProtocolService {
    public class SetGvgTeamColoerSettingInfo : ProtocolServiceBase {
        public SetGvgTeamColoerSettingInfo.Request request = new SetGvgTeamColoerSettingInfo.Request();
        public SetGvgTeamColoerSettingInfo.Response response = new SetGvgTeamColoerSettingInfo.Response();

        public override string url {
            get {
                return "api/SetGvgTeamColoerSettingInfo/";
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
                // Stores null when the value is not this class's Response.
                this.response = (value as SetGvgTeamColoerSettingInfo.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// 0 in a new Request.
            /// </summary>
            public int eventId;
            /// <summary>
            /// Null in a new Request; the list is referenced, not copied, so later changes to it
            /// are what requestObject exposes.
            /// </summary>
            public System.Collections.Generic.List<Param.TeamColorFrameParam> frames;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
        }
    }
}
