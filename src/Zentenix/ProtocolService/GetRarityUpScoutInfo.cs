/*
 * Wraps one exchange with the rarity-up scout info endpoint. The Request has no fields, and the
 * Response returns a status and a single target player. The overridden properties expose the path
 * and request and accept the reply.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRarityUpScoutInfo : ProtocolServiceBase
    {
        public GetRarityUpScoutInfo.Request    request       = new GetRarityUpScoutInfo.Request();
        /// <summary>
        /// Starts as a fresh Response with status 0; a reply assigned through responseObject
        /// replaces this whole object, targetPlayer included.
        /// </summary>
        public GetRarityUpScoutInfo.Response   response      = new GetRarityUpScoutInfo.Response();

        public override string            url               { get { return "api/GetRarityUpScoutInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRarityUpScoutInfo.Response; } }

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
            public int              status;

            /// <summary>
            /// 評価UP対象選手情報
            /// </summary>
            public PlayerInfo       targetPlayer;
        }
    }
}
