/*
 * Declares the takeover reward call: an empty request is sent and a status plus one integer reward
 * value comes back. The held Request and Response are exposed through the overridden properties,
 * and the setter's as-cast stores null when handed a different response type.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTakeoverReward : ProtocolServiceBase {

		public GetTakeoverReward.Request request = new GetTakeoverReward.Request();

		public GetTakeoverReward.Response response = new GetTakeoverReward.Response();

		public GetTakeoverReward() {
		}

		public override string url {
			get {
				return "api/GetTakeoverReward/";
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
				response = value as GetTakeoverReward.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public int yc;									// 報酬YC
		}

	}
}
