/*
 * Plays a rarity-up scout for a given type and reads back whether it succeeded, the
 * evolutionPlayer and a PointInfo.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using Zentenix.ProtocolService.Param;
	
	public class PlayRarityUpScout : ProtocolServiceBase
	{
		public PlayRarityUpScout.Request   request  = new PlayRarityUpScout.Request();
		public PlayRarityUpScout.Response  response = new PlayRarityUpScout.Response();

		public override string url { get { return "api/PlayRarityUpScout/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject { 
			get { return response; }
			// as yields null for any other response type.
			set { response = value as PlayRarityUpScout.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
			public int type;
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// isSuccess is an int, so it is compared with a number rather than used as a bool.
			/// </summary>
			public int isSuccess;
			public HitPlayerInfo evolutionPlayer;
			public PointInfo pointInfo;
		}
	}
}
