/*
 * Plays a scout chosen by scoutId, count and discountType, and reads back hit players and managers
 * with a PointInfo.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayScout : ProtocolServiceBase
	{
		public PlayScout.Request   request  = new PlayScout.Request();
		public PlayScout.Response  response = new PlayScout.Response();

		public override string url { get { return "api/PlayScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// Assigning a response of another type leaves response null through as.
			set { response = value as PlayScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int scoutId;
			public int count;
			public int discountType;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public List<HitScoutPlayerInfo> hitPlayerInfos;
			/// <summary>
			/// Players and managers come back in two separate lists, of HitScoutPlayerInfo and
			/// HitManagerInfo.
			/// </summary>
			public List<HitManagerInfo> hitManagerInfos;
			public PointInfo pointInfo;
		}
	}
}
