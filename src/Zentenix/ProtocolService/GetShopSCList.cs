/*
 * Declares the SC shop list call: an empty request goes out, and a list of items, an age flag, two
 * charge figures and two URLs come back. The overridden properties return the held Request and
 * Response, and the setter stores null if given another response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetShopSCList : ProtocolServiceBase {

		public GetShopSCList.Request request = new GetShopSCList.Request();

		public GetShopSCList.Response response = new GetShopSCList.Response();

		public GetShopSCList() {
		}

		public override string url {
			get {
				return "api/GetShopSCList/";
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
				response = value as GetShopSCList.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int					status; 			// ステータス
			public List<ScItem>			scList; 			// SC一覧
			public int					underAge; 			// 未成年 0：–¢管–  1：成年
			/// <summary>
			/// possibleCharge and possibleMaxCharge arrive as separate values, and nothing here
			/// relates one to the other.
			/// </summary>
			public int 					possibleCharge; 	// あと何SによりSC有料化が可能か。

			public int 					possibleMaxCharge;	// あと何SによりSC有料化が可能か。（最大値）
			public string 				bannerUrl;			// バナーURL
			public string 				linkUrl;			// link先バナーURL
		}

	}
}
