/*
 * Declares the study abroad call: an empty request goes out, and a player list, a facility level,
 * an item record and a timestamp come back. The overridden properties expose the held Request and
 * Response, and the setter stores null if given another response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetStudyAbroadInfo : ProtocolServiceBase {

		public GetStudyAbroadInfo.Request request = new GetStudyAbroadInfo.Request();

		public GetStudyAbroadInfo.Response response = new GetStudyAbroadInfo.Response();

		public GetStudyAbroadInfo() {
		}

		public override string url {
			get {
				return "api/GetStudyAbroadInfo/";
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
				response = value as GetStudyAbroadInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 								// ステータス
			public List<StudyAbroadPlayerInfo> players;		// 留学情報
			public int facilityLevel; 					    // 施設レベル
			public SimpleItemInfo immediateTicket;			// 即修了チケット
			/// <summary>
			/// timeStamp is kept as a string and is not parsed here.
			/// </summary>
			public string timeStamp; 				// タイムスタンプ
		}
	}
}
