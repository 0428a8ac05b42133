/*
 * Fetches the data needed to replay one excite-match game, chosen by gameId, including stadium
 * level, spectators, both teams, raw scene bytes, and uniforms and team numbers for home and
 * visitor.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetExciteMatchSceneData : ProtocolServiceBase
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
			public int stadiumLevel;
			public int spectator;
			public Param.ViewMatchTeam firstTeam;
			public Param.ViewMatchTeam secondTeam;
			/// <summary>
			/// sceneData is an opaque byte array, and this class only holds it and leaves decoding
			/// to its users.
			/// </summary>
			public byte[] sceneData;
			public int homeOwnerLevel;
			public Param.UniformInfo visitorUniform;
			public Param.UniformInfo homeUniform;
			public int visitorNpb;
			public int homeNpb;
	}
		public override string url
		{
			get
			{
				return "api/GetExciteMatchSceneData/";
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
				// A response of another type leaves null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
