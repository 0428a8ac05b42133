/*
 * Fetches the recorded statistics of one excite-match game, chosen by gameId and type, including
 * batting, pitching and defense results, team colors, the first team's batters and pitchers, and
 * manager card data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchRecord : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// gameId is a long, so ids beyond the int range fit, and type is an int whose values
			/// this class does not define.
			/// </summary>
			public long gameId;
			public int type;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int logo;
			public string name;
			public List<Param.BlowResult> battingRecords;
            public List<Param.PitcherResult> pitcherRecords;
            public List<Param.DefenseResult> defenseRecords;
			public List<Param.TeamColorInfo> teamColorInfoList;
			/// <summary>
			/// The first team's batters and pitchers come in two lists of the same
			/// FirstTeamPlayerInfo type.
			/// </summary>
			public List<Param.FirstTeamPlayerInfo> firstTeamBatter;
			public List<Param.FirstTeamPlayerInfo> firstTeamPitcher;
			public Param.ManagerCardInfo managerCard;
			public List<Param.ManagerEffectInfo> managerEffectInfoList;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchRecord/";
			}
		}
		public Request request = new Request();
		public Response response = new Response();
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set 
			{
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
