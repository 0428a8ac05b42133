/*
 * Wraps one exchange with the quest present endpoint: the Request identifies the quest by type and
 * a long ID, with a present level and a clear type, and the Response carries only a status. Path,
 * request and reply go through the overridden properties.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetQuestPresent : ProtocolServiceBase
    {
        /// <summary>
        /// id is a long while the other three fields are int; all four read 0 until a caller sets
        /// them on this instance, which requestObject returns as is.
        /// </summary>
        public GetQuestPresent.Request    request       = new GetQuestPresent.Request();
        public GetQuestPresent.Response   response      = new GetQuestPresent.Response();

        public override string            url               { get { return "api/GetQuestPresent/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetQuestPresent.Response; } }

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

            /// <summary>
            /// クエストのID
            /// </summary>
            public long   id;

            /// <summary>
            /// プレゼントレベル
            /// </summary>
            public int    level;

            /// <summary>
            /// クエストクリアタイプ
            /// </summary>
            public int    clearType;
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
            public int   status;
        }
    }
}
