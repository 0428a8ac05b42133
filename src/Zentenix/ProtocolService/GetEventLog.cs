/*
 * Maps an empty request to the api/GetEventLog/ path and returns event log entries in eventLogs,
 * and requestObject and responseObject give the base class the same request and response instances
 * that the public fields hold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventLog : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    public List<Param.EventLog> eventLogs;
		}
		public override string url
		{
			get
			{
				return "api/GetEventLog/";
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
