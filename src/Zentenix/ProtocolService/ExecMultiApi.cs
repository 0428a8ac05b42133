/*
 * Wraps the api/ExecMultiApi/ call, which carries a list of ApiInfo entries in the request and
 * returns a status plus a list of ApiInfo entries; both lists use the same ApiInfo type.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ExecMultiApi : ProtocolServiceBase
	{
		public ExecMultiApi.Request request = new ExecMultiApi.Request();
		public ExecMultiApi.Response response = new ExecMultiApi.Response();

		public override string url
		{
			get
			{
				return "api/ExecMultiApi/";
			}
		}
		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set
			{
				this.response = (value as ExecMultiApi.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// Null until assigned, because the class neither builds nor checks the entries.
			/// </summary>
			public List<Param.ApiInfo> apiRequest;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<Param.ApiInfo> apiResponse;
		}
	}
}
