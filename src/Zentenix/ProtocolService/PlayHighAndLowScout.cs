/*
 * Starts a high-and-low scout with an empty request; the response returns status, hit players, a
 * PointInfo and limitCount.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayHighAndLowScout : ProtocolServiceBase
	{
		public PlayHighAndLowScout.Request   request   = new PlayHighAndLowScout.Request();
		public PlayHighAndLowScout.Response  response  = new PlayHighAndLowScout.Response();

		public override string url { get { return "api/PlayHighAndLowScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// A response of another type becomes null through as.
			set { response = value as PlayHighAndLowScout.Response; }
		}

		/// <summary>
		/// Request adds no fields to ProtocolRequest.
		/// </summary>
		[Serializable]
		public class Request : ProtocolRequest
		{
		}
		
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<HitPlayerInfo> hitPlayerInfos;
			public PointInfo pointInfo;
			/// <summary>
			/// limitCount is a plain int beside the list, and nothing here ties it to
			/// hitPlayerInfos.Count.
			/// </summary>
			public int limitCount;
		}
	}
}
