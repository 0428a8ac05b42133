/*
 * Wraps one exchange with the player info endpoint: the Request sends a card ID and a cap on limit
 * breaks, and the Response returns a status and a single player. Unlike the list endpoints, the
 * reply holds one PlayerInfo rather than a list.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPlayerInfo : ProtocolServiceBase
    {
        /// <summary>
        /// With max left at its default of 0, the request carries a cap of 0, not the unlimited
        /// value -1, so a caller wanting no cap must set -1.
        /// </summary>
        public GetPlayerInfo.Request    request       = new GetPlayerInfo.Request();
        public GetPlayerInfo.Response   response      = new GetPlayerInfo.Response();

        public override string            url               { get { return "api/GetPlayerInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPlayerInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
		    /// カードID
		    /// </summary>
            public long cardId;
            
            /// <summary>
            ///最大限界突破数(0以上:上限あり -1:上限なし)
		    /// </summary>
            public int max;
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
            public int          status;
            
		    /// <summary>
		    /// 選手情報
		    /// </summary>
		    public PlayerInfo   player;
        }
    }
}
