/*
 * Wraps one exchange with the rookie quest endpoint: the Request picks an info type as an int, and
 * the Response returns a status and a list of rookie quests, using the same QuestInfo element type
 * as GetPennantQuest. The overridden properties expose path and request and accept the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetRookieQuest : ProtocolServiceBase
    {
        public GetRookieQuest.Request   request = new GetRookieQuest.Request();
        public GetRookieQuest.Response  response = new GetRookieQuest.Response();

        public override string          url          { get { return "api/GetRookieQuest/"; } }
        public override ProtocolRequest requestObject { get { return this.request; } }
        /// <summary>
        /// An object that is not this class's Response is stored as null through as.
        /// </summary>
        public override ProtocolResponse responseObject { get { return this.response; } set { this.response = value as GetRookieQuest.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// 取得する情報の種類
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
            /// 初心者クエスト
            /// </summary>
            public List<QuestInfo> rookieQuestInfo;
        }
    }
}
