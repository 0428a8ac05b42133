/*
 * Fetches the friends' dream scout ranking list from api/GetDreamScoutRankingFriend/ using an
 * empty request.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutRankingFriend : ProtocolServiceBase
	{
        public GetDreamScoutRankingFriend.Request request = new GetDreamScoutRankingFriend.Request();
        public GetDreamScoutRankingFriend.Response response = new GetDreamScoutRankingFriend.Response();

        public override string url { get { return "api/GetDreamScoutRankingFriend/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast leaves null here if the value is of another response type.
                response = (value as GetDreamScoutRankingFriend.Response);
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
            /// Uses the same DreamScoutRank row type as the top-ranking response, so both lists
            /// have one shape.
            /// </summary>
            public List<Param.DreamScoutRank> ranking;                              //!< ランキングリスト
        }
	}
}
