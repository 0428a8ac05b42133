/*
 * Fetches one qualifying opponent team by teamId and a chosen strength level, and returns it as an
 * ExciteMatchOpponentTeamInfo.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchSeriesOpponentTeam : ProtocolServiceBase
	{
		/// <summary>
		/// strongType is a long here but an int in GetExciteMatchSeriesOpponentTeamOrder, so
		/// passing it on needs a cast.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		    //SeriesCampaignOpponentInfoのTeamId
			public int teamId;
			//強さ選択
			public long strongType;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
            //戦う相手の情報
            public Param.ExciteMatchOpponentTeamInfo opponentTeam;
        }
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSeriesOpponentTeam/";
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
