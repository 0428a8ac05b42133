/*
 * Fetches a saved team set by gameType and setNo, with includeSlump as in the other lineup calls.
 * The reply has the same player groups, order points and original details as
 * GetMiniFirstTeamList.Response, but no rotation, dates or tournament mismatch values.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMySetFirstTeamList : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int gameType;
			/// <summary>
			/// Defaults to 0, so a request sent without setting it asks for set 0.
			/// </summary>
			public int setNo;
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
			public MiniPlayerInfo setupper;
			public MiniPlayerInfo prevention;
			public List<OriginalDetail> originalDetails;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMySetFirstTeamList()
		{
		}


		public override string url {
			get {
				return "api/GetMySetFirstTeamList/";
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
