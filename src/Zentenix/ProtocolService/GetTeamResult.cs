/*
 * Declares the team result call: season, league, series, day, type and split values are sent, and
 * a league rank plus a list of team results come back. The overridden properties expose the held
 * instances, and the setter's as-cast stores null for any other response type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService{
	public class GetTeamResult : ProtocolServiceBase {

		public GetTeamResult.Request request = new GetTeamResult.Request();

		public GetTeamResult.Response response = new GetTeamResult.Response();

		public GetTeamResult() {
		}

		public override string url {
			get {
				return "api/GetTeamResult/";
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
				response = value as GetTeamResult.Response;
			}
		}

		[Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// For a season held in 2020 the value is 2020 - 2019 + 1 = 2.
			/// </summary>
			public int season;	 		// チーム成績を調べたいシーズンNo 例(season=開催年-2019+1)
			public long leagueId;	 	// チーム成績を調べたいリーグID
			public int gameSeries;	 	// チーム成績を調べたい全角/連角 連角=1 全角=2
			public int day;				// チーム成績を調べたい対象日 0始まり（0＝初日 ←→ 4＝前日 ←→ 5＝通算）		
			public int type;			// 勝率算出方法
			public int split;			// チーム成績を調べたい前半戦/後半戦 前半=1 後半=2
		}

		[Serializable]
		public class Response : ProtocolResponse {
			public int status;								// ステータス
			public int ctRank;								// リーグ順位
			public List<TeamResultInfo> teamResultList;		// チーム成績情報
		}
	}
}
