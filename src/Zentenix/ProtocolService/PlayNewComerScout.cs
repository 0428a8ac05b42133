/*
 * Plays a newcomer scout with a request that has no fields, and reads back status, hit players, a
 * PointInfo and limitCount.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayNewComerScout : ProtocolServiceBase
	{
		public PlayNewComerScout.Request   request  = new PlayNewComerScout.Request();
		public PlayNewComerScout.Response  response = new PlayNewComerScout.Response();

		public override string url { get { return "api/PlayNewComerScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// as turns an assigned object of another type into null.
			set { response = value as PlayNewComerScout.Response; }
		}

		/// <summary>
		/// Request adds nothing to ProtocolRequest, so the instance built with the class needs no
		/// setup here.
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
			public int limitCount;
		}
	}
}
