/*
 * Sends a long guild id with a comment string and reads back a status and an int joinResult, which
 * can be compared with the nested JoinResult enum after a cast.
 */
namespace Zentenix.ProtocolService {
    public class RequestJoinGuild : ProtocolServiceBase {
        /// <summary>
        /// Values of Response.joinResult: Direct_join when the guild took the team at once; otherwise an
        /// entry request was sent.
        /// </summary>
        public enum JoinResult {
            /// <summary>
            /// The only named member, equal to 1; joinResult is an int, so comparing needs a cast
            /// such as (int)JoinResult.Direct_join, and a new Response holds 0, which names no
            /// member.
            /// </summary>
            Direct_join = 1,
        }

        public RequestJoinGuild.Request request = new RequestJoinGuild.Request();
        public RequestJoinGuild.Response response = new RequestJoinGuild.Response();

        public override string url {
            get {
                return "api/RequestJoinGuild/";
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
                this.response = (value as RequestJoinGuild.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public long guildId;
            /// <summary>
            /// Null in a new Request unless set.
            /// </summary>
            public string comment;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            public int joinResult;
        }
    }
}
