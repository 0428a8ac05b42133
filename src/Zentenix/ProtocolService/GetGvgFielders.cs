/*
 * Describes "api/GetGvgFielders/": eventId goes out, and the Response carries status plus two
 * lists, players of type MiniPlayerInfo and originalDetails of type OriginalDetail.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgFielders : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgFielders/"; }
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
				// A successful cast replaces the whole Response object, both lists included,
				// rather than merging into the previous one.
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
			public List<MiniPlayerInfo> players;
			public List<OriginalDetail> originalDetails;

		}
	}

}
