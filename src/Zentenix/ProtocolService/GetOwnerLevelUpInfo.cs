/*
 * Wraps one exchange with the owner level-up info endpoint: the nested Request holds the levels
 * before and after a rise, and the nested Response holds a status code and a list of level-up
 * entries. The overridden members expose the fixed path and the request, and accept the reply
 * through responseObject.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetOwnerLevelUpInfo : ProtocolServiceBase
    {
        public GetOwnerLevelUpInfo.Request    request       = new GetOwnerLevelUpInfo.Request();
        public GetOwnerLevelUpInfo.Response   response      = new GetOwnerLevelUpInfo.Response();

        public override string            url               { get { return "api/GetOwnerLevelUpInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// The setter casts with as, so assigning any object that is not this class's Response
        /// stores null in response instead of throwing.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetOwnerLevelUpInfo.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// 現在のレベル
            /// </summary>
            public int oldLevel;
            /// <summary>
            /// アップ後のレベル
            /// </summary>
            public int newLevel;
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
            /// レベルアップ情報
            /// </summary>
            public List<OwnerLevelUpInfo> infoList;
        }
    }
}
