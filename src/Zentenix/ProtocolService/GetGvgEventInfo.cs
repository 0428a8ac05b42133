/*
 * Describes "api/GetGvgEventInfo/", whose Request carries no fields, so the event id arrives in
 * the Response rather than being sent. The Response gathers schedule strings, several int status
 * values, banner and page url strings, and two int second values.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGvgEventInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgEventInfo/"; }
		}
		
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
		/// リクエスト用定義
		[System.Serializable]
		public class Request : ProtocolRequest
		{

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// This int eventId has the same type as the eventId field that most other Gvg requests
			/// here send.
			/// </summary>
			public int eventId;
			public string name;
			/// <summary>
			/// startAt, middleAt, endAt, closeAt and the aggregation times are all strings, so
			/// parsing them is up to whatever reads this Response.
			/// </summary>
			public string startAt;
			public string middleAt;
			public string endAt;
			public string closeAt;
			public int initialGp;
			public int eventStatus;
			public int isMiddleRankingTime;
			public int isMiddleRankingEnable;
			public int isDetailOpenPeriod;
			public string shopBannerUrl;
			public string achieveBannerUrl;
			public string questBannerUrl;
			public string rankingBannerUrl;
			public string achievePageUrl;
			public string rankingPageUrl;
			public string tipsGroupId;
			public string aggregationStartAt;
			public string aggregationEndAt;
			public int aggregationStatus;
			public int autoUpdateSec;
			public int noOperationSec;
			public int detailOpenStatus;
			public string webUrl;
			public string eventExplainText;
			public int eventOverSoon;

		}
	}

}
