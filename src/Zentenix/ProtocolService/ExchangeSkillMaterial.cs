/*
 * Wraps the api/ExchangeSkillMaterial/ call: the caller fills request.exchangeInfoList with
 * RequestSkillExchangeInfo entries, and the reply returns a status and a PointInfo.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ExchangeSkillMaterial : ProtocolServiceBase
	{
		public ExchangeSkillMaterial.Request request = new ExchangeSkillMaterial.Request();
		public ExchangeSkillMaterial.Response response = new ExchangeSkillMaterial.Response();

		public override string url
		{
			get
			{
				return "api/ExchangeSkillMaterial/";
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
				this.response = (value as ExchangeSkillMaterial.Response);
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
			/// Starts null; because this is a list, one request can hold several exchange entries.
			/// </summary>
			public List<Param.RequestSkillExchangeInfo> exchangeInfoList;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public Param.PointInfo pointInfo;
		}
	}
}
