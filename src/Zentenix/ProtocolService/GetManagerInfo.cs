/*
 * Looks up the manager setup for a team named by gameType, teamId and tournamentId. The reply
 * gives one manager and two coaches, each with rarity, overlap, powerup, remaining and contract
 * values, plus five int settings and one double event power per person. The request's GameType
 * constants come from GetMiniFirstTeamList, so both requests use the same 0 and 1 values.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetManagerInfo : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Values of gameType, as in GetMiniFirstTeamList.
			/// </summary>
			public static class GameType {
				/// <summary>
				/// Being const, these take GetMiniFirstTeamList's values when this code is
				/// compiled, so changing a value there changes it here after a rebuild.
				/// </summary>
				public const int Normal = GetMiniFirstTeamList.Request.GameType.Normal;
				public const int Official = GetMiniFirstTeamList.Request.GameType.Official;
			}

			public int gameType;
			public long teamId;
			public int tournamentId;
			
			public Request () {}
		}
		public Request request = new Request();
	#endregion Request

	#region Response
		/// <summary>
		/// Response
		/// </summary>
		[System.Serializable]
		public class Response : ProtocolResponse {
			public int status;
			public int managerId;
			public int rarity;
			public int orverlapCount;
			public int powerupCount;
			public int remaining;
			public int coach1Id;
			public int coach1Rarity;
			public int coach1OverlapCount;
			public int coach1PowerupCount;
			public int coach1Remaining;
			public int coach1contractFlag;
			public int coach2Id;
			public int coach2Rarity;
			public int coach2OverlapCount;
			public int coach2PowerupCount;
			public int coach2Remaining;
			public int coach2contractFlag;
			public int batting;
			public int stolenBase;
			public int bunt;
			public int pinchHitter;
			public int startingPitcher;
			public int contractFlag;
			public double managerEventPower;
			public double coach1EventPower;
			public double coach2EventPower;
			
			public Response () {}
			
			/// <summary>
			/// A default Response holds 0 in contractFlag and in both coach flags, which equals
			/// CONTRACT_FLAG_DISABLE until a reply replaces it.
			/// </summary>
			public const int CONTRACT_FLAG_ENABLE = 1;
			public const int CONTRACT_FLAG_DISABLE = 0;
		}
		public Response response = new Response();
	#endregion Response

		public GetManagerInfo()
		{
		}


		public override string url {
			get {
				return "api/GetManagerInfo/";
			}
		}
		
		public override ProtocolRequest requestObject {
			get {
				return request;
			}
		}
		public override ProtocolResponse responseObject {
			set {
				response = value as Response;
			}
			get {
				return response;
			}
		}
	}
}
