/*
 * Sends an empty request and reads back a status and a bonus_id.
 */
namespace Zentenix.ProtocolService
{
	using System;
	
	public class PlayScoutRoulette : ProtocolServiceBase
	{
		public PlayScoutRoulette.Request   request  = new PlayScoutRoulette.Request();
		public PlayScoutRoulette.Response  response = new PlayScoutRoulette.Response();

		public override string url { get { return "api/PlayScoutRoulette/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// as makes response null for an object of another type.
			set { response = value as PlayScoutRoulette.Response; }
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// bonus_id keeps its underscore, unlike the camelCase fields of the other responses.
			/// </summary>
			public int bonus_id;
		}
	}
}
