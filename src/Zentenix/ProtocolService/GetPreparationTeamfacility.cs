/*
 * Wraps one exchange with the preparation team facility endpoint: the Request chooses, by an int
 * type, which kind of boost to ask about, and the Response returns a status, a facility level and
 * a list of conditions. Path, request and reply are exposed through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPreparationTeamfacility : ProtocolServiceBase
    {
        /// <summary>
        /// type starts at 0, which the Request's own comment ties to boosts usable in team
        /// building, so a caller after pack boosts must set 1.
        /// </summary>
        public GetPreparationTeamfacility.Request   request     = new GetPreparationTeamfacility.Request();
        public GetPreparationTeamfacility.Response  response    = new GetPreparationTeamfacility.Response();

        public override string          url             { get { return "api/GetPreparationTeamfacility/"; } }
        public override ProtocolRequest requestObject   { get { return this.request; } }
        public override ProtocolResponse responseObject { get { return this.response; } set { this.response = value as GetPreparationTeamfacility.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// 0:編成に使えるブースト
            /// 1:パックに使えるブースト
            /// </summary>
            public int type;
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
            public int status;

            /// <summary>
            /// 準備段階施設レベル
            /// </summary>
            public int level;
            
            /// <summary>
            /// 準備段階施設条件
            /// </summary>
            public List<PreparationCondition>   conditions;
        }
    }
}
