/*
 * Declares the shop item list call: no request fields are sent, and a status plus a list of
 * ShopItemList entries is returned. requestObject and responseObject return the held instances,
 * and the setter's as-cast stores null for any other response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopItemList : ProtocolServiceBase {

		public GetShopItemList.Request request = new GetShopItemList.Request();

		public GetShopItemList.Response response = new GetShopItemList.Response();

		public GetShopItemList() {
		}

		public override string url {
			get {
				return "api/GetShopItemList/";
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
				response = value as GetShopItemList.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public  List<ShopItemList> shopItemList; 		// アイテム一覧
		}

	}
}
