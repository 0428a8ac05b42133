/*
 * Retrieves the summed comeback-contribution results from api/GetComeBackCommendationSumResult/
 * with no request parameters. It returns per-day results and the resulting audience gain.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetComeBackCommendationSumResult:ProtocolServiceBase
	{
		public GetComeBackCommendationSumResult.Request request = new GetComeBackCommendationSumResult.Request ();
		public GetComeBackCommendationSumResult.Response response = new GetComeBackCommendationSumResult.Response ();

		public override string url { get { return "api/GetComeBackCommendationSumResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast leaves this null when the incoming object is not this Response type.
				response = (value as GetComeBackCommendationSumResult.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

            public Int32 status;                        //!< ステータス
            public List<Param.DailyResult> resultList;        //!< 1日ごとの成績リスト
			public Int32 income;			//!< 巻き返し貢献試合による観客動員増加数
		}
	}
}
