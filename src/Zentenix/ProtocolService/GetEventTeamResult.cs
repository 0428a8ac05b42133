/*
 * Returns a team's event result for the league type set in request.type, with a region, a result
 * list, a league name id, audience and winning points, and two medal counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventTeamResult : ProtocolServiceBase
	{
		/// <summary>
		/// type defaults to 0 when unset, which matches neither documented value.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		    /// <summary>
		    /// 1 = ナイトリーグ
		    /// 2 = ペナント
		    /// </summary>
		    public int type;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    public Param.PennantTeamRegion region;
		    public List<Param.TeamResult> resultList;
		    public int leagueNameId;
		    public int audiencePoint;
		    public int winningPoint;
            public int medal;
            /// <summary>
            /// medal and medalPlatinum are separate counts, one for each medal kind.
            /// </summary>
            public int medalPlatinum;
		}
		public override string url
		{
			get
			{
				return "api/GetEventTeamResult/";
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
