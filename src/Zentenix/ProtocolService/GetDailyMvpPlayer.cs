/*
 * Requests the daily MVP list for a season and a league through api/GetDailyMvpPlayer/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDailyMvpPlayer:ProtocolServiceBase
	{
		public GetDailyMvpPlayer.Request request = new GetDailyMvpPlayer.Request ();
		public GetDailyMvpPlayer.Response response = new GetDailyMvpPlayer.Response ();

		public override string url { get { return "api/GetDailyMvpPlayer/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast makes this null when the assigned object is of another type.
				response = (value as GetDailyMvpPlayer.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
            public Int32 season;		//!< シーズン
            /// <summary>
            /// A 64-bit league identifier, unlike the 32-bit season next to it.
            /// </summary>
            public Int64 leagueId;		//!< リーグID
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

            public Int32 status;				//!< ステータス
            public List<Param.DailyMvp> dailyMvpList;	//!< MVP選手情報
		}
	}
}
