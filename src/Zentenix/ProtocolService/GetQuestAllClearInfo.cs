/*
 * Wraps one exchange with the quest all-clear info endpoint: the Request picks a quest type, and
 * the Response returns a status and a list of quest present entries. The overridden properties
 * expose the fixed path and the request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetQuestAllClearInfo : ProtocolServiceBase
    {
        public GetQuestAllClearInfo.Request    request       = new GetQuestAllClearInfo.Request();
        public GetQuestAllClearInfo.Response   response      = new GetQuestAllClearInfo.Response();

        public override string            url               { get { return "api/GetQuestAllClearInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// The setter uses as, so an object of any other type stores null instead of throwing, and
        /// presentInfo is then unreachable.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetQuestAllClearInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
            /// クエスト種別
		    /// </summary>
            public int    type;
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
            /// クエストプレゼント情報
		    /// </summary>
            public List<QuestPresentInfo>   presentInfo;

        }
    }
}
