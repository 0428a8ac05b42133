/*
 * Declares the leave bonus call, which sends an empty request and receives a contract flag and one
 * player record. requestObject and responseObject return the held instances, and the setter stores
 * null when given another response type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSpearLeaveBonusInfo : ProtocolServiceBase {

		public GetSpearLeaveBonusInfo.Request request = new GetSpearLeaveBonusInfo.Request();

		public GetSpearLeaveBonusInfo.Response response = new GetSpearLeaveBonusInfo.Response();

		public GetSpearLeaveBonusInfo() {
		}

		public override string url {
			get {
				return "api/GetSpearLeaveBonusInfo/";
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
				response = value as GetSpearLeaveBonusInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 							// ステータス
			public int isGetPlayer; 					// 契約フラグ 1:契約可能 0:契約不可能
			/// <summary>
			/// Stays null in the default response, so check it before use.
			/// </summary>
			public HitPlayerInfo evolutionPlayer; 		// 選手情報
		}

	}
}
