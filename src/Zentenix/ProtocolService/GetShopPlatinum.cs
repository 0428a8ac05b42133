/*
 * Declares the platinum shop call, which sends an empty request. It gets back the product type,
 * price, expiry, remaining days, a purchase flag, ticket grant figures and a banner URL. The held
 * Request and Response are exposed through the overridden properties, and the setter stores null
 * when given another response type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopPlatinum : ProtocolServiceBase {

		public GetShopPlatinum.Request request = new GetShopPlatinum.Request();

		public GetShopPlatinum.Response response = new GetShopPlatinum.Response();

		public GetShopPlatinum() {
		}

		public override string url {
			get {
				return "api/GetShopPlatinum/";
			}
		}

		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}

		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				response = value as GetShopPlatinum.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 						// ステータス
			public int type; 						// 商品タイプ 0：契約満了 1：プラチナチケット1枚 2：プラチナチケット4枚
			public int sc; 							// プラチナチケット売価
			/// <summary>
			/// expiredDate arrives as a string and remainingDays as a separate integer, so neither
			/// is recomputed from the other here.
			/// </summary>
			public string expiredDate; 				// プラチナ期限
			public int remainingDays; 				// プラチナ残り日数（日付差分）
			public int canPurchase; 				// 購入ボタン表示フラグ 0：表示しない 1：表示する
			public int ticketCount; 				// 付与数
			public int ticketDays; 					// 付与効果日数
			public int ticketMaxCount;				// プラチナチケット最大所持者数
			public string bannerUrl;				// バナーURL
		}

	}
}
