/*
 * Maps "api/GetGvgGameResult/" to a Request with an eventId and a lastUpdateTime string. The
 * Response has win, lose and draw counts, the own and opposing guild member infos, and two int
 * defeat values.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGvgGameResult : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGameResult/"; }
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
			/// <summary>
			/// lastUpdateTime is a string with no initializer, so it starts null on a new Request.
			/// </summary>
			public string lastUpdateTime;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int winNum;
			public int loseNum;
			public int drawNum;
			public GvgGuildMemberInfo guildMember;
			public OpponentGuildMemberInfo opponentGuildMember;
			public int defeatTeam;
			public int defeatGuild;

		}
	}

}
