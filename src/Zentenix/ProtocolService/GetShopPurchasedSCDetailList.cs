/*
 * Declares the purchase detail call: a time range and a page number are sent, and one page of
 * details plus the total count comes back. The held instances are returned by requestObject and
 * responseObject, and a mismatched response type assigned to responseObject leaves response null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopPurchasedSCDetailList : ProtocolServiceBase {

		public GetShopPurchasedSCDetailList.Request request = new GetShopPurchasedSCDetailList.Request();

		public GetShopPurchasedSCDetailList.Response response = new GetShopPurchasedSCDetailList.Response();

		public GetShopPurchasedSCDetailList() {
		}

		public override string url {
			get {
				return "api/GetShopPurchasedSCDetailList/";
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
				response = value as GetShopPurchasedSCDetailList.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Both bounds are plain strings passed on without parsing here; if unset they are
			/// null.
			/// </summary>
			public string	startTime;
			public string	endTime;
			public int		page;		//	ページ番号
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int							status; 		// ステータス
			public List<ShopPurchasedSCDetail>	detailList;     // 購入報酬詳細
			public int 							totalCount;     // 総件数
		}

	}
}
