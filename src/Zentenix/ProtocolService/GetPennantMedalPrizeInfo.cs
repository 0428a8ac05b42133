/*
 * Wraps one exchange with the pennant medal prize endpoint. The Request has no fields, so every
 * call sends the same empty request. The Response returns a status, two counts and two prize
 * lists, one for normal and one for special exchange. The overridden properties give the fixed
 * path, hand out the request and take the reply.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
    public class GetPennantMedalPrizeInfo : ProtocolServiceBase
    {
        public GetPennantMedalPrizeInfo.Request    request       = new GetPennantMedalPrizeInfo.Request();
        /// <summary>
        /// Starts as an empty Response, so before a reply is assigned its counts read 0 and both
        /// prize lists are null.
        /// </summary>
        public GetPennantMedalPrizeInfo.Response   response      = new GetPennantMedalPrizeInfo.Response();

        public override string            url               { get { return "api/GetPennantMedalPrizeInfo/";} }
        public override ProtocolRequest   requestObject     { get { return this.request; } }
        public override ProtocolResponse  responseObject    { get { return this.response; } set { this.response = value as GetPennantMedalPrizeInfo.Response; } }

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
            public int status;

            /// <summary>
            /// オリジナルカード枚数
            /// </summary>
            public int spSoulNum;

            /// <summary>
            /// 交換勲章枚数
            /// </summary>
            public int medalNum;

            /// <summary>
            /// 通常交換景品
            /// </summary>
            public List<MedalPrize> normalMedalPrizes;

            /// <summary>
            /// 特別交換景品
            /// </summary>
            public List<MedalPrize> specialMedalPrizes;
        }
    }
}
