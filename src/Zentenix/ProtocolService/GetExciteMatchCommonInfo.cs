/*
 * Fetches the shared state of the excite-match mode with an empty request, including the current
 * match and its id, clear conditions, team power with and without the event correction, challenge
 * points with their maximum and recovery time, unconfirmed results, cleared team ids, campaigns
 * and qualifying series info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchCommonInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// The gap between teamPower and teamPowerWithoutEventPower is the effect of the event
		/// correction, so 12000 against 10000 means a boost of 2000.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>
			/// Flags such as practiceStatus and isPlatinumUpBattlePoint are ints, and
			/// battlePointRecovaryRemainingTime is preformatted text, so it needs parsing before
			/// any arithmetic.
			/// </summary>
			public int status;

			// 練習状態(1:現在は実施できない、0:参加可能）
			public int practiceStatus;

			// 現在参加可能な激トク回のid
			public int exciteMatchId;

			// 現在参加可能な激トク回情報
			public Param.ExciteMatchInfo currentMatch;

			// クリアー条件リスト
			public List<Param.ExciteMatchCondition> conditions;

			// チーム戦力
			public int teamPower;

			// チーム戦力（激戦イベント補正がかかる前）※参考情報。チーム編成で画面表示をしているので表示にはつかない
			public int teamPowerWithoutEventPower;

			// 現在の挑戦ポイント
			public int battlePoint;

			// 挑戦ポイント最大値
			public int maxBattlePoint;

			// 白金Sランク以上ユーザか
			public int isPlatinumUpBattlePoint;

			// 最後に更新されてから回復するまでのミリ秒（0：MAX値に達している）分秒フォーマット
			public string battlePointRecovaryRemainingTime;

			// 結果未確認の激上げ回リスト
			public List<Param.ExciteMatchInfo> unconfirmRankinMatch;

            // クリアしている出場条件リスト
            public List<int> clearNpcTeamIds;

            // 参加できるキャンペーン情報の昇格キャンペーンid
            public List<int> campaignIds;

            // 参加できる昇格キャンペーンのリスト
            public List<Param.SpecialMedalCampaign> campaigns;

            /// <summary>
            /// 予選シリーズ情報
            /// </summary>
            public Param.ExciteMatchSeriesSimpleInfo seriesInfo;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchCommonInfo/";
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
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
