/*
 * Plays the tutorial gacha with an empty request and reads back status, a GachaResult list and a
 * PointInfo.
 */
namespace Zentenix.ProtocolService
{
	using System;
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	
	public class PlayTutorialGacha : ProtocolServiceBase
	{
		public PlayTutorialGacha.Request   request  = new PlayTutorialGacha.Request();
		public PlayTutorialGacha.Response  response = new PlayTutorialGacha.Response();

		public override string url { get { return "api/PlayTutorialGacha/"; } }

		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get { return response; }
			// as turns a response of another type into null.
			set { response = value as PlayTutorialGacha.Response; }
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
			/// Results arrive in gachaResults here, while PlayGacha names its list resultList.
			/// </summary>
			public List<GachaResult> gachaResults;
			public PointInfo pointInfo;
		}
	}
}
