/*
 * Declares the team color call, which sends a display tab value and receives the color list, three
 * frame lists split by source, and a ticket count. The held instances are returned by
 * requestObject and responseObject, and the setter's as-cast stores null for any other response
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamColorInfo : ProtocolServiceBase {

		public GetTeamColorInfo.Request request = new GetTeamColorInfo.Request();

		public GetTeamColorInfo.Response response = new GetTeamColorInfo.Response();

		public GetTeamColorInfo() {
		}

		public override string url {
			get {
				return "api/GetTeamColorInfo/";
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
				response = value as GetTeamColorInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			public int type;	// 画面表示タブ情報
		}

		[Serializable]
		public class Response : ProtocolResponse {
			/// <summary>Server date and time of the response, for RealServerTime.</summary>
			public string date;
			public int status;									// ステータス
			public List<TeamColorInfo> colors;					// 色情報
			/// <summary>
			/// free, platinum and ticket share the TeamColorFrameInfo type and differ only in which
			/// field they arrive in.
			/// </summary>
			public List<TeamColorFrameInfo> free;				// 普通枠情報
			public List<TeamColorFrameInfo> platinum;			// プラチナ枠情報
			public List<TeamColorFrameInfo> ticket;			// チケット枠情報
			public int ticketCnt;								// チケット枚数
		}
	}
}
