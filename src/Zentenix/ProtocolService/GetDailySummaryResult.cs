/*
 * Retrieves one day's summary of results from api/GetDailySummaryResult/, selected by type, day
 * and summaryType. It returns win, loss and draw counts, points, the overall rank before and
 * after, and the medals earned.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDailySummaryResult:ProtocolServiceBase
	{
		public GetDailySummaryResult.Request request = new GetDailySummaryResult.Request ();
		public GetDailySummaryResult.Response response = new GetDailySummaryResult.Response ();

		public override string url { get { return "api/GetDailySummaryResult/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// If a mismatched response type is assigned, the as cast leaves null here.
				response = (value as GetDailySummaryResult.Response);
			}
		}

        [Serializable]
		public class Request:ProtocolRequest
		{
			 public Int32 type;		//!< 種別
			 public Int32 day;			//!< 何日目のデータか
			 public Int32 summaryType;	//!< 1週間以内かの表示切替えか
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;			//!< ステータス
			public Int32 win;				//!< 勝利
			public Int32 lose;			//!< 敗北
			public Int32 draw;			//!< 引分
			public Int32 audiencePoint;	//!< 観客動員
			public Int32 winningPoint;	//!< 勝点
			/// <summary>
			/// Both ranks arrive, so the change is their difference; for example, 5 before and 3
			/// after differ by two places.
			/// </summary>
			public Int32 teamRankBefore;	//!< 総合順位(前)
			public Int32 teamRankAfter;	//!< 総合順位(後)
			public Int32 medal;			//!< メダル獲得数
			public Int32 medalPlatinum;   //!< プラチナメダル獲得数
		}
	}
}
