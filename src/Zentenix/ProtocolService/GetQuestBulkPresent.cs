/*
 * Wraps one exchange with the quest bulk present endpoint: the Request sends a quest type, and the
 * Response carries only a status, so a caller learns the outcome from that code alone. Path,
 * request and reply go through the overridden properties.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetQuestBulkPresent : ProtocolServiceBase
    {
        public GetQuestBulkPresent.Request    request       = new GetQuestBulkPresent.Request();
        /// <summary>
        /// Before a reply is assigned, this Response reads status 0, which cannot be told apart
        /// from a reply that also sets 0.
        /// </summary>
        public GetQuestBulkPresent.Response   response      = new GetQuestBulkPresent.Response();

        public override string            url               { get { return "api/GetQuestBulkPresent/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetQuestBulkPresent.Response; } }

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
        }
    }
}
