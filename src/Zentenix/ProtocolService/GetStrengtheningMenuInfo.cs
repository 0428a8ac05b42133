/*
 * Declares the strengthening menu call, which sends an empty request and receives per-feature
 * state values, counters and a summary list of original players. requestObject and responseObject
 * return the held instances, and the setter's as-cast stores null for any other response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetStrengtheningMenuInfo : ProtocolServiceBase {

		public GetStrengtheningMenuInfo.Request request = new GetStrengtheningMenuInfo.Request();

		public GetStrengtheningMenuInfo.Response response = new GetStrengtheningMenuInfo.Response();

		public GetStrengtheningMenuInfo() {
		}

		public override string url {
			get {
				return "api/GetStrengtheningMenuInfo/";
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
				response = value as GetStrengtheningMenuInfo.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status; 											// ステータス
			public int sp; 												// SP
			public int skillLv;											// スキルレベル
			/// <summary>
			/// The state fields from here down are plain ints whose value meanings are not defined
			/// in this class, so check how readers handle them before relying on a new value.
			/// </summary>
			public int practiceState; 									// 伸特訓可燃度
			public int studyAbroadState; 								// 留学可燃度
			public int supportRoomState; 								// テレビ解説可燃度
			public int trainOriginalState; 								// カード特訓可燃度
			public int tradeState; 										// 交換可燃度
			public int remainContractDay; 								// フロント達成条件
			public int fanClubState; 									// ファンクラブ可燃度
			public int sponsorState; 									// 特訓可燃度
			public int baseballSoul; 									// 野球魂
			public int practiceCount; 									// 合宿回数
			public List<OriginalPlayerSummaryInfo> originalPlayerSummaryInfoList; // 強化対象選手一覧情報
		}
	}
}
