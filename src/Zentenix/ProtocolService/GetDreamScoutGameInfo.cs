/*
 * Reads the current dream scout game state from api/GetDreamScoutGameInfo/ with an empty request.
 * The response covers the reference card and the hidden cards, the scouted card IDs, the AP cost
 * and bonus usage, the bonus-time state and event points. It also carries the upcoming and current
 * win rewards, point totals, item and SC requirements, the continue cost and count, and the time
 * until AP recovery.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutGameInfo : ProtocolServiceBase
	{
        public GetDreamScoutGameInfo.Request request = new GetDreamScoutGameInfo.Request();
        public GetDreamScoutGameInfo.Response response = new GetDreamScoutGameInfo.Response();

		public override string url { get { return "api/GetDreamScoutGameInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // When a response of another type is assigned, the as cast leaves null.
                response = (value as GetDreamScoutGameInfo.Response);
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
            public Int32 status;                                               //!< ステータス
            public Int32 gameStatus;                                               //!< ゲーム状態区分
            public Int32 gameIndex;                                               //!< 100までのゲームカウンタ
            public Param.MiniPlayerInfo datumPlayerCard;                //!< 基準カード情報
            public List<Param.MiniPlayerInfo> hiddenPlayerCard;          //!< プレイヤカード情報
            public List<Int32> scoutPlayerCardIds;            //!< スカウト・ツモ抜きで出たカードの一覧

            /// <summary>
            /// A Double, unlike the Int32 counters around it, so fractional bonus values are kept.
            /// </summary>
            public Double usedApBonusRate;  //!< 効果的なアイテムの使用ボーナスのうち使用済みのボーナス値
            public Int32 useAp;                //!< 1回ゲームを行うかかるAP値

            /// <summary>
            /// An Int32 flag rather than a bool, read together with bonusTimeRemaingSec and
            /// bonusTimeRate.
            /// </summary>
            public Int32 isBonusTime;                    //!< ボーナスタイム中か
            public Int32 bonusTimeRemaingSec;          //!< ボーナスタイム終了までの秒数
            public double bonusTimeRate;	        //!< ボーナスタイム確率
			public Int32 totalEventPoint;						//!< イベントポイント

			public List<Param.DreamScoutNextAchievedReward> nextAchievedRewards;    //!< 次ステップまでの残試合数
            /// <summary>
            /// Shares the DreamScoutWinReward entry type with the rewards list of
            /// GetDreamScoutWinReward.
            /// </summary>
            public List<Param.DreamScoutWinReward> currentWinReward;               //!< 現在の勝利数ボーナス情報リスト
            public Param.PointInfo pointInfo;                //!< SCやAPなどの変動したポイント情報
            public Int32 itemNum;                             //!< ツモ抜き時に必要な所持数
            public Int32 requireSC;                           //!< ツモ抜き時に必要な所持数
            public Int32 requireItemNum;                      //!< ツモ抜き時に必要な所持数
            public Int32 continueSC; //!< コンティニュー時に必要な所持数
            public List<Param.DreamScoutWinRewardSimple> simpleWinRewards;                      //!< 達成報酬のX試合で獲得数のカードIDリスト
            
            public Int32 continueNum; //!< コンティニュー可能回数
            /// <summary>
            /// Declared long, while the bonus-time countdown above is Int32.
            /// </summary>
            public long apRecovaryRemainingTime;    //!< AP回復までの時間

        }
	}
}
