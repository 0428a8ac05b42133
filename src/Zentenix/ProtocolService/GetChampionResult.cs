/*
 * Carries the champion-result call: the caller sets request.season, and the api/GetChampionResult/
 * response returns league standings, team lists, distributed items, per-league win counts and the
 * league rank.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetChampionResult:ProtocolServiceBase
	{
		public GetChampionResult.Request request = new GetChampionResult.Request ();
		public GetChampionResult.Response response = new GetChampionResult.Response ();

		public override string url { get { return "api/GetChampionResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { 
				return response; 
			}
			set {
				// The as cast turns a mismatched response object into null rather than an
				// exception.
				response = (value as GetChampionResult.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
            /// <summary>
            /// Stays 0 unless assigned before the request is sent.
            /// </summary>
            public Int32 season;		//!< シーズン
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;						//!< ステータス
            public List<Param.LeagueStatus> leagueList;	//!< リーグ情報リスト
            public List<Param.UserInfo> teamLists;	//!< チーム情報リスト
            public Int32 winLeague;                     //!< 勝利の数
            public List<Param.ItemInfo> itemLists;	    //!< 配布アイテム情報
            public List<Int32> winCountList;            //!< 各リーグの優勝数リスト
            public Int32 leagueRank;                    //!< 成績リーグ順位
		}
	}
}
