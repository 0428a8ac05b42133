/*
 * Wraps the api/DecisionHighCostScout/ call, which sends a Request with no fields and receives
 * only a status code.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class DecisionHighCostScout : ProtocolServiceBase
	{
		public DecisionHighCostScout.Request request = new DecisionHighCostScout.Request();
		public DecisionHighCostScout.Response response = new DecisionHighCostScout.Response();

		public override string url
		{
			get
			{
				return "api/DecisionHighCostScout/";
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
				// The as cast yields null for a reply of another type, so callers should check
				// response before reading status.
				this.response = (value as DecisionHighCostScout.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
