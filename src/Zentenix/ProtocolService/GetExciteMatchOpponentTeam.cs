/*
 * Fetches the list of opponent teams for the current excite match with an empty request, and the
 * opponentTeamId from an entry is what GetExciteMatchOpponentTeamOrder expects in its request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchOpponentTeam : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

            // 戦う相手の情報リスト
            public List<Param.ExciteMatchOpponentTeamInfo> opponentTeams;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchOpponentTeam/";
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
				// A response of another type stores null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
