/*
 * Wraps one exchange with the players list endpoint: the Request carries a list of player lookups
 * and an int flag for ignoring an in-progress process, and the Response returns a status and a
 * list of players. Path, request and reply pass through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPlayersList : ProtocolServiceBase
    {
        /// <summary>
        /// getPlayers starts null because the Request does not create the list, so a caller must
        /// assign a list before adding lookups to it.
        /// </summary>
        public GetPlayersList.Request    request       = new GetPlayersList.Request();
        public GetPlayersList.Response   response      = new GetPlayersList.Response();

        public override string            url               { get { return "api/GetPlayersList/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPlayersList.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
            /// 選手情報配列
		    /// </summary>
            public List<ComGetPlayerInfo> getPlayers;
            
            /// <summary>
            /// かかっている進行を無視するか
		    /// </summary>
            public int ignoreCheckProcess;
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
		    /// 選手情報リスト
		    /// </summary>
		    public List<PlayerInfo>   players;
        }
    }
}
