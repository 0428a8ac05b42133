/*
 * Declares the scout ticket call: an empty request goes out and a status plus a ticket list comes
 * back. The overridden properties return the held Request and Response, and assigning a response
 * of another type through responseObject sets response to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetScoutTicketInfo : ProtocolServiceBase {

		public GetScoutTicketInfo.Request request = new GetScoutTicketInfo.Request();

		public GetScoutTicketInfo.Response response = new GetScoutTicketInfo.Response();

		public GetScoutTicketInfo() {
		}

		public override string url {
			get {
				return "api/GetScoutTicketInfo/";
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
				response = value as GetScoutTicketInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 						// ステータス
			public List<TicketInfo> tickets; 		// スカウトチケット情報
		}

	}
}
