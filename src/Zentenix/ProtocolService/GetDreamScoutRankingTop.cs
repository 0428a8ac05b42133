/*
 * Fetches the top dream scout ranking list from api/GetDreamScoutRankingTop/ with no request
 * parameters.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutRankingTop : ProtocolServiceBase
	{
        public GetDreamScoutRankingTop.Request request = new GetDreamScoutRankingTop.Request();
        public GetDreamScoutRankingTop.Response response = new GetDreamScoutRankingTop.Response();

        public override string url { get { return "api/GetDreamScoutRankingTop/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // A response of any other type becomes null through the as cast.
                response = (value as GetDreamScoutRankingTop.Response);
			}
		}

        [Serializable]
        public class Request : ProtocolRequest
        {
        }

        [Serializable]
        public class Response : ProtocolResponse
        {
			//シリアライズ対象
            public Int32 status;                                       //!< ステータス
            /// <summary>
            /// Shares the DreamScoutRank entry type with the friend ranking response.
            /// </summary>
            public List<Param.DreamScoutRank> ranking;                              //!< ランキングリスト
        }
	}
}
