/*
 * Declares the season summary call: a single type value goes into the request, and the reply lists
 * per-season results with an item count and income. The held instances are returned by
 * requestObject and responseObject, and the setter stores null on a type mismatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSeasonSumResult : ProtocolServiceBase {

		public GetSeasonSumResult.Request request = new GetSeasonSumResult.Request();

		public GetSeasonSumResult.Response response = new GetSeasonSumResult.Response();

		public GetSeasonSumResult() {
		}

		public override string url {
			get {
				return "api/GetSeasonSumResult/";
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
				response = value as GetSeasonSumResult.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Defaults to 0 when left unset.
			/// </summary>
			public int type; 		// 可変型
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status;							// ステータス
			public List<SeasonResult> seasonResults;	// シーズン毎成績リスト
			public int itemCount;						// 購入アイテム数
			public int income;							// 収入金額
		}

	}
}
