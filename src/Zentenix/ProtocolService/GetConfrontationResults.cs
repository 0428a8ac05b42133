/*
 * Queries the head-to-head results for one day of a series, in a given league and season, via
 * api/GetConfrontationResults/. It returns a rank value and a list of win-loss entries.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetConfrontationResults:ProtocolServiceBase
	{
		public GetConfrontationResults.Request request = new GetConfrontationResults.Request ();
		public GetConfrontationResults.Response response = new GetConfrontationResults.Response ();

		public override string url { get { return "api/GetConfrontationResults/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast gives null for any response that is not this type.
				response = (value as GetConfrontationResults.Response);
			}
		}

        [Serializable]
		public class Request : ProtocolRequest
		{
            public Int32 season;			//!< シーズン
            /// <summary>
            /// The only 64-bit field in the request; the season, series and day fields are Int32.
            /// </summary>
            public Int64 leagueId;			//!< リーグID
            public Int32 gameSeries;		//!< シリーズ
            public Int32 day;				//!< 何日目か
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

            public Int32 status;			//!< ステータス
            public Int32 ctRank;			//!< 優勝戦の順位（ペナントリーグでない場合に限り値を取得可能）
            public List<Param.ConfResultInfo> confResultList;	//!< 勝敗結果情報リスト
		}
	}
}
