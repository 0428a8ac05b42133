/*
 * Wraps one exchange with the pennant team endpoint: the Request names a pennant number, and the
 * Response returns a status and the list of teams selectable for it. The overridden properties
 * expose the fixed path and the request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPennantTeam : ProtocolServiceBase
    {
        public GetPennantTeam.Request    request       = new GetPennantTeam.Request();
        /// <summary>
        /// Until a reply replaces it, this Response has status 0 and a null team list.
        /// </summary>
        public GetPennantTeam.Response   response      = new GetPennantTeam.Response();

        public override string            url               { get { return "api/GetPennantTeam/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPennantTeam.Response; } }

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
            public int                  status;
		    /// <summary>
		    /// ペナントNO選択可能チーム一覧
		    /// </summary>
			public List<PennantTeam>	pennantTeam;
        }
    }
}
