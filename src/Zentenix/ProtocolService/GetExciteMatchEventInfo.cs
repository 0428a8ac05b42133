/*
 * Loads the state of the excite-match event with an empty request, covering event info,
 * conditions, the ticket, team power, challenge player limits, loop and clear progress,
 * difficulties, bonus time, rank info for the running and interim periods, and the victory road,
 * key and gauge counters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchEventInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// bonusTimeRate, rareTeamBonusRate and victoryRoadRate come as doubles, while
		/// pointEventPowerBonusPer is an integer percent such as 20 for 20%, so do not mix the two
		/// scales.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>
			/// Yes-no fields such as isEventRareBattle, isVictoryRoad and isVictoryRoadContinue are
			/// ints, and rankInfo and middleRankInfo share one type, so only the field name tells
			/// the running ranking from the interim one.
			/// </summary>
			public int status;
            //激戦イベントがない場合はnull
            public Param.ExciteMatchEventInfo eventInfo;

            // クリアー条件リスト
            public List<Param.ExciteMatchCondition> conditions;

            //挑戦チケット情報
            public Param.SimpleItemInfo ticketInfo;

            // PSのチーム戦力
            public int teamPower;

            //PSに挑戦可能なプレイヤー数（激コト上限）
		    public int eventPowerPlayerNum;

            //ポイントイベントで激コトで挑戦できる選手数
		    public int pointEventPowerPlayerNum;

            //ポイントイベントで激コト上げボーナスで獲得できるポイントの割合(%)
		    public int pointEventPowerBonusPer;
            
            //最大ループ数。PSでは表示しない
		    public int loopCount;

            //NPB合計撃破数
		    public int clearNpbTeamNum;

            //各NPBのクリアーフラグ　記録をクリアーすると解放なので、上限時にも一律でクリアーフラグが立つ
		    public List<int> clearNpbTeamIds;

            //イベントNPBのマスターid
            public int eventNpbTeamId;

			// レアチームを撃破済みか
			public int isEventRareBattle;

            //VR撃破回数
		    public int victoryRoadWinCount;

            //VR挑戦中か？（ループステータス用）
		    public int isVictoryRoad;

		    //難易度情報リスト
		    public List<Param.ExciteMatchEventDifficulty> difficulties;

            //ボーナスタイムの残り秒数
		    public int bonusTimeRemaingSec;

            //ボーナスタイムが発動時の戦力下降の割合
            public double bonusTimeRate;

            //レアチーム補正の割合
            public double rareTeamBonusRate;
			
            //開催期間中のランキング情報
		    public Param.ExciteMatchEventRankInfo rankInfo;

            //期間途中のランキング情報
		    public Param.ExciteMatchEventRankInfo middleRankInfo;

            //七色のバットが取得済みか
            public int isVictoryRoadContinue;

            //七色のバット取得率
		    public double victoryRoadRate;

            // 七色のバットの獲得数
		    public int victoryRoadSC;

            //所持キー数
		    public int keyNum;

            //現在のボーナスゲージ
            public int bonusGauge;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchEventInfo/";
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
				// A response of an unrelated type leaves response null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
