/*
 * Fetches event information with an empty request, and event lists, event-group lists,
 * point-exchange data, a banner refresh time and main icon data all arrive in one Response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zentenix.ProtocolService
{
    public class GetEventInfo : ProtocolServiceBase
	{
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		/// <summary>
		/// updateBannerTime arrives as a string and nothing here parses it, so callers convert it
		/// to a time themselves.
		/// </summary>
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		    public List<Param.EventInfo> eventInfo;
		    public List<Param.EventGroup> eventGroupInfo;
            /// <summary>
            /// ポイント交換情報
            /// </summary>
            public Param.PointInfo pointInfo;

            /// <summary>
            /// バナー画像再取得時刻
            /// </summary>
            public string updateBannerTime;

		    public Param.MainIconInfo mainIconInfo;
		}
		public override string url
		{
			get
			{
				return "api/GetEventInfo/";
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
				// Cast with as, so an unrelated ProtocolResponse leaves response null.
				response = value as Response;
			}
			get
			{
				return response;
			}
		}
	}
}
