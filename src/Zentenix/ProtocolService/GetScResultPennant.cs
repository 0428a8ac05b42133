/*
 * Wraps one exchange with the pennant results endpoint: the Request names a pennant number, a team
 * ID and a schedule day, and the Response returns a status, a list of game results and one ranking
 * list object. It matches the interleague call but adds day and drops the interleague status list.
 * Path, request and reply go through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScResultPennant : ProtocolServiceBase
    {
        public GetScResultPennant.Request     request        = new GetScResultPennant.Request();
        public GetScResultPennant.Response    response       = new GetScResultPennant.Response();

        public override string              url           { get { return "api/GetScResultPennant/"; } }
        public override ProtocolRequest     requestObject { get { return this.request; } }
        /// <summary>
        /// Assigning an object that is not this class's Response stores null through as, so both
        /// the results and the ranking are lost from view.
        /// </summary>
        public override ProtocolResponse    responseObject { get { return this.response; } set { this.response = value as GetScResultPennant.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// ペナントNO
            /// </summary>
            public int    pennant;
            
            /// <summary>
            /// チームID
            /// </summary>
            public long   teamId;
            
            /// <summary>
            /// ペナント日程
            /// </summary>
            public int    day;
            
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
            public int                     			status;
            
            /// <summary>
            /// ゲームリザルト情報
            /// </summary>
            public List<GameResult>					gameResults;
            
            /// <summary>
            /// ペナントランキングリスト
            /// </summary>
            public PennantRankingList	   	       	pennantRankingList;
        }
    }
}
