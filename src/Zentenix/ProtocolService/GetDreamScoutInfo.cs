/*
 * Loads the dream scout event overview from api/GetDreamScoutInfo/ with an empty request. The
 * response gives the event ID, name and schedule strings, AP recovery timing, and banner and link
 * URLs. It also carries win totals toward the next rank, the bonus-time rate and gauge, the day's
 * summary, per-team results, play costs, ranking data, an interrupted-game marker, recovery items
 * and the detail-page settings.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutInfo : ProtocolServiceBase
	{
        public GetDreamScoutInfo.Request request = new GetDreamScoutInfo.Request();
        public GetDreamScoutInfo.Response response = new GetDreamScoutInfo.Response();

        public override string url { get { return "api/GetDreamScoutInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // A mismatched response type is stored as null by the as cast.
                response = (value as GetDreamScoutInfo.Response);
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
            public Int32 status;                             //!< ステータス
            public Int32 eventId;                             //!< イベントID
            public String eventName;                           //!< イベント名
            /// <summary>
            /// Like middleAt and endAt, the schedule is kept as strings; this class does no date
            /// conversion.
            /// </summary>
            public String startAt;                             //!< 開始予定日時
            public String middleAt;                            //!< 中間報酬受取可能日時
            public String endAt;                               //!< 終了予定日時
            /// <summary>
            /// Both AP timings are long values: the time still remaining comes first, then the full
            /// recovery duration.
            /// </summary>
            public long apRecovaryRemainingTime;                       //!< AP回復までの時間
            public long apRecovarySec; //!< AP回復にかかる時間
            public String rewardBannerImageURL;	               //!< Noteのバナー画像URL
            public String questBannerImageURL;                 //!< クエストタブのバナー画像URL
            public String shopBannerImageURL;                  //!< スカウトショップバナー画像URL
            public String dischargeRateURL;                    //!< 排出率確認ボタンの遷移先URL
            public String achievedRewardURL;                   //!< 達成報酬確認ボタンの遷移先URL
            public Int32 totalExp;                           //!< 累計勝利数
            /// <summary>
            /// Paired with totalExp; for example, 40 against 50 leaves 10 wins to the next rank.
            /// </summary>
            public Int32 nextExp;                           //!< 次ランクの累計勝利数
            public double bonusTimeRate;	        //!< ボーナスタイム確率
            public Int32 bonusGauge;                 //!< ボーナスカウンタ(Max:100)
			public string specialEffectTotalValue;	//!< 特殊能力の合計値
            public Param.DreamScoutSummary summary;                            //!< 当日成績
            public List<Param.DreamScoutNpbResult> npbResults;         //!< NPBチーム別成績リスト
            public List<Param.DreamScoutPlayGameCost> gameCosts;                //!< プレイ回数別プレイコスト

            public Int32 rankingLimit;                 //!< ランキング対象最大値
			public Int32 currentRank;                 //!< ランキング順位
			public String lastUpdateAt;                //!< 最終更新日時
            /// <summary>
            /// An Int32 marker rather than a bool for whether an interrupted game exists.
            /// </summary>
            public Int32 interruptionGame;  //!< 中断ゲームの有無

            public List<Param.RecoverItemInfo> recoverTicketInfos;                            //!<  回復アイテム情報リスト
            public Int32 detailOpenStatus;        // <!  詳細ボタンによるページ遷移先の決定用. 0:通常(獲得状況一覧) 1:詳細リンク URL:必要な場合は設定、等
            public String detailURL;                           //!< 詳細リンク URL
            public String eventDetail;                           //!< 詳細情報の画像

        }
	}
}
