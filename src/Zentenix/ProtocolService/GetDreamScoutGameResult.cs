/*
 * Fetches the outcome of the last dream scout game from api/GetDreamScoutGameResult/ with an empty
 * request. It returns wins and the win bonus, event points earned, gauge values, the bonus-time
 * state, the scouted players and the achieved reward titles.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDreamScoutGameResult : ProtocolServiceBase
	{
        public GetDreamScoutGameResult.Request request = new GetDreamScoutGameResult.Request();
        public GetDreamScoutGameResult.Response response = new GetDreamScoutGameResult.Response();

        public override string url { get { return "api/GetDreamScoutGameResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
                // The as cast gives null for any response that is not this type.
                response = (value as GetDreamScoutGameResult.Response);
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
            public Int32 status;                        //!< ステータス
            public Int32 npbTeamId;                     //!< NPBチームID
            public Int32 winNum;                        //!< 勝利数
            public Int32 winNumBonus;                   //!< 勝利数ボーナス値
            public Param.DreamScoutGetPointInfo addEventPoint;           //!< 取得イベントポイント情報
            public Int32 treasureBoxGauge;              //!< お宝BOXゲージ数
            public Int32 bonusGauge;                    //!< ボーナスゲージ数
            public Int32 bonusTimeRemaingSec;              //!< ボーナスタイム終了までの時間
            public Int32 bonusTime;              //!< ボーナスタイム終了までの時間
            public double bonusTimeRate;                //!< ボーナスタイム確率
            /// <summary>
            /// An Int32 flag rather than a bool, matching isBonusTime in the game-info response.
            /// </summary>
            public Int32 isBonusTime;                //!< ボーナスタイム中か
            public List<Param.MiniPlayerInfo> scoutPlayers;                     //!< 今回スカウトできた選手情報リスト
            public List<String> achievedRewardTitles;       //!< 達成報酬のラベルリスト
        }
	}
}
