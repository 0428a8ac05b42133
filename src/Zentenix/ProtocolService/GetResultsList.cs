/*
 * Wraps one exchange with the results list endpoint: the Request sends an int condition for the
 * confirmed last day, and the Response returns a status, the team's region, win, loss and draw
 * counts, a point total and a PointInfo. The overridden properties expose the path and request and
 * accept the reply.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetResultsList : ProtocolServiceBase
    {
        public GetResultsList.Request    request       = new GetResultsList.Request();
        /// <summary>
        /// The win, loss and draw counts and the point total are ints that read 0 in this starting
        /// Response, so a zero record here does not show that a reply has arrived.
        /// </summary>
        public GetResultsList.Response   response      = new GetResultsList.Response();

        public override string            url               { get { return "api/GetResultsList/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetResultsList.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
		    /// 確定済み最終日取得条件
		    /// </summary>
            public int    confirmed;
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
            public int                     status;
            
		    /// <summary>
		    /// 地方
		    /// </summary>
		    public PennantTeamRegion	   region;
            
            /// <summary>
            /// 勝ち数
            /// </summary>
            public int   win;

            /// <summary>
            /// 負け数
            /// </summary>
            public int   lose;

            /// <summary>
            /// 引分数
            /// </summary>
            public int   draw;
            
            /// <summary>
            /// 勝ち点
            /// </summary>
            public int   point;
            
            /// <summary>
            /// ゲーム特化ポイントデータ
            /// </summary>
            public PointInfo   pointInfo;
        }
    }
}
