/*
 * Pairs an empty request with a response holding win counts and a list of reward entries, sent to
 * the endpoint path that url returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetDreamScoutWinRewardTotal : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int total_win;
			public int next_win;
			public List<Param.DreamScoutWinRewardTotal> totalRewards;
		}
		public override string url
		{
			get
			{
				return "api/GetDreamScoutWinRewardTotal/";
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
				// The as cast stores null when the assigned object is not this class's Response,
				// rather than throwing.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
