/*
 * Asks for the MVP fielder and pitcher of an event, selected by a type and a week number filled
 * into request.
 */
using System;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventMvpPlayer : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Neither type nor week is range-checked in this class, and both default to 0.
			/// </summary>
			public int type;
			public int week;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;

            //野手
            public Param.MvpPlayer fielder;

            //投手
            public Param.MvpPlayer pitcher;
		}
		public override string url
		{
			get
			{
				return "api/GetEventMvpPlayer/";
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
				// Null results if the assigned response is of another type.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
