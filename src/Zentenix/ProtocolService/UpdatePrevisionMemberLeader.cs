/*
 * Works like UpdatePrevisionMember, except that the request names a teamId instead of a guildId
 * and goes to api/UpdatePrevisionMemberLeader/. The action field uses the same two codes, and the
 * reply holds only a status.
 */
namespace Zentenix.ProtocolService
{
    public class UpdatePrevisionMemberLeader : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public long teamId;
            public int action; // 1=加入希望, 2=取り消し
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UpdatePrevisionMemberLeader/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// The as cast stores a response of a non-matching type as null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
