/*
 * Declares the team ranking call, which sends a pennant selector, a league ID and a series value
 * and receives a list of TeamRankData entries. requestObject and responseObject return the held
 * instances, and the setter stores null for a different response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamRankData : ProtocolServiceBase {

		public GetTeamRankData.Request request = new GetTeamRankData.Request();

		public GetTeamRankData.Response response = new GetTeamRankData.Response();

		public GetTeamRankData() {
		}

		public override string url {
			get {
				return "api/GetTeamRankData/";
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
				response = value as GetTeamRankData.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// All three fields default to 0 when left unset.
			/// </summary>
			public int pennant;		// 順位表 1：リーグ 2：パシフィック
			public long leagueId;	// リーグID
			public int gameSeries;	// 全角-連角
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status;								// ステータス
			public List<TeamRankData> teamRankData;			// チーム順位情報
		}
	}
}
