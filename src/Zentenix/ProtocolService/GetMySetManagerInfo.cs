/*
 * Picks a saved set by gameType and setNo and returns the same manager and coach ints as
 * GetManagerInfo.Response. It has no event power values and no contract flag constants, and its
 * coach flags are spelled coach1ContractFlag and coach2ContractFlag.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService {
	public class GetMySetManagerInfo : ProtocolServiceBase {

	#region Request
		/// <summary>
		/// Request
		/// </summary>
		[System.Serializable]
		public class Request : ProtocolRequest {
			public int gameType;
			/// <summary>
			/// Sent as 0 if the caller does not set it.
			/// </summary>
			public int setNo;
			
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
			public int coach1ContractFlag;
			public int coach2Id;
			public int coach2Rarity;
			public int coach2OverlapCount;
			public int coach2PowerupCount;
			public int coach2Remaining;
			public int coach2ContractFlag;
			public int batting;
			public int stolenBase;
			public int bunt;
			public int pinchHitter;
			public int startingPitcher;
			/// <summary>
			/// Like every int here, it is 0 in the default Response; GetManagerInfo.Response names
			/// 0 as CONTRACT_FLAG_DISABLE.
			/// </summary>
			public int contractFlag;
			
			public Response () {}
		}
		public Response response = new Response();
	#endregion Response

		public GetMySetManagerInfo()
		{
		}


		public override string url {
			get {
				return "api/GetMySetManagerInfo/";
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
