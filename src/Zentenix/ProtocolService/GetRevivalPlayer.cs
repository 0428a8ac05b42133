/*
 * Wraps one exchange with the revival player endpoint: the Request names a player by a long ID,
 * and the Response returns a status, the revived player and a PointInfo. Path, request and reply
 * go through the overridden properties.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRevivalPlayer : ProtocolServiceBase
    {
        public GetRevivalPlayer.Request    request       = new GetRevivalPlayer.Request();
        public GetRevivalPlayer.Response   response      = new GetRevivalPlayer.Response();

        public override string            url               { get { return "api/GetRevivalPlayer/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetRevivalPlayer.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// 選手ID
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
            public int                  status;

            /// <summary>
            /// 復活した選手
            /// </summary>
            public PlayerInfo           revivalPlayer;
            
            /// <summary>
            /// Carries a PointInfo beside the revived player, the same type that GetPointInfo and
            /// GetResultsList return, so one reply holds both the player and the point data.
            /// </summary>
            public PointInfo   pointInfo;

        }
    }
}
