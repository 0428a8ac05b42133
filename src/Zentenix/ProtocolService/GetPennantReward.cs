/*
 * Wraps one exchange with the pennant reward endpoint: the Request sends a league rank and a type,
 * and the Response returns a status, a climax rank and separate reward lists for the pennant,
 * champion league, climax, interleague, league win and training matches. Some lists hold
 * RewardItemInfo and others RewardInfo, so code reading them must use the matching element type
 * for each field. Path, request and reply go through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPennantReward : ProtocolServiceBase
    {
        /// <summary>
        /// Both request ints start at 0; a caller sets leagueRank and type on this instance before
        /// the request is read, since requestObject returns this same object.
        /// </summary>
        public GetPennantReward.Request    request       = new GetPennantReward.Request();
        public GetPennantReward.Response   response      = new GetPennantReward.Response();

        public override string            url               { get { return "api/GetPennantReward/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// Assigning an object of another type stores null through as, so every reward list becomes
        /// unreachable until a proper Response is set.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPennantReward.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
		    /// リーグ順位
		    /// </summary>
            public int    leagueRank;
            
		    /// <summary>
		    /// 種別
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
            public int                       status;
            
		    /// <summary>
		    /// ペナント報酬リスト
		    /// </summary>
		    public List<RewardItemInfo>      pennant;

            /// <summary>
		    /// クライマックス順位
		    /// </summary>
            public int                       climaxRank;
            
		    /// <summary>
		    /// チャンピオンリーグ報酬リスト
		    /// </summary>
		    public List<RewardItemInfo>      champion;

            /// <summary>
		    /// チャンピオンリーグ消化報酬リスト
		    /// </summary>
            public List<RewardInfo>          champLeague;

            /// <summary>
		    /// クライマックス報酬リスト
		    /// </summary>
            public List<RewardItemInfo>      climax;

            /// <summary>
		    /// リーグ消化報酬リスト
		    /// </summary>
            public List<RewardInfo>          participation;

            /// <summary>
		    /// 交流戦報酬リスト
		    /// </summary>
            public List<RewardItemInfo>      interleague;

            /// <summary>
		    /// リーグ優勝報酬リスト
		    /// </summary>
            public List<RewardInfo>          winLeague;

            /// <summary>
		    /// 強化試合報酬リスト
		    /// </summary>
            public List<RewardItemInfo>      training;
        }
    }
}
