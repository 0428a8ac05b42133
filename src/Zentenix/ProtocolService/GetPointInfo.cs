/*
 * Wraps one exchange with the point info endpoint. The Request has no fields, and the Response
 * returns a status and a single PointInfo object. The overridden properties expose the path and
 * request and take the reply.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPointInfo : ProtocolServiceBase
    {
        public GetPointInfo.Request    request       = new GetPointInfo.Request();
        /// <summary>
        /// Starts as a fresh Response with status 0; assigning through responseObject replaces this
        /// whole object rather than filling in its fields.
        /// </summary>
        public GetPointInfo.Response   response      = new GetPointInfo.Response();

        public override string            url               { get { return "api/GetPointInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPointInfo.Response; } }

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
            public int                  status;
            
		    /// <summary>
		    /// ゲーム特化ポイント情報
		    /// </summary>
		    public PointInfo   pointInfo;
        }
    }
}
