/*
 * Wraps one exchange with the retired original players endpoint, fetched in slices: the Request
 * gives an offset and a limit, and the Response returns a status and a list of player entries.
 * Stepping by limit, offset 40 with limit 20 is followed by offset 60. Path, request and reply go
 * through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRetireOriginalPlayers : ProtocolServiceBase
    {
        /// <summary>
        /// offset and limit read 0 until set on this instance, which requestObject returns
        /// unchanged.
        /// </summary>
        public GetRetireOriginalPlayers.Request   request       = new GetRetireOriginalPlayers.Request();
        public GetRetireOriginalPlayers.Response  response      = new GetRetireOriginalPlayers.Response();

        public override string            url               { get { return "api/GetRetireOriginalPlayers/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRetireOriginalPlayers.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// 選手一覧取得開始オフセット
            /// </summary>
            public int offset;
            
            /// <summary>
            /// 選手取得数
            /// </summary>
            public int limit;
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
            public int                         status;
            
            /// <summary>
            /// 引退オリジナル選手情報
            /// </summary>
            public List<DebutedOriginalPlayerInfo>   players;
        }
    }
}
