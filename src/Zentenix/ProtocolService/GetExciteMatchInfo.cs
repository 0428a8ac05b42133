/*
 * Loads the excite-match screen state with an empty request, covering the current match,
 * conditions, ranked rewards, team power, challenge points and recovery items, SC and medal
 * counts, unconfirmed results, cleared condition ranks, tag data, the event id, times and boost
 * tickets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// clearConditionRanks codes run opposite to the bracket size, so a higher value means a
		/// tighter finish: 4 (best 3) beats 1 (best 16), and the highest code in the list marks the
		/// best clear.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>
			/// The start, end and remaining times arrive as preformatted strings,
			/// eventBonusTimeRemainingSec counts whole seconds so 90 means one and a half minutes,
			/// and flags like isVictoryRoad and isEnabledEventPower are ints.
			/// </summary>
			public int status;

            // 挑戦可能な激トク回
            public Param.ExciteMatchInfo currentMatch;

            // クリアー条件リスト
            public List<Param.ExciteMatchCondition> conditions;

            // 激戦ランキング報酬リスト
            public List<Param.ExciteMatchRankedReward> rankedRewards;

            // チーム戦力
            public int teamPower;

            // 現在の挑戦ポイント
            public int battlePoint;

            // 挑戦ポイント最大値
            public int maxBattlePoint;

            // 白金Sランク以上ユーザか
            public int isPlatinumUpBattlePoint;

            // 最後に更新されてから回復するまでのミリ秒（0：MAX値に達している）分秒フォーマット
            public string battlePointRecovaryRemainingTime;

            // 挑戦ポイント・SC回復アイテム情報
            public List<Param.RecoverItemInfo> recoverTicketInfos;

            // 所持SC数
            public int sc;

			// 成績交換アイテムの保有ケ数
			public int medalNum;

            // 激戦結果で結果未確認の激トク回
            public List<Param.ExciteMatchResult> unconfirmMatchResult;

            // クリアした極トク対戦回のクリア条件(順位)
            // 4: ベスト3
            // 3: ベスト5
            // 2: ベスト8
            // 1: ベスト16
            public List<int> clearConditionRanks;

			//タグ用備考に記載されたマスターデータのid
			public int skillMaterialTypeGroupId;

			//タグ削除までの時間 (00:00:00形式に編集したものを返却)
			public string skillMaterialKeyRemainingTime;

            //イベントID
            public int eventId;
            //イベントNPBのチームマスタ
            public int eventNpbTeamId;
            //NPB情報戦時のボーナス時間のこり時間（秒）
            public int eventBonusTimeRemainingSec;

            //VR挑戦中か？（ループステータス用）
            public int isVictoryRoad;

            /// <summary>
            /// イベント開始日時
            /// </summary>
            public string eventStartAt;

            /// <summary>
            /// イベント終了日時
            /// </summary>
            public string eventEndAt;

            /// <summary>
            /// ブーストチケット情報
            /// </summary>
            public List<Param.ExciteMatchBoostTicketInfo> boostTicketInfos;

			// 戦力を表示するかどうか
			public int isEnabledEventPower;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchInfo/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				// The as cast leaves response null when the type does not match.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}

	}
}
