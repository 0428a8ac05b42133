/*
 * Pairs the relative endpoint "api/GetGuildOffersLeader/" with a nested Request and Response. The
 * overrides give the base class the same request and response instances that the public fields
 * hold, so either path sees the same values.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGuildOffersLeader : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGuildOffersLeader/"; }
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
				// Because of `as`, assigning anything other than this nested Response sets
				// response to null instead of throwing.
				response = value as Response;
			}
		}
		/// リクエスト用定義
		[System.Serializable]
		public class Request : ProtocolRequest
		{
			public int type;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<GuildTeamInfo> guildTeamInfoList;
			public int isMemberMax;
			public int totalHitNum;
			public int maxDispNum;

		}
	}

}
