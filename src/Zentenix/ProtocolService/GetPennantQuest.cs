/*
 * Wraps one exchange with the pennant quest endpoint: the Request chooses which quest group to
 * fetch by an int type, and the Response returns a status, a quest list and the season end time as
 * a string. Path, request and reply are reached through the overridden properties.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPennantQuest : ProtocolServiceBase
    {
        public GetPennantQuest.Request    request       = new GetPennantQuest.Request();
        public GetPennantQuest.Response   response      = new GetPennantQuest.Response();

        public override string            url               { get { return "api/GetPennantQuest/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        /// <summary>
        /// A value that is not a GetPennantQuest.Response becomes null here, because the setter
        /// uses as rather than a cast that throws.
        /// </summary>
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPennantQuest.Response; } }

        /// <summary>
        /// 要求 
        /// </summary>
        [System.Serializable]
        public class Request : ProtocolRequest
        {
		    /// <summary>
            /// 取得する情報の種類
		    /// 0:ペナントカップクエスト
            /// 1:実績クエスト
		    /// </summary>
            public int    type;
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
		    /// ペナントカップクエスト
		    /// </summary>
			public List<QuestInfo>    	pennantQuestInfo;
			/// <summary>
			/// シーズン終了日時
			/// </summary>
			public string				endTime;
        }
    }
}
