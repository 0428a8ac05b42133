/*
 * Declares the team color dictionary call: no request fields are sent, and a status plus a list of
 * TeamColorInfo entries comes back. The overridden properties return the held Request and
 * Response, and assigning another response type through responseObject leaves response null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamColorDictionaryInfo : ProtocolServiceBase {

		public GetTeamColorDictionaryInfo.Request request = new GetTeamColorDictionaryInfo.Request();

		public GetTeamColorDictionaryInfo.Response response = new GetTeamColorDictionaryInfo.Response();

		public GetTeamColorDictionaryInfo() {
		}

		public override string url {
			get {
				return "api/GetTeamColorDictionaryInfo/";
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
				response = value as GetTeamColorDictionaryInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status;						// ステータス
			public List<TeamColorInfo> colors;		// 色情報
		}
	}
}
