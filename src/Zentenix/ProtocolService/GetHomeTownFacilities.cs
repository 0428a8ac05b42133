/*
 * Sends an empty request, and the response holds a status and a list of HomeTownFacilityLists. The
 * three overrides give ProtocolServiceBase this endpoint path and the request and response
 * objects.
 */
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService
{
	public class GetHomeTownFacilities : ProtocolServiceBase
	{
		public GetHomeTownFacilities.Request request = new GetHomeTownFacilities.Request();
		public GetHomeTownFacilities.Response response = new GetHomeTownFacilities.Response();

		#region implemented abstract members of ProtocolServiceBase
		public override string url
		{
			get
			{
				return @"api/GetHomeTownFacilities/";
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
				// A mismatched response type assigned here leaves response null.
				this.response = value as GetHomeTownFacilities.Response;
			}
		}
		#endregion
        
       
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
        
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// homeTownFacilityLists is null in a new response.
			/// </summary>
			public List<HomeTownFacilityLists> homeTownFacilityLists;
		}
       
	}
}
