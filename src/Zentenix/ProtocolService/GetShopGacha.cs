/*
 * Declares the shop gacha call, which sends an empty request and receives three ShopTicket lists
 * plus the costs for one and ten plays. The overridden properties expose the held Request and
 * Response, and a response of another type assigned through responseObject becomes null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopGacha : ProtocolServiceBase {

		public GetShopGacha.Request request = new GetShopGacha.Request();

		public GetShopGacha.Response response = new GetShopGacha.Response();

		public GetShopGacha() {
		}

		public override string url {
			get {
				return "api/GetShopGacha/";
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
				response = value as GetShopGacha.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public List<ShopTicket> scoutTicketList; 		// スカウト
			public List<ShopTicket> contractTicketList; 	// 契約
			public List<ShopTicket> skillList; 				// スキル獲得
			/// <summary>
			/// onePlay and tenPlay arrive as separate values, so the ten-play cost is not derived
			/// from the single-play cost here.
			/// </summary>
			public int onePlay;								// 1回分の必要花椰Ｂ挽
			public int tenPlay;								//10回分の必要花椰Ｂ挽
		}

	}
}
