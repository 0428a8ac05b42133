/*
 * Sends search criteria (a Param.PlayStyle, a name string and a member count) and receives a
 * status, a list of Param.GuildInfo entries and two ints, totalHitNum and maxDispNum.
 */
namespace Zentenix.ProtocolService {
    public class SearchGuild : ProtocolServiceBase {
        public SearchGuild.Request request = new SearchGuild.Request();
        public SearchGuild.Response response = new SearchGuild.Response();

        public override string url {
            get {
                return "api/SearchGuild/";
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
                // Stores null when the value is not a SearchGuild.Response.
                this.response = (value as SearchGuild.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public Param.PlayStyle playStyle;
            /// <summary>
            /// A new Request leaves guildName null and memberCount 0 until the caller sets them.
            /// </summary>
            public string guildName;
            public int memberCount;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// Null in a new Response; the two ints after it are separate fields, so nothing here
            /// ties the list's count to either.
            /// </summary>
            public System.Collections.Generic.List<Param.GuildInfo> guilds;
            public int totalHitNum;
            public int maxDispNum;
        }
    }
}
