/*
 * Declares the purchased balance call, which sends an empty request and receives counts split into
 * four source fields and a purchase date string. requestObject and responseObject hand out the
 * held instances, and the setter's as-cast stores null for any other response type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopPurchasedSCList : ProtocolServiceBase {

		public GetShopPurchasedSCList.Request request = new GetShopPurchasedSCList.Request();

		public GetShopPurchasedSCList.Response response = new GetShopPurchasedSCList.Response();

		public GetShopPurchasedSCList() {
		}

		public override string url {
			get {
				return "api/GetShopPurchasedSCList/";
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
				response = value as GetShopPurchasedSCList.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 							// ステータス
			/// <summary>
			/// The four counts are separate fields, so any total must be summed by the reader.
			/// </summary>
			public int	freeSC;							// 通常SC
			public int	itunesSC;						// AppStore SC
			public int	googleSC;						// GooglePayment SC
			public int	pcSC;							// PC-web SC
			public string purchasedDate;			 	// 購入日時
		}

	}
}
