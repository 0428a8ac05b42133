/*
 * Declares the success players call, which sends an empty request and receives a status and a list
 * of SuccessPlayer entries. requestObject and responseObject return the held instances, and
 * assigning a response of another type through responseObject sets response to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetSuccessPlayers : ProtocolServiceBase {

		public GetSuccessPlayers.Request request = new GetSuccessPlayers.Request();

		public GetSuccessPlayers.Response response = new GetSuccessPlayers.Response();

		public GetSuccessPlayers() {
		}

		public override string url {
			get {
				return "api/GetSuccessPlayers/";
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
				response = value as GetSuccessPlayers.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 									// ステータス
			public List<SuccessPlayer> successPlayers;			// サクセス選手
		}

	}
}
