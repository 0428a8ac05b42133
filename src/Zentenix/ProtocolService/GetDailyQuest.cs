/*
 * Fetches the daily quest list for a given type from api/GetDailyQuest/, together with the
 * all-clear reward entries and the quest end time.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetDailyQuest:ProtocolServiceBase
	{
		public GetDailyQuest.Request request = new GetDailyQuest.Request ();
		public GetDailyQuest.Response response = new GetDailyQuest.Response ();

		public override string url { get { return "api/GetDailyQuest/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast stores null for a response of a different type.
				response = (value as GetDailyQuest.Response);
			}
		}

        [Serializable]
		public class Request : ProtocolRequest
		{
			public Int32 type;          //!< 種別
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			//シリアライズ対象

			public Int32 status;				                                  //!< ステータス
            public List<Param.QuestInfo> dailyQuestInfo;                         //!< デイリークエストリスト
			public List<Param.QuestPresentInfo> allClearInfoList;                       //!< 全クリ報酬を受渡すかのリスト
			/// <summary>
			/// Kept as a string; this class does not parse it into a time value.
			/// </summary>
			public string endTime;								//!< クエストの終了時刻
		}
	}
}
