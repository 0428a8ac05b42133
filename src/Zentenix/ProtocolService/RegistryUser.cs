/*
 * Sends two name strings and receives the widest reply here: a status; single user, team, point,
 * scout bonus and next game objects; and seven lists of map, road, facility, task, effect, event
 * and event group entries. The base service reaches the request and the reply only through the
 * overridden properties.
 */
namespace Zentenix.ProtocolService {
    public class RegistryUser : ProtocolServiceBase {
        public RegistryUser.Request request = new RegistryUser.Request();
        public RegistryUser.Response response = new RegistryUser.Response();

        public override string url {
            get {
                return "api/RegistryUser/";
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
                // A value of any other type, or null, leaves response null.
                this.response = (value as RegistryUser.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            /// <summary>
            /// Both strings are null in a new Request until assigned.
            /// </summary>
            public string teamname;
            public string ownername;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public Param.UserInfo userInfo;
            public Param.TeamInfo teamInfo;
            public Param.PointInfo pointInfo;
            /// <summary>
            /// Each of these seven lists is null in a freshly built Response, so code reading them
            /// must cope with null until a filled reply is stored.
            /// </summary>
            public System.Collections.Generic.List<Param.MapInfo> mapInfo;
            public System.Collections.Generic.List<Param.RoadInfo> roadInfo;
            public System.Collections.Generic.List<Param.FacilityInfo> facilityInfo;
            public System.Collections.Generic.List<Param.TaskInfo> taskInfo;
            public System.Collections.Generic.List<Param.EffectInfo> effectInfo;
            public System.Collections.Generic.List<Param.EventInfo> eventInfo;
            public System.Collections.Generic.List<Param.EventGroup> eventGroupInfo;
            public Param.ScoutBonusInfo scoutBonusInfo;
            public Param.NextGameInfo nextGameInfo;
        }
    }
}
