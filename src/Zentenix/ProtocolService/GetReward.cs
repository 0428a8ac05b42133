/*
 * Wraps one exchange with the reward endpoint: the Request sends a serial code string, and the
 * Response carries only a status. The overridden properties expose the path and request and accept
 * the reply.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetReward : ProtocolServiceBase
    {
        /// <summary>
        /// serial starts null because the Request does not set it, so a caller assigns the code on
        /// this instance before use.
        /// </summary>
        public GetReward.Request    request       = new GetReward.Request();
        public GetReward.Response   response      = new GetReward.Response();

        public override string            url               { get { return "api/GetReward/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetReward.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
            /// シリアルコード
		    /// </summary>
            public string serial;
        }

        /// <summary>
        /// 応答
        /// </summary>
        [System.Serializable]
        public class Response : ProtocolResponse
        {
		    /// <summary>
		    /// ステータス
		    /// </summary>
            public int          status;
        }
    }
}
