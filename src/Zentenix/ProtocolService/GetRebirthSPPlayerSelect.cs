/*
 * Wraps one exchange with the rebirth select endpoint: the Request names the player to turn into
 * an original by a long ID, and the Response returns a status, the material players and cost
 * entries. It reuses RarityUpCostInfo for costs, the same element type the rarity-up select call
 * returns.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRebirthSPPlayerSelect : ProtocolServiceBase
    {
        /// <summary>
        /// playerId starts at 0 until the caller sets it.
        /// </summary>
        public GetRebirthSPPlayerSelect.Request   request       = new GetRebirthSPPlayerSelect.Request();
        public GetRebirthSPPlayerSelect.Response  response      = new GetRebirthSPPlayerSelect.Response();

        public override string            url               { get { return "api/GetRebirthSPPlayerSelect/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// The setter uses as, so any object that is not this Response leaves response null.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRebirthSPPlayerSelect.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// オリジナルに変化させたい選手ID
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
            /// オリジナル誕生素材選手リスト
            /// </summary>
            public List<PlayerInfo>             players;
            
            /// <summary>
            /// 評価UPのコスト情報リスト
            /// </summary>
            public List<RarityUpCostInfo>       costInfo;
        }
    }
}
