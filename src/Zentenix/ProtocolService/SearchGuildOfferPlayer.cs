/*
 * Sends a Param.PlayStyle with two ints, friendType and teamInfoId, and receives a status, a list
 * of Param.GuildTeamInfo entries and two int counts, all reached by the base class through the
 * overrides.
 */
namespace Zentenix.ProtocolService {
    public class SearchGuildOfferPlayer : ProtocolServiceBase {
        public SearchGuildOfferPlayer.Request request = new SearchGuildOfferPlayer.Request();
        public SearchGuildOfferPlayer.Response response = new SearchGuildOfferPlayer.Response();

        public override string url {
            get {
                return "api/SearchGuildOfferPlayer/";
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
                // A non-matching type stores null.
                this.response = (value as SearchGuildOfferPlayer.Response);
            }
        }
        [System.Serializable]
        public class Request : ProtocolRequest {
            public Param.PlayStyle playStyle;
            public int friendType;
            public int teamInfoId;
        }

        [System.Serializable]
        public class Response : ProtocolResponse {
            public int status;
            /// <summary>
            /// Null in a new Response; nothing here ties its length to totalHitNum or maxDispNum.
            /// </summary>
            public System.Collections.Generic.List<Param.GuildTeamInfo> guildTeamInfoList;
            public int totalHitNum;
            public int maxDispNum;
        }
    }
}
