/*
 * Sends a guild join request, or its withdrawal, to api/UpdatePrevisionMember/. The action field
 * chooses between the two, and only a status code comes back.
 */
namespace Zentenix.ProtocolService
{
    public class UpdatePrevisionMember : ProtocolServiceBase
    {
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            public long guildId; // ギルドid
            public int action; // 1=加入希望, 2=取り消し
        }

        [System.Serializable]
        public class Response : ProtocolResponse
        {
            public int status;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override string url { get { return "api/UpdatePrevisionMember/"; } }

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// Any object other than an UpdatePrevisionMember.Response is stored as null, because as
        /// does not throw.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
    }
}
