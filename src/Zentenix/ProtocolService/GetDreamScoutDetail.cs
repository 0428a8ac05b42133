/*
 * Loads the dream scout detail screen from api/GetDreamScoutDetail/ with an empty request. The
 * response bundles the caution texts, three featured-player entries for achievement, ranking and
 * middle-ranking rewards, and the lists of win rewards, ranked and middle-rank rewards, AP boosts,
 * win-streak bonuses and emission rates.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutDetail : ProtocolServiceBase
	{
		public GetDreamScoutDetail.Request request = new GetDreamScoutDetail.Request ();
        public GetDreamScoutDetail.Response response = new GetDreamScoutDetail.Response();

		public override string url { get { return "api/GetDreamScoutDetail/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // A response of another type is stored as null because of the as cast.
                response = (value as GetDreamScoutDetail.Response);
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

			public Int32 status;								//!< ステータス
	        public String detailCaution;							//!< 詳細画面-Noteテキスト
	        public String rankingCaution;							//!< 詳細画面-ランキング報酬対象外注意文テキスト
	        public String totalWinCaution;						//!< 詳細画面-総勝利報酬欄注意文テキスト
	        public String comboBonusCaution;						//!< 詳細画面-連勝ボーナス欄注意文テキスト
	        public Param.GachaItemDetailInfo pickupAchievement;		//!< ピックアップ選手情報(達成報酬)
	        /// <summary>
	        /// pickupAchievement, pickupRanking and pickupMiddleRanking share one
	        /// GachaItemDetailInfo type and differ only by the reward they feature.
	        /// </summary>
	        public Param.GachaItemDetailInfo pickupRanking;			//!< ピックアップ選手情報(ランキング報酬)
	        public Param.GachaItemDetailInfo pickupMiddleRanking;		//!< ピックアップ選手情報(中間報酬)
	        public List<Param.DreamScoutWinRewardInfo> winRewardInfoList;    //!< 総勝利報酬情報リスト
            public List<Param.DreamScoutRankedRewardInfo> rankedRewardInfoList;   //!< ランキング報酬情報リスト
            /// <summary>
            /// Uses the same DreamScoutRankedRewardInfo entry type as rankedRewardInfoList.
            /// </summary>
            public List<Param.DreamScoutRankedRewardInfo> middleRankRewardInfoList;   //!< 中間ランキング報酬情報リスト
            public List<Param.DreamScoutAPBoostInfo> apBoostInfoList;                //!< 効果的なアイテム使用回数ボーナス情報リスト
            public List<Param.DreamScoutHLWinRewardInfo> hlWinRewardInfoList;          //!< 連勝ボーナス情報リスト
			public List<Param.DreamScoutEmissionInfo> emissionInfoList;          //!< 選手排出確率情報リスト
			/// <summary>
			/// The only snake_case name in this class; it stays a string, and no time parsing
			/// happens here.
			/// </summary>
			public string close_at;                     //!< 発動終了時間
        }
	}
}
