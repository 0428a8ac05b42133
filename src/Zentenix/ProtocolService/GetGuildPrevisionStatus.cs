/*
 * Defines the "api/GetGuildPrevisionStatus/" exchange, which sends a long guildId and reads back
 * status and previsionStatus as ints.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGuildPrevisionStatus : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildPrevisionStatus/"; }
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
				// Any value that is not the nested Response leaves response null after this setter
				// runs, because `as` does not throw.
				response = value as Response;
			}
		}
		/// リクエスト用定義
		[System.Serializable]
		public class Request : ProtocolRequest
		{
			public long guildId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int previsionStatus;

		}
	}

}
