/*
 * Wraps one exchange with the pitchers list endpoint. The Request has no fields, and the Response
 * returns a status, a list of pitchers and an int for the pitcher currently in the rotation. Path,
 * request and reply go through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPitchersList : ProtocolServiceBase
    {
        public GetPitchersList.Request    request       = new GetPitchersList.Request();
        public GetPitchersList.Response   response      = new GetPitchersList.Response();

        public override string            url               { get { return "api/GetPitchersList/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// Through as, an object of any other type leaves response null rather than raising an
        /// error.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPitchersList.Response; } }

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
            public int          status;
            
		    /// <summary>
		    /// 投手一覧
		    /// </summary>
		    public List<PlayerInfo>      pitchers;
		    
		    /// <summary>
		    /// 現在ローテーションに配置されている投手
		    /// </summary>
		    public int      currentRotation;
        }
    }
}
