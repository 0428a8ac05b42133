/*
 * Wraps one exchange with the play-off results endpoint: the Request names only a pennant number,
 * and the Response returns a status and a list of play-off game results. The overridden properties
 * expose the fixed path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetScResultPlayOff : ProtocolServiceBase
    {
        /// <summary>
        /// pennant reads 0 until a caller sets it on this instance, which requestObject returns
        /// unchanged.
        /// </summary>
        public GetScResultPlayOff.Request    request       = new GetScResultPlayOff.Request();
        public GetScResultPlayOff.Response   response      = new GetScResultPlayOff.Response();

        public override string            url               { get { return "api/GetScResultPlayOff/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetScResultPlayOff.Response; } }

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
		    /// プレーオフゲーム
		    /// </summary>
		    public List<GameResult>	   	       	gameResults;
        }
    }
}
