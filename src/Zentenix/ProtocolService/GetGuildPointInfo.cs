/*
 * Describes the "api/GetGuildPointInfo/" call: an eventId goes out, and a Response of eight int
 * fields is defined for the reply, including gp with maxGp and yellGp with maxYellGp.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGuildPointInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildPointInfo/"; }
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
			public int gp;
			public int maxGp;
			public int recoverySec;
			public int yellGp;
			public int maxYellGp;
			public int addYellGp;
			/// <summary>
			/// isYell is typed int, not bool, like the other int fields of this Response.
			/// </summary>
			public int isYell;

		}
	}

}
