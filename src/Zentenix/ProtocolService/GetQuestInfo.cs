/*
 * Wraps one exchange with the quest info endpoint. The Request has no fields, and the Response
 * returns a status and an int flag for whether every rookie quest is cleared. The overridden
 * properties expose path and request and accept the reply.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetQuestInfo : ProtocolServiceBase
    {
        public GetQuestInfo.Request    request       = new GetQuestInfo.Request();
        /// <summary>
        /// rookieQuestClear reads 0 in this starting Response, so the flag does not show cleared
        /// until a real reply replaces it.
        /// </summary>
        public GetQuestInfo.Response   response      = new GetQuestInfo.Response();

        public override string            url               { get { return "api/GetQuestInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetQuestInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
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
            
            /// <summary>
            /// 全ての初心者クエストをクリアしているか(1:クリア済)
		    /// </summary>
			public int									rookieQuestClear;
        }
    }
}
