/*
 * Wraps one exchange with the revival main info endpoint: the Request sends an int type, and the
 * Response returns a status and a list of players eligible for revival. The overridden properties
 * expose the fixed path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRevivalMainInfo : ProtocolServiceBase
    {
        public GetRevivalMainInfo.Request    request       = new GetRevivalMainInfo.Request();
        public GetRevivalMainInfo.Response   response      = new GetRevivalMainInfo.Response();

        public override string            url               { get { return "api/GetRevivalMainInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// Because the setter uses as, assigning an object of another type stores null rather than
        /// throwing.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRevivalMainInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// タイプ
            /// </summary>
            public int type;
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
            public int                          status;
            
            /// <summary>
            /// 復活対象一覧
            /// </summary>
		    public List<RevivalPlayerInfo>   revivalPlayerInfos;
        }
    }
}
