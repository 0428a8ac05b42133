/*
 * Wraps one exchange with the interleague results endpoint: the Request names a pennant number and
 * a team ID, and the Response returns a status, a list of game results, a list of interleague
 * status entries and one ranking list object. The overridden properties expose the fixed path and
 * request and accept the reply. The game result list uses GameResult, shared with the other Sc
 * result calls.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScResultInterleagueGame : ProtocolServiceBase
    {
        /// <summary>
        /// pennant and teamId read 0 until set; teamId is a long, so it holds IDs beyond the int
        /// range used for pennant.
        /// </summary>
        public GetScResultInterleagueGame.Request     request        = new GetScResultInterleagueGame.Request();
        public GetScResultInterleagueGame.Response    response       = new GetScResultInterleagueGame.Response();

        public override string              url           { get { return "api/GetScResultInterleagueGame/"; } }
        public override ProtocolRequest     requestObject { get { return this.request; } }
        public override ProtocolResponse    responseObject { get { return this.response; } set { this.response = value as GetScResultInterleagueGame.Response; } }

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
            /// ゲームリザルト情報
            /// </summary>
            public List<GameResult>             gameResults;
            
            /// <summary>
            /// 交流戦ステータスリスト
            /// </summary>
            public List<InterLeagueStatus>      interLeagueStatusList;
            
            /// <summary>
            /// ペナントランキングリスト
            /// </summary>
            public PennantRankingList           pennantRankingList;
        }
    }
}
