/*
 * Declares the special training card set call: one original player ID is sent, and a list of card
 * sets plus the remaining count until the next hard training comes back. The held instances are
 * returned by the overridden properties, and a mismatched response type assigned to responseObject
 * leaves response null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSpecialTrainingCardSets : ProtocolServiceBase {

		public GetSpecialTrainingCardSets.Request request = new GetSpecialTrainingCardSets.Request();

		public GetSpecialTrainingCardSets.Response response = new GetSpecialTrainingCardSets.Response();

		public GetSpecialTrainingCardSets() {
		}

		public override string url {
			get {
				return "api/GetSpecialTrainingCardSets/";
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
				response = value as GetSpecialTrainingCardSets.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			public long originalPlayerId;
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 										// ステータス
			public List<SpecialTrainingCardSetInfo> cardSets; 		// 特殊スキル取得情報
			public int nextHardTrainingRemaining;					// 次回ハード特訓までの残り回数
		}
	}
}
