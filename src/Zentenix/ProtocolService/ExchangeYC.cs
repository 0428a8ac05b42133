/*
 * Wraps the api/ExchangeYC/ call: the Request has no fields, and the reply brings back a status
 * and a PointInfo.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class ExchangeYC : ProtocolServiceBase
	{
		public ExchangeYC.Request request = new ExchangeYC.Request();
		public ExchangeYC.Response response = new ExchangeYC.Response();

		public override string url
		{
			get
			{
				return "api/ExchangeYC/";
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
				// Any other response type makes the as cast store null in response.
				this.response = (value as ExchangeYC.Response);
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
			public Param.PointInfo pointInfo;
		}
	}
}
