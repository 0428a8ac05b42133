/*
 * Defines the call at api/GetFollowUserHomeTownInfo/, which sends a team ID and returns that
 * team's home town figures as ints. These are owner level, population, popularity, life, traffic,
 * economy, amusement and an invitationCard value.
 */
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetFollowUserHomeTownInfo : ProtocolServiceBase {
		[Serializable]
		public class Request : ProtocolRequest {
			public long teamId;  // チームID
		}
		
		[Serializable]
		public class Response : ProtocolResponse {
			public int status;				// 処理結果

			// 本拠地情報
			public int ownerLevel;
			/// <summary>
			/// The fields from here on, like ownerLevel, belong to the home-town group and are zero
			/// in the default Response.
			/// </summary>
			public int population;
			public int popularity;
			public int life;
			public int traffic;
			public int economy;
			public int amusement;
			public int invitationCard;
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFollowUserHomeTownInfo()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFollowUserHomeTownInfo/";
			}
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
	}
}
