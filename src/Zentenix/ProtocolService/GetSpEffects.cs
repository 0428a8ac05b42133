/*
 * Declares the SP effects call: a training type is sent and a list of SpEffect entries comes back.
 * The held Request and Response are exposed through the overridden properties, and the setter's
 * as-cast stores null for a different response type. The type value defaults to 0 if left unset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSpEffects : ProtocolServiceBase {

		public GetSpEffects.Request request = new GetSpEffects.Request();

		public GetSpEffects.Response response = new GetSpEffects.Response();

		public GetSpEffects() {
		}

		public override string url {
			get {
				return "api/GetSpEffects/";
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
				response = value as GetSpEffects.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			public int type;	// 特訓の種別
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 						// ステータス
			public List<SpEffect> effects; 			// SP獲得効果上昇情報
		}

	}
}
