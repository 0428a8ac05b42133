/*
 * Sends a platformId and receives a urlList of strings. The nested Platform enum names values for
 * platformId, and the overrides bind the endpoint path, request and response to
 * ProtocolServiceBase.
 */
using System;
using System.Collections.Generic;

namespace Zentenix.ProtocolService
{
	public class GetInformationURL : ProtocolServiceBase
	{
		/// <summary>
		/// Values of Request.platformId.
		/// </summary>
		public enum Platform
		{
			/// <summary>
			/// The only defined member has the value 1. platformId is an int, so cast the enum to
			/// int when filling it.
			/// </summary>
			Apptopia = 1,
		}

		public GetInformationURL.Request request = new GetInformationURL.Request();
		public GetInformationURL.Response response = new GetInformationURL.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetInformationURL/";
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
			get
			{
				return this.response;
			}
			set
			{
				// The as cast stores null when another response type is assigned.
				this.response = value as GetInformationURL.Response;
			}
		}
		#endregion

        [Serializable]
        public class Request : ProtocolRequest
        {
            public int platformId;      // プラットフォーム
        }
        
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;	//    // ステータス
			/// <summary>
			/// urlList is null in a new response until one carrying it is assigned.
			/// </summary>
			public List<string> urlList;
		}
	}
}
