/*
 * Asks the endpoint for a list of choice ids, keyed by a player id and a type code that are set on
 * request before the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEncouragementChoices : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		    public long playerId;    //失格者のプレイヤーid
            /// <summary>
            /// Only 1 and 2 are documented, and no other value is rejected here.
            /// </summary>
            public int type;            // 1 = 激上げ, 2 = スペシャル
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    public List<int> choiceIds;
		}
		public override string url
		{
			get
			{
				return "api/GetEncouragementChoices/";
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
				// A response of another type leaves this field null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
