/*
 * Wraps one exchange with the player result endpoint: the Request narrows the results by season,
 * team, series, day, type and split, and the Response returns a status and a list of per-player
 * results. The overridden properties expose the fixed path and the request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPlayerResult : ProtocolServiceBase
    {
        /// <summary>
        /// Each filter field starts at 0, and teamId is a long while the others are int; any filter
        /// a caller does not set reads as 0.
        /// </summary>
        public GetPlayerResult.Request  request = new GetPlayerResult.Request();
        public GetPlayerResult.Response response = new GetPlayerResult.Response();

        public override string url { get { return "api/GetPlayerResult/";} }
        public override ProtocolRequest requestObject { get { return this.request; } }
        /// <summary>
        /// A non-matching object assigned here becomes null through as.
        /// </summary>
        public override ProtocolResponse responseObject { get { return this.response; } set { this.response = value as GetPlayerResult.Response; } }

        /// <summary>
        ///  要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// シーズン
            /// </summary>
            public int season;

            /// <summary>
            /// チームID
            /// </summary>
            public long teamId;

            /// <summary>
            /// シリーズ条件
            /// </summary>
            public int gameSeries;

            /// <summary>
            /// 日条件
            /// </summary>
            public int day;

            /// <summary>
            /// タイプ
            /// </summary>
            public int type;

		    /// <summary>
		    /// 前半戦後半戦or最終結果
		    /// </summary>
            public int split;
        }

        /// <summary>
        ///  応答
        /// </summary>
        [System.Serializable]
        public class Response : ProtocolResponse
        {
            /// <summary>
            /// ステータス
            /// </summary>
            public int status;
            
            /// <summary>
            /// 選手成績一覧
            /// </summary>
            public List<PlayerResultInfo>   playerResultList;
        }
    }
}
