/*
 * Defines the call at api/GetFieldPlayersList/, which takes no parameters and returns a status and
 * the list of field players.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetFieldPlayersList : ProtocolServiceBase
	{
		/// <summary>
		/// Has no fields, but an instance is still created below, so requestObject returns a
		/// non-null object unless request is reassigned.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;							// 処理結果
			public List<PlayerInfo> fieldPlayers;		// 野手一覧
		}
		
		public Request request = new Request();
		public Response response = new Response();
		
		public GetFieldPlayersList()
			: base()
		{}
		
		public override string url
		{
			get
			{
				return "api/GetFieldPlayersList/";
			}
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
	}
}
