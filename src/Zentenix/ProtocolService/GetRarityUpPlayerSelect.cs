/*
 * Wraps one exchange with the rarity-up player select endpoint: the Request names a target player
 * by a long ID, and the Response returns a status, the material players and a list of cost
 * entries. The overridden properties expose the fixed path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRarityUpPlayerSelect : ProtocolServiceBase
    {
        public GetRarityUpPlayerSelect.Request    request       = new GetRarityUpPlayerSelect.Request();
        /// <summary>
        /// Both lists in this starting Response are null; they only hold data after a reply is
        /// assigned through responseObject.
        /// </summary>
        public GetRarityUpPlayerSelect.Response   response      = new GetRarityUpPlayerSelect.Response();

        public override string            url               { get { return "api/GetRarityUpPlayerSelect/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// A value of any other type is stored as null through as.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRarityUpPlayerSelect.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// レアリティアップ対象選手ID
            /// </summary>
            public long playerId;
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
            /// レアリティアップ素材選手リスト
            /// </summary>
            public List<PlayerInfo>             players;
            
            /// <summary>
            /// レアリティアップのコスト情報リスト
            /// </summary>
            public List<RarityUpCostInfo>       costInfo;
        }
    }
}
