/*
 * Fetches the scoreboard of one excite-match game, picked by the long gameId on the request, and
 * returns a game number and a ScoreboardInfo.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchScoreboard : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			public long gameId;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// gameNo is a separate field from the requested gameId, and the response does not send
			/// the id back.
			/// </summary>
			public int gameNo;
			public Param.ScoreboardInfo scoreboard;
		}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchScoreboard/";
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
