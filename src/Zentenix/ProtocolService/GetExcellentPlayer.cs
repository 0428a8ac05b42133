/*
 * Fetches excellent-player lists for a season and league, filtered by limitRank and titleType, and
 * returns fielder and pitcher lists of the same ExcellentPlayerList type plus the total game
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExcellentPlayer : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int season;
		    /// <summary>
		    /// leagueId is a long while the other request fields are int.
		    /// </summary>
		    public long leagueId;
            public int limitRank;
            /// <summary>
            /// limitRank and titleType are sent as plain ints and are not checked here.
            /// </summary>
            public int titleType;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
            public int totalGameNum;
            public List<Param.ExcellentPlayerList> fielderList;
            public List<Param.ExcellentPlayerList> pitcherList;
		}
		public override string url
		{
			get
			{
				return "api/GetExcellentPlayer/";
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
