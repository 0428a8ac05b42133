/*
 * Describes "api/GetGvgGuildMiddleRanking/", which sends eventId and receives status with a
 * ranking list of EventRankInfo.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgGuildMiddleRanking : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGuildMiddleRanking/"; }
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
			/// This Response has the same two fields, status and an EventRankInfo ranking list, as
			/// GetGvgGuildRanking's; only the url differs.
			/// </summary>
			public List<EventRankInfo> ranking;

		}
	}

}
