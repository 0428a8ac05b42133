/*
 * Describes "api/GetGvgGuildMiddleScore/": eventId goes out, and the Response holds rank and
 * point, nextRank and nextPoint, and a lastUpdateAt string.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGvgGuildMiddleScore : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGuildMiddleScore/"; }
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
			public int eventId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int rank;
			/// <summary>
			/// point and nextPoint are long while rank and nextRank are int, so nextPoint 5,000
			/// minus point 3,200 gives 1,800 as a long.
			/// </summary>
			public long point;
			public int nextRank;
			public long nextPoint;
			public string lastUpdateAt;

		}
	}

}
