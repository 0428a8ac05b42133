/*
 * Plays a high-cost scout and reads back status, one HitPlayerInfo and a PointInfo.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using Zentenix.ProtocolService.Param;
	
	public class PlayHighCostScout : ProtocolServiceBase
	{
		public PlayHighCostScout.Request   request  = new PlayHighCostScout.Request();
		public PlayHighCostScout.Response  response = new PlayHighCostScout.Response();

		public override string url { get { return "api/PlayHighCostScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// as leaves response null if the assigned object is not this Response type.
			set { response = value as PlayHighCostScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type; // 何回押したかの値が送られる
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			public int remaining; // 引いた残りの回数
			/// <summary>
			/// Only one resultPlayer comes back per call, unlike the lists returned by PlayScout or
			/// PlayLimiterScout.
			/// </summary>
			public HitPlayerInfo resultPlayer;
			public PointInfo    pointInfo;
		}
	}
}
