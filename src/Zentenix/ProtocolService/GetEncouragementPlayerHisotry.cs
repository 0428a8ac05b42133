/*
 * Defines an endpoint whose empty request returns two history lists, ordinary and special entries,
 * each with its own Param element type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEncouragementPlayerHisotry : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    /// <summary>
		    /// histories and specialHistories use different element types, so callers read and
		    /// iterate them separately.
		    /// </summary>
		    public List<Param.EncouragementPlayerHisotry> histories;

		    public List<Param.SpecialEncouragementPlayerHisotry> specialHistories;
		}
		public override string url
		{
			get
			{
				return "api/GetEncouragementPlayerHisotry/";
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
				// A wrong response type yields null here.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
