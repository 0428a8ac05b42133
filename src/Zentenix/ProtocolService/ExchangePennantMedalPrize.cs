/*
 * Wraps the api/ExchangePennantMedalPrize/ call with the same request fields as
 * ExchangeMedalPrize: prizeType, prizeId and exchangeNum. Its reply adds spSoulNum to the status,
 * the medal count, the exchangeable and possessed counts, and the HitPlayerInfo list.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class ExchangePennantMedalPrize : ProtocolServiceBase
	{
		public ExchangePennantMedalPrize.Request request = new ExchangePennantMedalPrize.Request();
		public ExchangePennantMedalPrize.Response response = new ExchangePennantMedalPrize.Response();

		public override string url
		{
			get
			{
				return "api/ExchangePennantMedalPrize/";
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
				// The as cast stores null when the reply is of another type.
				this.response = (value as ExchangePennantMedalPrize.Response);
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
			public int spSoulNum;
			public int exchangeableNum;
			public int possessionNum;
			public List<Param.HitPlayerInfo> players;
		}
	}
}
