/*
 * Fetches a team's full lineup by gameType, team and tournament. The reply gives field, bench,
 * pitcher and middle reliever lists, single setupper and prevention players, the rotation, order
 * points, original details, two tournament mismatch ints and two date strings.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMiniFirstTeamList : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			/// <summary>
			/// Values of gameType: 0 the normal (pennant) team, 1 the official (tournament) team; also the
			/// index into the per-game-type position and batting order arrays.
			/// </summary>
			public static class GameType {
				/// <summary>
				/// GetManagerInfo.Request.GameType is defined from these two constants, so changing
				/// a value here changes it there too.
				/// </summary>
				public const int Normal = 0;
				public const int Official = 1;
			}

			public int gameType;
			public int spEffectType;
			public int saveExecTimeFlag;
			public long teamID;
			public int tournamentId;
			public int includeSlump;
			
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
			public OrderPoint orderPointInfo;
			public List<MiniPlayerInfo> fieldPlayers;
			public List<MiniPlayerInfo> benchPlayers;
			public List<MiniPlayerInfo> pitchers;
			public List<MiniPlayerInfo> middleRelievers;
			/// <summary>
			/// These are single players rather than lists, and both are null in the default
			/// Response.
			/// </summary>
			public MiniPlayerInfo setupper;
			public MiniPlayerInfo prevention;
			public int currentRotation;
			public List<OriginalDetail> originalDetails;
			public int tournamentOwnerLevelUnmatch;
			public int tournamentClassRankUnmatch;
			/// <summary>
			/// gameDate and nextFirstGameDate stay strings; nothing in this class parses them.
			/// </summary>
			public string gameDate;
			public string nextFirstGameDate;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMiniFirstTeamList()
		{
		}


		public override string url {
			get {
				return "api/GetMiniFirstTeamList/";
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
