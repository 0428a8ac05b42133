/*
 * Wraps one exchange with the training match results endpoint: the Request names a pennant number
 * and a team ID, and the Response returns a status and a list of game results. The overridden
 * properties expose the fixed path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScResultStrengthening : ProtocolServiceBase
    {
        public GetScResultStrengthening.Request    request       = new GetScResultStrengthening.Request();
        /// <summary>
        /// gameResults is null in this starting Response; it holds the training games only after a
        /// reply replaces the whole object through responseObject.
        /// </summary>
        public GetScResultStrengthening.Response   response      = new GetScResultStrengthening.Response();

        public override string            url               { get { return "api/GetScResultStrengthening/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetScResultStrengthening.Response; } }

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
            public int                     		status;
            
		    /// <summary>
		    /// 強化試合ゲームリスト
		    /// </summary>
		    public List<GameResult>	   	       	gameResults;
        }
    }
}
