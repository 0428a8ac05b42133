/*
 * Wraps the api/ExchangeMedalPrize/ call: the request picks a prize by prizeType and prizeId with
 * an exchangeNum count, and the reply returns status, the medal count, exchangeable and possessed
 * counts, and a list of HitPlayerInfo entries.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ExchangeMedalPrize : ProtocolServiceBase
	{
		public ExchangeMedalPrize.Request request = new ExchangeMedalPrize.Request();
		public ExchangeMedalPrize.Response response = new ExchangeMedalPrize.Response();

		public override string url
		{
			get
			{
				return "api/ExchangeMedalPrize/";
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
				this.response = (value as ExchangeMedalPrize.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			public int prizeType;
			public int prizeId;
			public int exchangeNum;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int medalNum;
			public int exchangeableNum;
			public int possessionNum;
			/// <summary>
			/// This class does not create the list, so it stays null unless the reply sets it.
			/// </summary>
			public List<Param.HitPlayerInfo> players;
		}
	}
}
