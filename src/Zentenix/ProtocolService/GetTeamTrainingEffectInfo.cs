/*
 * Declares the team training effect call, which sends an empty request and receives separate
 * fielder and pitcher effect lists. requestObject and responseObject return the held instances,
 * and assigning a response of another type through responseObject sets response to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamTrainingEffectInfo : ProtocolServiceBase {

		public GetTeamTrainingEffectInfo.Request request = new GetTeamTrainingEffectInfo.Request();

		public GetTeamTrainingEffectInfo.Response response = new GetTeamTrainingEffectInfo.Response();

		public GetTeamTrainingEffectInfo() {
		}

		public override string url {
			get {
				return "api/GetTeamTrainingEffectInfo/";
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
				response = value as GetTeamTrainingEffectInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 									// ステータス
			/// <summary>
			/// The two lists use different element types, so fielder and pitcher entries have to be
			/// read separately.
			/// </summary>
			public List<FielderTrainingEffectInfo> fielderEffectInfos; 			// 野手
			public List<PitcherTrainingEffectInfo> pitcherEffectInfos; 			// 投手
		}
	}
}
