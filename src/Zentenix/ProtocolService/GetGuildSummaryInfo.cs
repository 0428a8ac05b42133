/*
 * Carries the "api/GetGuildSummaryInfo/" call: a long teamId goes in, and a guild id, name, notice
 * count, and the leader team's id and int logo come out.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGuildSummaryInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildSummaryInfo/"; }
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
			/// <summary>
			/// guildId and leaderTeamId are long, matching the long ids that other requests here
			/// send, while leaderTeamLogo stays an int.
			/// </summary>
			public long guildId;
			public string guildName;
			public int leaderTeamLogo;
			public int guildNoticeNum;
			public long leaderTeamId;

		}
	}

}
