/*
 * Wraps the api/ContractSponsor/ call: callers fill request.sponsors, requestObject exposes that
 * Request, and the reply is stored in response through responseObject.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ContractSponsor : ProtocolServiceBase
	{
		public ContractSponsor.Request request = new ContractSponsor.Request();
		public ContractSponsor.Response response = new ContractSponsor.Response();

		public override string url
		{
			get
			{
				return "api/ContractSponsor/";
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
				this.response = (value as ContractSponsor.Response);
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
			/// Starts out null, so a caller must assign the list, since nothing in this class
			/// creates it.
			/// </summary>
			public List<Param.SetSponsorInfo> sponsors;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
