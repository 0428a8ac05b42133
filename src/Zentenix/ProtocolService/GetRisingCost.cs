/*
 * Wraps one exchange with the rising cost endpoint. The Request has no fields, and the Response
 * returns a status and an int cost in points. Path, request and reply go through the overridden
 * properties.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRisingCost : ProtocolServiceBase
    {
        public GetRisingCost.Request    request       = new GetRisingCost.Request();
        /// <summary>
        /// cost reads 0 in this starting Response, which is not a real cost until a reply is
        /// assigned through responseObject.
        /// </summary>
        public GetRisingCost.Response   response      = new GetRisingCost.Response();

        public override string            url               { get { return "api/GetRisingCost/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRisingCost.Response; } }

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
            /// 上昇に必要なポイント
            /// </summary>
            public int          cost;
        }
    }
}
