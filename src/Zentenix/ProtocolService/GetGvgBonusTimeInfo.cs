/*
 * Describes "api/GetGvgBonusTimeInfo/": eventId goes out, and the Response mixes a double rate
 * with int second fields, a count, and an itemType and itemId pair.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGvgBonusTimeInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgBonusTimeInfo/"; }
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
			/// <summary>
			/// rate is the only double in this Response, so any arithmetic that combines it with
			/// the int fields, such as sec, yields a double.
			/// </summary>
			public double rate;
			public int sec;
			public int maxExtensionSec;
			public int count;
			public int itemType;
			public int itemId;

		}
	}

}
