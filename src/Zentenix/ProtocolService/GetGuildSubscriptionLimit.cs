/*
 * Maps "api/GetGuildSubscriptionLimit/" to a Request holding a long teamId and a Response with
 * status, an int limitType and limitTime.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGuildSubscriptionLimit : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildSubscriptionLimit/"; }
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
			public long teamId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int limitType;
			/// <summary>
			/// limitTime is kept as a string, so turning it into a time value is up to whatever
			/// reads this Response.
			/// </summary>
			public string limitTime;

		}
	}

}
