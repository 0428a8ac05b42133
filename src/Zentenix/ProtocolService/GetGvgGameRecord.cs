/*
 * Defines "api/GetGvgGameRecord/", whose Request names a long gameId and an int type instead of an
 * eventId. The Response holds a logo and name, batting, pitching and defense result lists, team
 * colors, first-team batter and pitcher lists, a ManagerCardInfo and manager effects.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgGameRecord : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgGameRecord/"; }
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
			public long gameId;
			public int type;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int logo;
			public string name;
			public List<BlowResult> battingRecords;
			public List<PitcherResult> pitcherRecords;
			public List<DefenseResult> defenseRecords;
			public List<TeamColorInfo> teamColorInfoList;
			/// <summary>
			/// firstTeamBatter and firstTeamPitcher share the FirstTeamPlayerInfo element type and
			/// differ only by field name.
			/// </summary>
			public List<FirstTeamPlayerInfo> firstTeamBatter;
			public List<FirstTeamPlayerInfo> firstTeamPitcher;
			public ManagerCardInfo managerCard;
			public List<ManagerEffectInfo> managerEffectInfoList;

		}
	}

}
