/*
 * Defines the call at api/GetGachaDetails/, which sends a gacha ID, a step-up gacha ID and a step.
 * It returns the texts, int flags and item lists for showing a gacha's details, including pickup,
 * bonus and win-probability data. All of these stay at their defaults in the pre-built response
 * until one is assigned.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetGachaDetails : ProtocolServiceBase {
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int gachaId; // 表示対象のガチャID
			public int stepupGachaId; // STEPUP用ガチャ情報
			public int step; // 表示対象のステップ
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			public string gachaName;					// ガチャ名
			public string informationText;				// ガチャ説明文
			public int isPickup; // 取得系ピックアップ内容文を取得するか(0：取得しない、1：取得する)
			/// <summary>
			/// Its comment reads the two values as not yet open and open, unlike the yes/no reading
			/// of isPickup and isOmake.
			/// </summary>
			public int isStepup; // STEPUP系ガチャか(0：未開放、1：開放済み) 
			public int isOmake; // おまけ付きガチャか(0：おまけなし、1：おまけあり)
			public string term;							// ガチャ表示期間
			public string pickup_caution;				// ピックアップ注意事項（取得系以外の場合、nullで返す）
			public string detail_caution;				// 取得アイテム情報 注意事項		
			public string probability_caution;			// ガチャ当選確率 注意事項
			public int optionType;						// テキスト下のアイコン表示用タイプ -1なら表示しないようにする
			public int optionValue;						// テキスト下のアイコン表示用値
			public List<GachaSummaryInfo> gachaSummarys;				// ガチャ情報
			public List<GachaItemDetailInfo> omakeDetailInfo;			// おまけ取得アイテム情報
			/// <summary>
			/// pickupDetailInfo and pickupSelectDetailInfo split the pickup items by whether the
			/// manager was the one chosen, so together they cover both groups.
			/// </summary>
			public List<GachaItemDetailInfo> pickupDetailInfo;			// ピックアップ取得アイテム情報（所属監督が選択した監督は除く）
			public List<GachaItemDetailInfo> pickupSelectDetailInfo;	// ピックアップ取得アイテム情報（所属監督が選択した監督のみ）
			public GachaProbabilitySummaryInfo probabilitySummaryInfo;	// ガチャ当選確率ソート情報
			public List<GachaProbabilityInfo> probabilityInfoList;		// ガチャ当選確率
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetGachaDetails()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetGachaDetails/";
			}
		}

		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
	}
}
