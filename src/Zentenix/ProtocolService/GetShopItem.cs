/*
 * Shapes the GetShopItem call: an empty Request, and a Response with an int status and itemlist, a
 * list of ShopItem; url returns api/GetShopItem/.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetShopItem : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<ShopItem> itemlist;
		}

		public Request request = new Request();
		public Response response = new Response();

		public override string url { get { return "api/GetShopItem/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		/// <summary>
		/// An object of any other type assigned here leaves response null via the as cast.
		/// </summary>
		public override ProtocolResponse responseObject { get { return response; } set { response = value as Response; } }
	}
}
