/*
 * Gets the user's dream scout ranking standing from api/GetDreamScoutRanking/. It returns the
 * rank, total points, the next rank and the points it needs, earned rewards, the rank reward,
 * middle-ranking info and two URLs.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutRanking : ProtocolServiceBase
	{
        public GetDreamScoutRanking.Request request = new GetDreamScoutRanking.Request();
        public GetDreamScoutRanking.Response response = new GetDreamScoutRanking.Response();

        public override string url { get { return "api/GetDreamScoutRanking/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast makes this null for a response of a different type.
                response = (value as GetDreamScoutRanking.Response);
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
            public Int32 rank;                                    //!< ランキング順位
            public String lastUpdateAt;                           //!< 最終更新日時
            public Int32 totalPoint;                              //!< 総獲得ポイント
            public Int32 nextRank;                                //!< 次ランクの順位
            /// <summary>
            /// Subtracting totalPoint gives the gap to the next rank; for example, 3400 - 3150 =
            /// 250 points.
            /// </summary>
            public Int32 nextRankPoint;                           //!< 次ランクのポイント
            public List<Param.RewardInfo> rewardList;  //!< 獲得報酬リスト
            /// <summary>
            /// A single RewardInfo held apart from the rewardList entries.
            /// </summary>
            public Param.RewardInfo rankReward;
            public Param.DreamScoutRankingInfo middleRankingInfo;                    //!< 中間ランキング情報
            public String bannerUrl;                              //!< 画面バナーURL
            public String rankRewardUrl;                          //!< 報酬獲得状況遷移先URL
        }
	}
}
