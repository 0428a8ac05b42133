/*
 * Declares the scout info call, which sends an empty request and receives point info, normal and
 * special scout lists, bonus timing and a dream scout summary. requestObject and responseObject
 * return the two held instances, and the setter's as-cast leaves response null if given a
 * different response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetScoutInfo : ProtocolServiceBase {

		public GetScoutInfo.Request request = new GetScoutInfo.Request();

		public GetScoutInfo.Response response = new GetScoutInfo.Response();

		public GetScoutInfo() {
		}

		public override string url {
			get {
				return "api/GetScoutInfo/";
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
				response = value as GetScoutInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 							// ステータス
			public PointInfo pointInfo; 					// ポイント情報
			public List<ScoutInfo> normal; 				// 通常スポットスカウト情報
			public List<ScoutInfo> special; 			// スペシャルスカウト情報
			/// <summary>
			/// bonusTime is kept as a string, and nothing here parses it.
			/// </summary>
			public string bonusTime; 					// ボーナス開始時刻
			public int bonusId;							// ボーナスID
			public int challengeCount; 					// チャレンジカウント
			public int specialId; 						// スペシャルID
			public DreamScoutSummary dreamScoutSummary;	// 夢スカウトサマリ
		}

	}
}
