/*
 * Declares the team color ticket count call: an empty request goes out and a status plus one total
 * count comes back. requestObject and responseObject return the held instances, and a response of
 * another type assigned through responseObject sets response to null.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamColorTickerNum : ProtocolServiceBase {

		public GetTeamColorTickerNum.Request request = new GetTeamColorTickerNum.Request();

		public GetTeamColorTickerNum.Response response = new GetTeamColorTickerNum.Response();

		public GetTeamColorTickerNum() {
		}

		public override string url {
			get {
				return "api/GetTeamColorTickerNum/";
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
				response = value as GetTeamColorTickerNum.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public int ticketNum; 							// 総枚数
		}

	}
}
