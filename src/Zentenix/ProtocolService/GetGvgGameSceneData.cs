/*
 * Describes "api/GetGvgGameSceneData/", which sends a long gameId. It receives stadiumLevel,
 * homeOwnerLevel and spectator as ints, plus two ViewMatchTeam objects named firstTeam and
 * secondTeam.
 */
namespace Zentenix.ProtocolService
{
	using Zentenix.ProtocolService.Param;

	public class GetGvgGameSceneData : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGameSceneData/"; }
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
			/// <summary>
			/// gameId is a long, the same type that GetGvgGameRecord's Request uses for its gameId.
			/// </summary>
			public long gameId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int stadiumLevel;
			public int homeOwnerLevel;
			public int spectator;
			public ViewMatchTeam firstTeam;
			public ViewMatchTeam secondTeam;

		}
	}

}
