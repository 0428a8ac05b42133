/*
 * Sends a count and reads back status, hit players, a PointInfo, gainMaxCount and limitCount.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayLimiterScout : ProtocolServiceBase
	{
		public PlayLimiterScout.Request   request  = new PlayLimiterScout.Request();
		public PlayLimiterScout.Response  response = new PlayLimiterScout.Response();

		public override string url { get { return "api/PlayLimiterScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// An assignment of the wrong type leaves response null through as.
			set { response = value as PlayLimiterScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int count;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<HitPlayerInfo> hitPlayerInfos;
			public PointInfo pointInfo;
			/// <summary>
			/// gainMaxCount and limitCount are separate ints, and nothing in this class relates
			/// them to each other or to the list.
			/// </summary>
			public int gainMaxCount;
			public int limitCount;
		}
	}
}
