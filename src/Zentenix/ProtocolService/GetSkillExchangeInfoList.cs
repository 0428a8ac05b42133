/*
 * Declares the skill exchange list call, which sends an empty request and receives a status and a
 * list of SkillExchangeInfo entries. requestObject and responseObject return the held instances,
 * and assigning a response of any other type through responseObject sets response to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSkillExchangeInfoList : ProtocolServiceBase {

		public GetSkillExchangeInfoList.Request request = new GetSkillExchangeInfoList.Request();

		public GetSkillExchangeInfoList.Response response = new GetSkillExchangeInfoList.Response();

		public GetSkillExchangeInfoList() {
		}

		public override string url {
			get {
				return "api/GetSkillExchangeInfoList/";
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
				response = value as GetSkillExchangeInfoList.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 									// ステータス
			public List<SkillExchangeInfo> exchangeInfoList; 	// 置換える特殊能力交換情報
		}

	}
}
