/*
 * Wraps one call whose request needs only eventId. The response reports a manager card and two
 * coach slots, each with an id, rarity, overlap and powerup counts, a remaining term, a contract
 * flag and an event correction. It also holds five int settings and its own contractFlag, and all
 * of it is bound to ProtocolServiceBase by the usual overrides.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class GetGvgManagerInfo : ProtocolServiceBase
	{
		public GetGvgManagerInfo.Request request = new GetGvgManagerInfo.Request();
		public GetGvgManagerInfo.Response response = new GetGvgManagerInfo.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetGvgManagerInfo/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}

		public override ProtocolResponse responseObject
		{
			get
			{
				return this.response;
			}
			set
			{
				// As in the other services, the as cast makes response null when a different
				// response type is assigned.
				this.response = value as GetGvgManagerInfo.Response;
			}
		}
		#endregion

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;				// イベントマスターID

		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			/// <summary>
			/// These constants equal the 1 and 0 described on contractFlag, so compare against them
			/// instead of bare literals.
			/// </summary>
			public const int CONTRACT_FLAG_ENABLE = 1;
			public const int CONTRACT_FLAG_DISABLE = 0;

			public int status;				// ステータス
			public int managerCardId;		    // 監督カードマスターＩＤ
			public int rarity;				    // 監督レアリティ
			public int remaining;				// 監督契約期限
			public int orverlapCount;	        // 監督オーバーラップ回数
			public int powerupCount;				// 監督パワーアップ採用回数
			public int coach1Id;				// コーチ監督カードマスターＩＤ
			public int coach1Rarity;				// コーチ監督レアリティ
			public int coach1OverlapCount;				// コーチ監督オーバーラップ回数
			public int coach1PowerupCount;				// コーチ監督パワーアップ採用回数
			public int coach1Remaining;					// コーチ監督契約期限
			public int coach1contractFlag;	    // コーチ監督契約フラグ
			public int coach2Id;			    // Ａコーチ監督カードマスターＩＤ
			public int coach2Rarity;			// Ａコーチ監督レアリティ
			public int coach2OverlapCount;				// Ａコーチ監督オーバーラップ回数
			public int coach2PowerupCount;	    // Ａコーチ監督パワーアップ採用回数
			public int coach2Remaining;				// Ａコーチ監督契約期限
			public int coach2contractFlag;				// Ａコーチ監督契約フラグ
			/// <summary>
			/// The five fields from batting to startingPitcher are plain ints, and nothing here
			/// limits their range.
			/// </summary>
			public int batting;				    // 選手采配				 	バッティング
			public int stolenBase;				// 選手采配				 	盗塁
			public int bunt;				    // 選手采配				 	バント
			public int pinchHitter;				// 選手采配				 	代打
			public int startingPitcher;			// 選手采配				 	先発
			public int contractFlag;			// 契約フラグ 1: 契約 0: 未契約
			/// <summary>
			/// The three event corrections are double, while every other numeric field in this
			/// response is int.
			/// </summary>
			public double managerEventPower;				// 監督イベント座補正
			public double coach1EventPower;				// コーチ監督イベント座補正
			public double coach2EventPower;	    // Ａコーチ監督イベント座補正
		}
	}
}
